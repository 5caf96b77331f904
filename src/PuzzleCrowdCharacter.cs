/*
 * Animates one crowd member around its starting local position with a continuous bob. Energize and
 * EnergizeSmall add a burst of extra sway that fades over a few seconds. The static id counter,
 * bumped on every enable across all instances, offsets each member's phase so they do not move in
 * unison. SetActive drives the enter/leave animation.
 */
using UnityEngine;

public class PuzzleCrowdCharacter : MonoBehaviour
{
    //Reference
    public SpriteRenderer spriteRenderer;
    public Renderer renderer;
    /// <summary>
    /// Awake and OnEnable both fill missing references from children, and OnEnable calls into the
    /// randomizer without a null check, so one must be present.
    /// </summary>
    public SpriteRandomizer randomizer;
    public Animator animator;
    /// <summary>
    /// Captured in Awake and used as the centre of all motion, so later changes to the local
    /// position are overwritten each frame.
    /// </summary>
    Vector3 originalPos;

    //Energy Values
    float energy;
    bool rotFlip;

    //Motion Values
    float time;
    float speed = 5;
    float width = 0.03f;
    public float height = 0.05f;
    bool active = true;

    /// <summary>
    /// Ignores repeated calls with the same value, so the "Crowd Enter" bool only changes on a real
    /// toggle.
    /// </summary>
    public void SetActive(bool val)
    {
        if (active == val)
        {
            return;
        }
        active = val;
        if (animator == null)
        {
            return;
        }
        if (val)
        {
            animator.SetBool("Crowd Enter", true);
        }
        else
        {
            animator.SetBool("Crowd Enter", false);
        }
    }

    void Awake ()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        if (renderer == null)
        {
            renderer = GetComponentInChildren<Renderer>();
        }
        if (randomizer == null)
        {
            randomizer = GetComponentInChildren<SpriteRandomizer>();
        }
        originalPos = transform.localPosition;
    }

    void OnEnable ()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        if (randomizer == null)
        {
            randomizer = GetComponentInChildren<SpriteRandomizer>();
        }
        if (renderer == null)
        {
            renderer = GetComponentInChildren<Renderer>();
        }
        randomizer.Awake();
        // Shared across all crowd members. The third enable overall adds 3 × 3.5 = 10.5 to time,
        // which phase-shifts that member against the others.
        id++;

        time += id*3.5f;
        // Sets speed to 5 plus a random amount between -1 and 1 on every enable.
        speed = 5 + Random.Range(-1f, 1f);

        speed *= 1;
    }

    public static int id = 0;

    public void Energize()
    {
        // Random.Range with ints excludes the maximum, so energy is 10 to 14. At 5 per second of
        // decay, 14 lasts about 2.8 s.
        energy = 10 + (Random.Range(0, 5));
        // Picks the sway direction at random, so energized members do not all lean the same way.
        rotFlip = Random.Range(0, 2) == 0;
    }

    public void EnergizeSmall()
    {
        energy = 5 + (Random.Range(0, 5));
        rotFlip = Random.Range(0, 2) == 0;
    }

    void Update()
    {
        if (energy > 0)
        {
            // While energized, the phase advances faster in proportion to energy. At energy 10 and
            // speed 5 it advances 5 per second, compared with 2.5 per second at rest.
            time += Time.deltaTime * speed * (energy * 0.1f);
            energy -= Time.deltaTime * 5;
            // Sway angle in degrees: with height 0.05 and energy 10, the amplitude is (0.05 + 0.1)
            // × 100 = 15°. At rest the member is set back upright.
            transform.localRotation = Quaternion.Euler(0, 0,  Mathf.Cos(time) * (height + energy * 0.01f) * (rotFlip ? -100 : 100) );
        }
        else
        {
            energy = 0;
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            time += Time.deltaTime * speed * 0.5f;
        }

        Vector3 dest = originalPos;
        // Horizontal drift runs at 0.15 of the phase rate, so it is much slower than the vertical
        // bob.
        dest.x += Mathf.Sin(time*0.15f) * width;
        dest.y += Mathf.Cos(time) * height;
        transform.localPosition = dest;
    }
}
