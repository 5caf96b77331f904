/*
 * Plays a comic chapter made of its Page children, in hierarchy order. A Timer coroutine advances
 * a panel or page about 4 seconds after each start and restarts itself through NextPage, which
 * steps through a page's panels before moving to the next page and clamps at the last one. After
 * checkTimer seconds of unscaled time, a timer object appears, a click advances the chapter once
 * allowSkip is set, and holding a touch for holdTime jumps to the last page. IsAtEndOfChapter
 * reports whether the last page is showing, recomputed each frame only once the skip controls are
 * live.
 */
using UnityEngine;
using System.Collections;

public class Chapter : MonoBehaviour
{
    public Page[] pages;
    public GameObject timer;
    /// <summary>
    /// Seconds a touch must be held to skip to the last page.
    /// </summary>
    float holdTime = 1.0F;
    /// <summary>
    /// Unscaled seconds before the skip controls and the timer object become active.
    /// </summary>
    float checkTimer = 9F;
    int pageCounter;
    /// <summary>
    /// Coroutine loop counter; -1 means a fresh count.
    /// </summary>
    int ctr = -1;
    bool reachedEnd;
    float acumTime;
    float testTimer ;
    /// <summary>
    /// False during the first second after each Timer start, so a fast double tap can't skip two
    /// steps.
    /// </summary>
    bool allowSkip; 

    /// <summary>
    /// Counts Page children first, then fills the array in a second pass; at least one direct Page
    /// child is required, because pages[0] is shown at once.
    /// </summary>
    void Start()
    {
        int pageNumber = 0;
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Page>())
            {
                pageNumber++;
            }
        }
        pages = new Page[pageNumber];
        pageNumber = 0;
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Page>())
            {
                pages[pageNumber] = child.GetComponent<Page>();
                pageNumber++;
            }
        }
        pages[pageCounter].Show();
        // Started by name so that StopCoroutine("Timer") can stop it.
        StartCoroutine("Timer");
    }

    void OnMouseDown()
    {
        if (allowSkip)
        {
            NextPage();
        }
    }

    void Update()
    {
        if (testTimer < checkTimer)
        {
            // Uses unscaled time, so the count still advances while Time.timeScale is 0.
            testTimer += Time.unscaledDeltaTime;
        }
        else
        {
            timer.SetActive(true);
            if (Input.GetMouseButtonDown(0))
            {
                if (allowSkip)
                {
                    NextPage();
                }
            }

            if (Input.touchCount > 0)
            {
                // Only the first touch is counted, and the held time resets when that touch ends.
                acumTime += Input.GetTouch(0).deltaTime;
                Debug.Log(acumTime);
                if (acumTime >= holdTime)
                {
                    // Hides the current page and shows the last one, moving pageCounter there.
                    pages[pageCounter].Hide();
                    reachedEnd = true;
                    timer.SetActive(false);
                    pageCounter = pages.Length - 1;
                    pages[pageCounter].Show();
                    AnalyticsSystem.Instance.SkippedCinematic(true);
                    return;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    acumTime = 0f;
                }
            }

            if (pageCounter < pages.Length - 1)
            {

                reachedEnd = false;
            }
            else
            {

                reachedEnd = true;
            }
        }
    }

    /// <summary>
    /// Stops the Timer restarted just before it when the end is reached, so the last page does not
    /// keep auto-advancing.
    /// </summary>
    void EnableDisableTimer()
    {

        if (reachedEnd)
        {

            StopCoroutine("Timer");
        }
    }

    IEnumerator Timer()
    {
        allowSkip = false;
        yield return new WaitForSeconds(1F);
        allowSkip = true;
        // After the first 1-second wait, ctr runs 0, 1 and 2 with a second's wait each, so about 4
        // seconds pass before NextPage.
        while (ctr < 2)
        {
            ctr++;
            yield return new WaitForSeconds(1F);
        }
        // Always true after the loop; NextPage starts a new Timer, which chains the auto-advance.
        if (ctr == 2)
        {
            ctr = -1;
            NextPage();
            yield break;
        }
    }

    public void NextPage()
    {
        StopCoroutine("Timer");
        // Advances a panel within the current page first, and moves to the next page only when the
        // page has no panel left.
        if (!pages[pageCounter].ShowNextPanel())
        {
            ctr = -1;
            if (pages[pageCounter])
            {
                pages[pageCounter].Hide();
            }
            pageCounter++;
            if (pageCounter < 0)
            {
                pageCounter = 0;
            }
            // On the last page the counter stays put, so that page is hidden and shown again.
            if (pageCounter >= pages.Length)
            {
                pageCounter = pages.Length - 1;
            }
            if (pages[pageCounter])
            {
                pages[pageCounter].Show();
            }
        }
            StartCoroutine("Timer");

            EnableDisableTimer();
            allowSkip = false;
    }

    /// <summary>
    /// Moves straight to the previous page without stepping back through panels, clamped at the
    /// first page.
    /// </summary>
    public void PreviousPage()
    {
        StopCoroutine("Timer");
        ctr = -1;
        if (pages[pageCounter])
        {
            pages[pageCounter].Hide();
        }
        pageCounter--;
        if (pageCounter < 0)
        {
            pageCounter = 0;
        }
        if (pageCounter >= pages.Length)
        {
            pageCounter = pages.Length - 1;
        }
        if (pages[pageCounter])
        {
            pages[pageCounter].Show();
        }
        StartCoroutine("Timer");
        EnableDisableTimer();
        allowSkip = false;
    }

    public bool IsAtEndOfChapter()
    {
        return reachedEnd;
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool CheckIfHeldOnButton()
    {

        return false;
    }
}
