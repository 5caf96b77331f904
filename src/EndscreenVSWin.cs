/*
 * Fills a two-player versus end screen from the winner index playerWin. On enable it sets the
 * names from AssetList's versus characters. The winner gets a happy full-size portrait and the
 * loser a sad one scaled to 0.8, and the win-status images are assigned to match. It then writes
 * the round or final-game messages. When endscreenLast is set, it also shows the status images,
 * the winner's sun-ray splash and the loser's splash. Finally it lights one win marker per win
 * recorded in PuzzlerEngineVSList's stats for each player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndscreenVSWin : MonoBehaviour
{
    public Animator thisAnimator;
	public Animator[] player_1winBullets;
	public Animator[] player_2winBullets;
	public Image[] playerImage;
	public Image[] playerImagePortrait;
	public Text[] playerText;
	public Text[] playerName;
	public Sprite[] winStatusImages;
    public GameObject[] sunRaySplash;
    public GameObject[] loserSplash;
	public int playerWin;
	public bool endscreenLast;
	
	static int[] scoreCopy = new int[2];
	
	void OnEnable()
	{
		// Names are written only when the array has entries, and a slot is skipped when its Text
		// is unassigned.
		if (playerName.Length != 0) 
		{
			if (playerName [0]) {
				playerName [0].text = AssetList.Instance.VersusUserCharacter_1.itemname.ToUpper();
			} if (playerName [1]) {
				playerName [1].text = AssetList.Instance.VersusUserCharacter_2.itemname.ToUpper();
			}
		}
        if (playerWin == 0)
        {
            playerImagePortrait[0].sprite = AssetList.Instance.VersusUserCharacter_1.frameHappy;
			playerImagePortrait [0].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			playerImagePortrait [1].GetComponent<RectTransform>().localScale = new Vector3(0.8f,0.8f,1);
            playerImagePortrait[1].sprite = AssetList.Instance.VersusUserCharacter_2.frameSad;
            // winStatusImages index 1 goes to the winner and index 0 to the loser; the else branch
            // mirrors this for player 2.
            playerImage[0].sprite = winStatusImages[1];
            playerImage[1].sprite = winStatusImages[0];
        }
        else
        {
            playerImagePortrait[1].sprite = AssetList.Instance.VersusUserCharacter_2.frameHappy;
			playerImagePortrait [1].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			playerImagePortrait [0].GetComponent<RectTransform>().localScale = new Vector3(0.8f,0.8f,1);
            playerImagePortrait[0].sprite = AssetList.Instance.VersusUserCharacter_1.frameSad;
            playerImage[1].sprite = winStatusImages[1];
            playerImage[0].sprite = winStatusImages[0];
        }

		// Every text first gets the generic message naming the winner (playerWin 0 shows "Player
		// 1"), or the final-game line; the winner's own text is overwritten below.
		foreach(Text _playerText in playerText)
		{

			if (endscreenLast) {
				_playerText.text = "Good luck next time!";
			} else {
	            _playerText.text = "Player " + (playerWin+1) + " Wins this round!\nDon't give up!";
			}

		}

		// On the final screen, the winner's side gets sunRaySplash at its own index, and the other
		// index gets loserSplash.
		if (endscreenLast) {
			playerText[playerWin].text = "You Won this game!\nKeep it up!";
			//Display player image if he is the last player to win
			foreach(var item in playerImage)
			{
				item.gameObject.SetActive(true);
			}

            if (playerWin == 0)
            {
                loserSplash[1].SetActive(true);
                sunRaySplash[0].SetActive(true);
            }
            else
            {
                loserSplash[0].SetActive(true);
                sunRaySplash[1].SetActive(true);
            }

		}
		else
		{
			playerText[playerWin].text = "You Won this round!\nKeep it up!";
		}

        UpdateBullets(0, PuzzlerEngineVSList.stats.playerWins[0]);
        UpdateBullets(1, PuzzlerEngineVSList.stats.playerWins[1]);
	}

	/// <summary>
	/// Only stores the index; the screen is filled on the next OnEnable, so this must be called
	/// before the object is enabled.
	/// </summary>
	public void ChangeWinStatus(int player)
	{
		playerWin = player;
	}



	public void EndSplash()
	{
		gameObject.SetActive (false);
	}
	
    /// <summary>
    /// Enables the first amount animators for the player and disables the rest; for example, amount
    /// 2 with three markers enables 0 and 1 and disables 2. Player values other than 0 or 1 change
    /// nothing, and null entries are skipped.
    /// </summary>
    public void UpdateBullets(int player, int amount)
    {
        UnityEngine.Debug.Log("Player " + player + " | Score " + amount);

		if (player == 0) {
			for (int i = 0; i < player_1winBullets.Length; i++) {
				if (player_1winBullets[i] != null) {
					if (i < amount) {
						player_1winBullets[i].enabled = true;
					} else {
						player_1winBullets[i].enabled = false;
						}
					}
				}
		}
		else if (player == 1) {
			for (int i = 0; i < player_2winBullets.Length; i++) {
				if (player_2winBullets[i] != null) {
					if (i < amount) {
						player_2winBullets[i].enabled = true;
					} else {
						player_2winBullets[i].enabled = false;
					}
				}
			}
		}
		
    }
	
}
