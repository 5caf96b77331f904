/*
 * Decides at start whether to play the intro comic or go straight to the Intro scene, using a
 * PlayerPrefs flag stored as the text of a bool. While the comic plays, Update watches the current
 * chapter and, at its end, reports the cinematic as not skipped and loads Intro. LoadIntro always
 * stores the flag as true first, so later launches skip the comic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComicToIntro : MonoBehaviour
{
    public GameObject slideShowComic;
    bool isLoadingIntroScene;

    void Awake()
    {
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Creates the flag as false on first launch, so the comparison below finds a value.
        if (!PlayerPrefs.HasKey("PlayedIntroComicAndFinished"))
        {
            PlayerPrefs.SetString("PlayedIntroComicAndFinished", false.ToString());
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("PlayedIntroComicAndFinished") == false.ToString())
        {
            slideShowComic = Instantiate(Resources.Load("ComicIntro/SlideshowSystem") as GameObject);
            slideShowComic.GetComponent<Canvas>().worldCamera = Camera.main;
            slideShowComic.SetActive(true);
            ValdeVelSplashScreenLogo.launchedLogo = true;
        }

        else
        {
            ValdeVelSplashScreenLogo.launchedLogo = false;
            LoadIntro();
        }
    }

    void Update()
    {
        // Once the flag reads true nothing more runs here, which together with isLoadingIntroScene
        // keeps the scene load from repeating.
        if (PlayerPrefs.HasKey("PlayedIntroComicAndFinished"))
        {
            if (PlayerPrefs.GetString("PlayedIntroComicAndFinished") == true.ToString())
            {
                return;
            }

            // reached end of chapter
            if (slideShowComic.GetComponent<ComicSystem>().currentChapter.IsAtEndOfChapter() && !isLoadingIntroScene)
            {
                AnalyticsSystem.Instance.SkippedCinematic(false);
                Debug.Log("Reached end of chapter");
                PlayerPrefs.SetString("PlayedIntroComicAndFinished", true.ToString());
                LoadIntro();
            }
        }
    }



    void LoadIntro()
    {

        if (!PlayerPrefs.HasKey("PlayedIntroComicAndFinished"))
        {
            // Redundancy
            PlayerPrefs.SetString("PlayedIntroComicAndFinished", false.ToString());
        }

        PlayerPrefs.SetString("PlayedIntroComicAndFinished", true.ToString());
        isLoadingIntroScene = true;
        SceneManager.LoadScene("Intro");
        PlayerPrefs.Save();
    }
}
