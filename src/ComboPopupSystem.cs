/*
 * Drives the puzzle screen's popups, each a ComboPopups instance restarted through ComboShow.
 * PopupCombo picks the popup for a combo level and, at the first level, chooses the picture or
 * text for multi-combinations, timed bread and desperation pushes. Two one-shot flags, set by
 * NextIsPushCounter and ShowDesperationComplete, feed those last two choices. PopupMissionLeft
 * rates the time since the previous mission popup, and the end-of-mission methods hand off to the
 * engine's game-over state, camera and character. IsPopupVisible reports whether any popup, the
 * ready prompt or the tutorial is still showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboPopupSystem : MonoBehaviour
{

    public PuzzlerEngine engine;
    public ComboPopups[] comboPopup;

    public ComboPopups specialPopup, readyPopup, speedUpPopup, levelUpPopup, orderCompletePopup,orderBeforeCompletePopup, starGetPopup, missionCompletePopup,missionLeftPopup, attackedPopup, superGetPopup;

	public Animator tableLights;

	public Animator popupCrowd;
	public Animator customerAnimator;
	public TutorialScript tutorialPopup;

	public bool showInEditor, startWishMissionPopup;
	private bool desperationPush, nextIsPushCounter;
	/// <summary>
	/// Time of the last mission-left popup; the negative start value marks that none has been shown
	/// yet in this level.
	/// </summary>
	private float lastMissionPopup = -1;

	public PuzzleMusicConditioner puzzleMusicConditioner;

	/// <summary>
	/// At start the order-complete popup opens when startWishMissionPopup is set, otherwise the
	/// ready popup; either is skipped when unassigned.
	/// </summary>
	public void Awake()
	{
		showInEditor = true;
		if(showInEditor) {
			if(startWishMissionPopup)
			{
				if(orderCompletePopup != null)
				{
					orderCompletePopup.ComboShow();
				}
			}
			else {
			if(readyPopup != null)
			{
				readyPopup.ComboShow();
			}
			}
		}
		else {
			if(engine.puzzleCanvas.table != null)
			{
				engine.puzzleCanvas.table.InstantOpen();
			}
		}


	}

    /// <summary>
    /// Returns while a special is active or the game has ended, before the push-down, so no row is
    /// pushed in those cases.
    /// </summary>
    public void PopupMissionLeft(string text)
    {
        if (missionLeftPopup == null)
            return;

        if (engine.puzzleCanvas.IsSpecialActivated())
            return;

        if (engine.HasEnded())
            return;

        engine.puzzleCanvas.pushMover.PushDownToARow();

	    if(missionLeftPopup != null)
        {
            // Deactivating first sends ComboShow down its inactive branch, which hides
            // textTimeBonus before the popup is switched back on.
            missionLeftPopup.gameObject.SetActive(false);
            missionLeftPopup.ComboShow();
            customerAnimator.SetTrigger("Happy");
        }

        missionLeftPopup.randomizeText.text = text;

		// On the first call the gap is zero, which yields an empty praise and so the fallback
		// thanks.
		if(lastMissionPopup <= 0) {
			lastMissionPopup = Time.timeSinceLevelLoad;
		}

		// Example: previous popup at 20 s and now 27 s gives a gap of 7, inside the 5 to 15 band,
		// so FAST! is shown; any gap over 30 also gets the fallback.
		float timeDifference = Time.timeSinceLevelLoad - lastMissionPopup;
		string praiseText = string.Empty;


		if(timeDifference <= 0)
			praiseText = string.Empty;
		else if (timeDifference <= 5)
			praiseText = "SUPER FAST!";
		else if(timeDifference <= 15 )
			praiseText = "FAST!";
		else if(timeDifference <= 30)
			praiseText = "COOL!";

		if(praiseText == string.Empty){
			praiseText = "THANKS!";
		}

		missionLeftPopup.miscTexts[0].text = praiseText;

		// Stored after the rating so the next call measures from this popup.
		lastMissionPopup = Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Clears the first combo popup's pictures when the map mission's sell-many update has not
	/// happened, or when the game has ended.
	/// </summary>
	public void HidePraise(){
		
		if(engine.mapMissionSystem != null && !engine.mapMissionSystem.sellManyUpdated)
			comboPopup[0].ResetImages();

		if(engine.HasEnded())
			comboPopup[0].ResetImages();
	}

    /// <summary>
    /// combo counts from 1 and becomes an array index clamped to the last popup: with four popups,
    /// combo 6 becomes index 5, then 3. combinations only matters at index 0.
    /// </summary>
    public void PopupCombo(int combo, int combinations)
	{
	    if(tableLights != null)
	    {
			engine.cameraSystem.Shake();
	        tableLights.gameObject.SetActive(true);
            tableLights.SetTrigger("Shine");
	    }

		combo--;

		if(combo >= comboPopup.Length)
		{
			combo = comboPopup.Length-1;
		}
		
		comboPopup[combo].ComboShow();

        if(missionLeftPopup != null)
        {
        }

	    if(combo > 0 && popupCrowd != null)
	    {
	        popupCrowd.SetTrigger("Crowd");
	    }
		
			

		// Higher combos also restart the first popup, whose pictures are cleared again further
		// down.
		if(combo > 0) {

			comboPopup[0].gameObject.SetActive(false);
            comboPopup[0].ComboShow();
        }

		if (combo == 0 ) {
			// Two, three or four combinations show their own picture, or text when that picture is
			// unassigned; a single combination changes nothing.
			switch (combinations) {
			case 1:
				break;
			case 2:
				if (comboPopup[0].twoInOne != null)
				{
					comboPopup[0].ResetImages();
					comboPopup[0].twoInOne.SetActive(true);
				}
				else
					comboPopup[0].randomizeText.text = "Two-in-One!";
				break;
			case 3:
				if (comboPopup[0].threeInOne != null)
				{
					comboPopup[0].ResetImages();
					comboPopup[0].threeInOne.SetActive(true);
				}
				else
					comboPopup[0].randomizeText.text = "Three-in-One!";
				break;
			case 4:
				if (comboPopup[0].allInOne != null)
				{
					comboPopup[0].ResetImages();
					comboPopup[0].allInOne.SetActive(true);
				}
				else
					comboPopup[0].randomizeText.text = "All-in-One!";
				break;
			}
		}

		
        // Runs after the picture choice, so when HidePraise's conditions hold, the chosen picture
        // is hidden again.
        HidePraise();

		if (combo > 0)
        {
            comboPopup[0].ResetImages();
        }


        // Push Counter bread.
        if (nextIsPushCounter)
        {
            // This one-shot flag from NextIsPushCounter takes precedence over a pending
            // desperation push. It clears that flag too and returns before the desperation check.
            nextIsPushCounter = false;
 
            desperationPush      = false;

            if (comboPopup[0].timedBreadImage != null)
            {
                comboPopup[0].ResetImages();
                comboPopup[0].timedBreadImage.SetActive(true);
            }
            else
                comboPopup[0].randomizeText.text = "Timed Bread!";

            return;
        }

		if (combo == 0) {



            // If desperation push, not Push Counter
            if (desperationPush || engine.puzzleCanvas.closeCallPush)
            {
                // Reached at index 0 when ShowDesperationComplete set the flag or the canvas
                // reports a close-call push; only the local flag is cleared here.
                if (comboPopup[0].closeCallImage != null) {
                    comboPopup[0].ResetImages();
                    comboPopup[0].closeCallImage.SetActive (true);
                } else
                    comboPopup[0].randomizeText.text = "Desperation Push!";

                desperationPush = false;
            }
		}
	}

    public bool IsPopupVisible()
    {
        return IsPopupVisible(true);
    }

    /// <summary>
    /// The shorter overloads include both the first combo popup and the special popup.
    /// </summary>
    public bool IsPopupVisible(bool includeFirst)
    {
        return IsPopupVisible(includeFirst, true);
    }

    /// <summary>
    /// Combo, ready, special and mission-complete popups count as visible until their ended flag is
    /// set. The order-complete, star and before-complete popups count while active in the
    /// hierarchy, and the tutorial counts until it is finished.
    /// </summary>
    public bool IsPopupVisible(bool includeFirst, bool includeSpecial)
    {
		for(int i = 0; i < comboPopup.Length; i++)
		{
            if (!includeFirst && i == 0)
                continue;

            if (!comboPopup[i].HasEnded())
            {
                return true;
            }
		}

        if (tutorialPopup != null)
        {
            if (!tutorialPopup.IsFinished())
            {
                return true;
            }
        }

        if (readyPopup != null)
        {
            if (!readyPopup.HasEnded())
            {
                return true;
            }
        }

        if (includeSpecial && specialPopup != null)
        {
            if (!specialPopup.HasEnded())
            {
                return true;
            }
        }

        if (missionCompletePopup != null)
        {
            if (!missionCompletePopup.HasEnded() )
            {
                return true;
            }
        }

        if (orderCompletePopup != null)
        {
			if(orderCompletePopup.gameObject.activeInHierarchy)
            {
                return true;
            }
        }

		if (starGetPopup != null)
        {
			if(starGetPopup.gameObject.activeInHierarchy)
            {
                return true;
            }
        }

        if (orderBeforeCompletePopup!= null)
        {
            if (orderBeforeCompletePopup.gameObject.activeInHierarchy)
            {
                return true;
            }
        }

        return false;
    }

	public void ShowSpeedUpPopup()
	{
		if(speedUpPopup != null)
		{
			speedUpPopup.ComboShow();
		}
    }

		public void ShowLevelUpPopup()
	{
		if(levelUpPopup != null)
		{
			levelUpPopup.ComboShow();
		}
    }
    /// <summary>
    /// The flag is set even without a mission system. Otherwise the score is read before the
    /// AutoBread update so PopUpMissionLeft can compare against it.
    /// </summary>
    public void NextIsPushCounter()
    {
        nextIsPushCounter = true;
        if (engine.puzzleCanvas.missionSystem == null)
            return;

        int beforeScore = engine.puzzleCanvas.missionSystem.currentScore;

        engine.puzzleCanvas.missionSystem.GenericScoreUpdate(MissionType.AutoBread, 1);

        engine.puzzleCanvas.PopUpMissionLeft(beforeScore);
    }

    public void ShowDesperationComplete()
    {
        desperationPush = true;
    }

	/// <summary>
	/// Ends the game as a win, then shows the order-complete popup with fixed texts.
	/// </summary>
	public void ShowMissionComplete() {
        if (engine.HasEnded())
            return;

        engine.puzzleCanvas.GameOverWin();
		ShowOrderComplete(10, new string[]{"Done","Done","Done"});
	}

	/// <summary>
	/// Restarts the order-complete popup with the same deactivate-then-ComboShow step, unless the
	/// game has ended or the popup is unassigned.
	/// </summary>
	public void ShowOrderComplete(int lastMission, string[] texts)
    {
        if (engine.HasEnded())
            return;

        if (orderCompletePopup!= null)
        {
            lastMission--;

            for(int i = 0; i < texts.Length; i++) {
            }
		        orderCompletePopup.gameObject.SetActive(false);
            orderCompletePopup.ComboShow();
		
        }
    }

	public void ShowAttacked()
	{
		if(attackedPopup!= null)
		{
            attackedPopup.gameObject.SetActive(false);
            attackedPopup.ComboShow();
			
		}
	}

	/// <summary>
	/// Switches music, character, game-over state and camera to the win; orderBeforeCompletePopup
	/// must be assigned, as it is not checked. The camera moves only on the first call, because
	/// superWin is set afterwards.
	/// </summary>
	public void ShowBeforeMissionFinish()
	{
        if (puzzleMusicConditioner != null)
        {
            puzzleMusicConditioner.forceGameOverWin = true;
        }

        orderBeforeCompletePopup.ComboShow();
		engine.puzzleCanvas.mainCharacter.Win();
        engine.engineGameOver.ChangeGameOverState(GameOverState.Win);

        if(!engine.puzzleCanvas.superWin)
            engine.cameraSystem.ChangeCameraPoint("gameover before win");

		engine.puzzleCanvas.superWin = true;
        HideComboPopup();
	}

    /// <summary>
    /// Hides the parent of the first combo popup's first random picture, so comboPopup and its
    /// randomizeImages each need at least one entry.
    /// </summary>
    void HideComboPopup()
    {
        comboPopup[0].randomizeImages[0].transform.parent.gameObject.gameObject.SetActive(false);
    }

}
