/*
 * Handles one player's character choice on the versus select screen. A choice goes from browsing
 * the scroll list, to locked in (scroll disabled, equipped image shown), to ready, which
 * VersusInfo reads through Status. The Random button picks an index at random and locks in at
 * once, and Change returns to browsing. buttonStatus changes only through UpdateStatus and Change,
 * and LockInAndPlay acts on it: 0 locks the choice and 1 asks VersusInfo to play. oldName keeps
 * the last browsed character name so it can be shown again after Random or after re-enabling.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusSelectPlayer : MonoBehaviour
{
    #region Declarations
    public bool isCPUplayer;
    public GameObject playerDisplay;
    public GameObject tutorialSwipe;

    public Button equipButton;
    public Text equipButton_text;
    public Text waitingText;
    public GameObject equippedImage;
    public Button changeButton;
    public Button randomButton;
    public GameObject randomImage;

    public Image characterPortrait;
    public AvatarInfoPanel avatarInfoPanel;
    public ScrollRect scrollRect;
    public ScrollRectSnapAvatar scrollRectSnap;

    public Text characterName;

    public int index;
    public bool isRandomCharacter;

    private int buttonStatus = 0;

    [Range(1,2)]
    public int playerNo;
    #endregion
    #region Unity Functions

    void Awake()
    {
        // A CPU selector always picks at random and hides its player display.
        ChangeMode(isCPUplayer);
        // Clearing first keeps listeners from piling up; randomButton is not cleared here.
        equipButton.onClick.RemoveAllListeners();
        changeButton.onClick.RemoveAllListeners();

        equipButton.onClick.AddListener(LockInAndPlay);
        randomButton.onClick.AddListener(SetRandomCharacter);
        changeButton.onClick.AddListener(Change);
    }

    public void ChangeMode(bool choice)
    {
        isCPUplayer = choice;
        if (choice == true)
        {
            isRandomCharacter = true;
            playerDisplay.SetActive(false);
        }
        else
        {
            isRandomCharacter = false;
            playerDisplay.SetActive(true);
        }
    }

    void LateUpdate()
    {
        // The lock state is refreshed only while dragging, so the button reflects the avatar being
        // dragged past.
        if (scrollRectSnap.dragging)
        {
            oldName = characterName.text;
            if (!avatarInfoPanel.IsAvatarBought())
            {
                equipButton.interactable = false;
                equipButton_text.text = "LOCKED";
            }
            else
            {
                equipButton.interactable = true;
                equipButton_text.text = "PLAY";
            }
        }
    }
    #endregion
    #region Functions
    /// <summary>
    /// Holds the last non-random character name; the initial text is shown until a name is
    /// recorded.
    /// </summary>
    private string oldName = "TINA PAI";

    //Selects a random character to play with.
    public void SetRandomCharacter()
    {
        randomImage.SetActive(true);
        isRandomCharacter = true;
        oldName = characterName.text;
        characterName.text = "RANDOM";
        characterPortrait.gameObject.SetActive(false);
        scrollRect.enabled = false;
        scrollRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
        randomButton.gameObject.SetActive (false);
        LockInAndPlay();
    }

    /// <summary>
    /// Locks the in and checks whether or not to play as random character.
    /// </summary>
    public void LockInAndPlay()
    {
        if (isRandomCharacter)
        {
            bool pickAllowed = false;
            do
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to contents.Length - 1.
                index = UnityEngine.Random.Range(0, scrollRectSnap.contents.Length);
                if (isCPUplayer)
                {
                    pickAllowed = true;
                }
                else
                {
                    // For a human player the loop repeats until an unlocked index comes up, so it
                    // ends only if at least one avatar in range is unlocked.
                    if (PlayerInfo.Instance.CheckIfUnlocked(UnlockableItemType.Avatar, index))
                    {
                        pickAllowed = true;
                    }
                }
            } while (!pickAllowed);
        }
        else
        {
            index = scrollRectSnap.middleAvatar.index;
        }
        switch (buttonStatus)
        {
            case 0:
                scrollRect.enabled = false;
                scrollRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
                
                equippedImage.SetActive(true);
                randomButton.gameObject.SetActive(false);
                changeButton.gameObject.SetActive(true);
                
                break;
            case 1:
                // Asks VersusInfo to check both selectors at once instead of waiting for its next
                // Update.
                VersusInfo.instance.Play();
                break;
        }
     }
    #endregion
    void OnEnable()
    {
		characterName.text = oldName;

        changeButton.gameObject.SetActive(false);
        randomButton.gameObject.SetActive(true);
        if (!scrollRect.enabled)
        {
            scrollRect.enabled = true;
            scrollRect.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    void OnDisable()
    {
        // Keeps "RANDOM" from being stored as the name to restore.
        if (!characterName.text.Equals("RANDOM"))
        {
            oldName = characterName.text;
        }
    }

    public void Change()
    {
        scrollRect.GetComponent<CanvasGroup>().blocksRaycasts = true;
        scrollRect.enabled = true;
        isRandomCharacter = false;
        randomImage.SetActive(false);
        characterName .text = oldName;
        characterPortrait.gameObject.SetActive(true);
        equippedImage.GetComponent<Animator>().SetBool("Equipped", false);
        changeButton.gameObject.SetActive(false);
        randomButton.gameObject.SetActive(true);
        buttonStatus = 0;
    }

    public void UpdateStatus(int status)
    {
        buttonStatus = status;
        switch (buttonStatus)
        {
            case 0:
                equipButton.interactable = true;
                waitingText.text = "SELECT CHARACTER";
                break;
            case 1:
                equipButton_text.text = "READY";
                equipButton.interactable = false;
                waitingText.text = "WAITING FOR PLAYER ";
                // The waiting text names the other player: player 1 waits for 2, and player 2
                // waits for 1.
                if (playerNo == 1)
                    waitingText.text += "2";
                else
                    waitingText.text += "1";
                break;
        }
    }

    public int Status()
    {
        return buttonStatus;
    }
}
