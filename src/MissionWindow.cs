/*
 * Shows the mission summary window. On enable it reads the player's current mission index, loads
 * that mission set, and fills in the intro text, mission number and customer name. On a win it
 * also fills three quota rows and resets their stars. A lazily found static instance serves other
 * scripts. AnimateStars reveals one row's star only when the game ended in a win and the player's
 * earned stars exceed that row index. Close plays a close animation, then after 0.35 seconds
 * closes the end screen and hides the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionWindow : MonoBehaviour 
{
	private static MissionWindow instance = null;
	
	public GameObject missionWindow;
	public Text introDialogue;
	public Text missionText;
	public Text customerText;

	public MissionSubSet[] missionSubSets;
	public Image customerImage;

	public MissionSet missionSet;
	int missionSetId;
	public Button playNextButton;

	public AudioClip getStarSound;

	protected MissionWindow()
	{
	}

	/// <summary>
	/// Finds the scene's MissionWindow on first access and renames its object; returns null if none
	/// exists.
	/// </summary>
	public static MissionWindow Instance
    {
       get
       {
          if (instance == null)
          {
             instance = GameObject.FindObjectOfType<MissionWindow>();

			if (instance == null)
					return null;
				
			instance.gameObject.name = "[Mission Window]";
          }

          return instance;
       }
    }

    private void OnEnable()
    {
		if (instance == null)
		{
			instance = GameObject.FindObjectOfType<MissionWindow>();
			instance.gameObject.name = "[Mission Window]";
		}

		missionSetId = PlayerInfo.Instance.PlayerCurrentMission;
		GenerateFromArray(missionSetId);
    }

	//Animate subset of stars onscreen.
	public void AnimateStars(int index)
	{
		// Row index is zero-based: with 2 stars earned, rows 0 and 1 pass (2-0 and 2-1 are at
		// least 1) and row 2 does not.
		if (EngineGameOverPuzzleBonusRollingPin.gameState == GameOverState.Win && (PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetId) - index) >= 1)
		{
			if(getStarSound)
				UIAudioLibrary.PlaySound(getStarSound);

			missionSubSets[index].animator.enabled = true;
			missionSubSets[index].UpdateStars (true);
			missionSubSets[index].miniStars.SetActive(true);
			missionSubSets[index].sunray.SetActive(true);
		}
	}

	//Load quotas, fullstars amount and ministars amount from the class
	public void GenerateFromArray(int id)
	{
		// The mission text shows the id plus one, so id 0 reads Mission 1.
		missionSetId = id;
		missionSet = MissionSystem.ChangeMissionSet(missionSetId);
		
		//INTRO Dialogue
		if(introDialogue)
			introDialogue.text = missionSet.introDialogue;
		
		//Mission text
		missionText.text = "Mission " + (missionSetId+1);
		
		//Customer's name
		if(customerText)
		{
			// An empty custom name falls back to the current customer's default name.
			if(string.IsNullOrEmpty(missionSet.customName))
				customerText.text = AssetList.Instance.CurrentMissionCustomer.defaultCustomerName.ToUpper();
			else
				customerText.text = missionSet.customName.ToUpper();
		}

		//Lists the missions quotas, according to the amount
		if(EngineGameOverPuzzleBonusRollingPin.gameState == GameOverState.Win)
		{
			// Rows 0 to 2 are indexed directly, so missionSubSets must hold at least three
			// entries.
			missionSubSets[0].UpdateMission(MissionSystem.GetQuota(0,missionSet));
			missionSubSets[1].UpdateMission(MissionSystem.GetQuota(1,missionSet));
			missionSubSets[2].UpdateMission(MissionSystem.GetQuota(2,missionSet));
			
			for(int i = 0; i < 3; i++)
				missionSubSets[i].UpdateStars(false);
		}
		
		//Disable the play next if the user has not play the game yet
		if(PlayerInfo.Instance.GetStarsAchievedOnMission(missionSetId) <= 0 && playNextButton)
			playNextButton.interactable = false;
		
		missionWindow.SetActive(true);
		
		//Change the customer image.
		if(EngineGameOverPuzzleBonusRollingPin.gameState == GameOverState.Win)
		{
			if(customerImage)
				customerImage.sprite = AssetList.Instance.CurrentMissionCustomer.image;
		}
		else
		{
			if(customerImage)
				customerImage.sprite = AssetList.Instance.SoloUserCharacter.frameSad;
		}
		 
	}
	
	IEnumerator CloseAnimate()
	{
		missionWindow.GetComponent<Animator>().Play ("MissionWindowClose");
	
		// The wait lets the close animation play before the end screen closes and the window is
		// hidden.
		yield return new WaitForSeconds(0.35f);
		
		EndscreenEnable.Instance.Close();
		
		missionWindow.SetActive(false);
		
		yield break;		
	}
	
	//Close the window
	public void Close()
	{
		StartCoroutine("CloseAnimate");
	}

	void OnDisable()
	{
		if(EngineGameOverPuzzleBonusRollingPin.gameJustEnded)
			EngineGameOverPuzzleBonusRollingPin.gameJustEnded = false;
	}
	
	//Play the latest 
	public void PlayLatest()
	{
		MissionMapUI.Instance.AnimateBalloonPlayLatest(true);
	}
}
