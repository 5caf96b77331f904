/*
 * Drives the crowd scenery: EnergizeCrowd plays the happy effect and energizes each crowd member,
 * and FixedUpdate keeps the crowd parent's active state matching the crowd setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleScoreCrowd : MonoBehaviour
{
    public PuzzleCrowdCharacter[] crowd;
    public PuzzlerEngine engine;

    public ParticleSystem happyCrowdEffect;
    public ParticleSystem sadCrowdEffect;

    public bool crowdOff;

    public GameObject crowdsParent;

    public void EnergizeCrowd()
    {
        if(happyCrowdEffect != null)
        {
            happyCrowdEffect.gameObject.SetActive(true);
            happyCrowdEffect.Play();
        }

        // Empty slots in the crowd array are skipped.
        for (int i = 0; i < crowd.Length; ++i)
        {
            if (crowd[i] != null)
            {
                crowd[i].Energize();
            }
        }    
    }

    void FixedUpdate()
    {
        if (crowdsParent == null)
        {
            return;
        }
        bool active = true;
        if (!GameSettings.GetCrowd())
        {
            active = false;
        }
        // SetActive is called only when the state differs, not on every physics step.
        if (crowdsParent.activeSelf != active)
        {
            crowdsParent.SetActive(active);
        }

    }

    public void UpdateCrowd()
    {
        if(!GameSettings.GetCrowd())
        {
            return;
        }

        if(crowdOff)
        {
            return;
        }
    }
}
