/*
 * Shows the tutorial window and, on Close, plays its closing animation, restarts the puzzle game
 * and destroys the window shortly after.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour
{
    static TutorialScript instance = null;
    public static TutorialScript Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(TutorialScript)) as TutorialScript;
                
                if(instance == null)
                {
                    return null;
                }
                instance.name = "TutorialScript.Main";
            }

            return instance;
        }
    }
    public GameObject window;

    bool isFinished = false;

    protected TutorialScript()
    {
    }

    public void OpenTutorial()
    {
        // Deactivating first makes the following activation rerun the window's enable logic and
        // restart its animation.
        if(window.activeSelf)
        {
            window.SetActive(false);
        }

        window.SetActive(true);
    }

    public void Close()
    {
        // The coroutine runs up to its wait within this call, so the flag and restart happen while
        // the window still exists.
        StartCoroutine("CloseAnimate");

        isFinished = true;


		MissionSystem.Instance.engine.puzzleCanvas.RestartGame();


    }

    public bool IsFinished()
    {
        return isFinished;
    }


    IEnumerator CloseAnimate()
    {
        window.GetComponent<Animator>().Play("MissionTutorialClose");
        // WaitForSeconds follows scaled time, so a timeScale of 0 holds the window open.
        yield return new WaitForSeconds(0.35f);
        window.SetActive(false);
        Destroy(window);
        window = null;
        SceneSwitchAnimation.CleanUp();
    }

}
