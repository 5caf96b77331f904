/*
 * Drives one award tile. Awake caches the tile's own sprite and the achievement record, Start
 * chooses the locked or unlocked display, and Update re-runs Start once the record unlocks,
 * appends a progress line on request and hides the new badge once the record stops reporting new.
 * DebugUnlock forces the unlock and switches the display itself. isLocked keeps Start from
 * repeating every frame.
 */
using UnityEngine;

public class GameAwardPane : MonoBehaviour {

    public AchievementP achievement;
    public TextMesh descriptionText;
    public TextMesh unlockText;
    public GameAwardButton thumbnail;
    public SpriteRenderer newIcon;
    public Sprite lockedThumbnail;
    public bool addTaskCounter = false;

	[HideInInspector] public bool isLocked = true;
	/// <summary>
	/// Holds the sprite set in the editor, saved in Awake before Start can replace it with
	/// lockedThumbnail, so the unlocked picture can be restored.
	/// </summary>
	private Sprite thumbTexture;
    private AchievementsP currentAchievement;

    void Awake () {
        currentAchievement = AchievementsP.GetAchievement(achievement);
        try {
            SpriteRenderer spriteRend = thumbnail.GetComponent<SpriteRenderer>();
            thumbTexture = spriteRend.sprite;
            newIcon.gameObject.SetActive(false);
        }
        catch (MissingComponentException) { }
    }

    void Start() {
        try {
            newIcon.gameObject.SetActive(false);

            if (currentAchievement.IsUnlocked()) {
                thumbnail.GetComponent<SpriteRenderer>().sprite = thumbTexture;
                // Clearing the flag stops Update from calling Start again.
                isLocked = false;
                this.unlockText.gameObject.SetActive(true);
                this.descriptionText.gameObject.SetActive(false);

                if (currentAchievement.IsNew()) {
                    newIcon.gameObject.SetActive(true);
                }
            }
            else {
                SpriteRenderer spriteRend = thumbnail.GetComponent<SpriteRenderer>();
                spriteRend.sprite = lockedThumbnail;
            }
        }
        catch(MissingReferenceException ) {}


    }

    void Update () {

        if (addTaskCounter) {
            // Reset first so the progress line is appended once per request, e.g. a description
            // "Win games" with value 3 and quota 10 becomes "Win games\r\n3/10".
            addTaskCounter = false;
            this.descriptionText.text = (this.descriptionText.text + "\r\n" + currentAchievement.GetCurrentValue() + "/" + currentAchievement.GetQuota());
        }

        // Picks up unlocks made elsewhere while the tile is shown.
        if (isLocked && currentAchievement.IsUnlocked()) {
            Start();
        }

        if (!currentAchievement.IsNew()){
            try {
                if (newIcon.gameObject.activeSelf)
                {
                    newIcon.gameObject.SetActive(false);
                }
            }
            catch (MissingReferenceException) { }
        }
	}

    public void DebugUnlock() {
        // An unlocked award returns early, so the badge is not shown again.
        if (currentAchievement.IsUnlocked()) return;

        currentAchievement.ForceUnlock();
        thumbnail.GetComponent<SpriteRenderer>().sprite = thumbTexture;
        this.descriptionText.gameObject.SetActive(false);
        this.unlockText.gameObject.SetActive(true);
        isLocked = false;

        try {
            this.newIcon.gameObject.SetActive(true);
        }
        catch (MissingComponentException) { }

    }

}
