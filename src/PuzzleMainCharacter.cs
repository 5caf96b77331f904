/*
 * Controls the player's main character. It swaps in the chosen character's sprites, forwards game
 * events to animator triggers, and applies a gentle idle bob around the position saved in Awake.
 * The sprites are loaded on the first Update rather than in Awake, so this runs after every
 * object's Awake. Win only sets a flag, which the next Update turns into the "End Win" animator
 * bool.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleMainCharacter : MonoBehaviour
{
    //References
    public Animator animator;
    public SpriteRenderer spriteIdle;
    public SpriteRenderer spriteThrow;
    public SpriteRenderer spriteHappy;
    public SpriteRenderer spritePocket;
    public SpriteRenderer spriteLosing;
    public SpriteRenderer spriteYes;
    public Image imageLost;
    public Image imageLost2;
    bool initialized;
    Vector3 originalPos;
    /// <summary>
    /// Set by Win and cleared after the next Update has passed it to the animator.
    /// </summary>
    bool win;
    
    //Energy Values
    float energy;

    //Motion Values
    float time;
    float speed = 3f;
    float width = 0.015f;
    float height = 0.01f;

    public void Win()
    {
        win = true;
    }

    /// <summary>
    /// Each event method does nothing while the animator's object is inactive.
    /// </summary>
    public void IsLosing(bool losing)
    {
        if (!animator.gameObject.activeSelf)
            return;
        animator.SetBool("Losing", losing);
    }

    public void Pocket()
    {
        if (!animator.gameObject.activeSelf)
            return;
        animator.SetTrigger("Pocket");
    }

    public void Yes()
    {
        if (!animator.gameObject.activeSelf)
            return;
        animator.SetTrigger("Yes");
    }

    public void Throw()
    {
        if (!animator.gameObject.activeSelf)
            return;
        animator.SetTrigger("Throw");
    }

    public void Happy()
    {
        if (!animator.gameObject.activeSelf)
            return;
        animator.SetTrigger("Happy");
    }

    void Awake ()
    {
        //Save Original Position
        originalPos = transform.localPosition;
    }

    /// <summary>
    /// Runs only when AssetList has a character set. Otherwise the sprites already assigned in the
    /// scene stay. The two sad images are optional.
    /// </summary>
    public void LoadMainCharacter()
    {
        //Sprite Loader
        if (AssetList.Instance.SoloUserCharacter)
        {
            spriteIdle.sprite = AssetList.Instance.SoloUserCharacter.frameIdle;
            spriteThrow.sprite = AssetList.Instance.SoloUserCharacter.frameThrow;
            spriteHappy.sprite = AssetList.Instance.SoloUserCharacter.frameHappy;
            spritePocket.sprite = AssetList.Instance.SoloUserCharacter.framePocket;
            spriteLosing.sprite = AssetList.Instance.SoloUserCharacter.frameLosing;
            spriteYes.sprite = AssetList.Instance.SoloUserCharacter.frameYes;
            if (imageLost)
            {
                imageLost.sprite = AssetList.Instance.SoloUserCharacter.frameSad;
            }
            if (imageLost2)
            {
                imageLost2.sprite = AssetList.Instance.SoloUserCharacter.frameSad;
            }
        }
    }
    
    void Update()
    {
        if (!initialized)
        {
            LoadMainCharacter();
            initialized = true;
        }

        if (win)
        {
            animator.SetBool("End Win", true);
            win = false;
        }

        //Motion
        time += Time.deltaTime * speed;
        Vector3 dest = originalPos;
        dest.x += Mathf.Sin(time * 0.3f) * width;
        dest.y += Mathf.Cos(time * 2f) * height;
        transform.localPosition = dest;
    }
}
