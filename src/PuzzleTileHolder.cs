/*
 * Keeps one held tile and a limited number of holds. HoldTile swaps the held tile's value with the
 * value in slot 0 of the canvas stack. It moves the incoming value beside the preview mesh and
 * sends the outgoing value back into the stack slot. Update then slides the held value to its
 * parent's origin at unit scale and greys it once no holds are left. Upgrade and AddExtraHold
 * change the count, and each change goes through UpdateHoldText so both text displays match.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleTileHolder : MonoBehaviour {

    public PuzzlerEngine engine;
    public PuzzleTile puzzleTile;

    /// <summary>
    /// Holds remaining: HoldTile refuses at zero or below and Update greys the tile at that point.
    /// Upgrade overwrites this default.
    /// </summary>
    public int holdLeft = 40;

    public Image image;

    public GameObject noHoldGui;
    public GameObject withHoldGui;

    public GameObject[] singleSwapObjects;
    public GameObject[] normalSwapObjects;

    public Animator swapAnimator;
    public Animator bottomGuiAnimator;

    public Animator holdAnimator;

    public Text holdLeftText;
    public TextMesh holdLeftTextMesh;

    public MeshRenderer previewMesh;

    public Animator bunAnimator;

    public OpenSettings openSettings;

    public void Awake() {
    }

    public void UpdatePreview(Texture texture) {
        previewMesh.material.SetTexture("_MainTex", texture);
    }

    public void AddExtraHold() {
        // Adds 10 with no cap, while Upgrade's table tops out at 40.
        holdLeft += 10;
        UpdateHoldText();
    }

    public void Upgrade(int upgradeLevel) {
        // Maps an upgrade level to a hold count, and levels past the end use the last entry: level
        // 25 clamps to index 20, giving 40. The count is replaced, not added to, so holds from an
        // earlier AddExtraHold are dropped.
        int[] holdsPerLevel = new int[] { 3,5,7,9,11,13,15,17,19,21,23,25,27,29,31,33,35,37,38,39,40 };
        if (upgradeLevel >= holdsPerLevel.Length)
            upgradeLevel = holdsPerLevel.Length - 1;

        holdLeft = holdsPerLevel[upgradeLevel];

        UpdateHoldText();
    }

    public void UpdateHoldText() {
        if (holdLeftText != null) {
            // Either display may be missing; concatenating with an empty string turns the count
            // into text.
            holdLeftText.text = "" + holdLeft;
        }
        if (holdLeftTextMesh != null) {
            holdLeftTextMesh.text = "" + holdLeft;
        }
    }

    public void HoldTile() {
        // With no holds left, only the upgrade popup opens; nothing is swapped and the count is
        // unchanged.
        if (holdLeft <= 0) {
            if (openSettings) {
                openSettings.OpenIngamePopupUpgradeNoMoreHold();
            }
            return;
        }
        if (swapAnimator != null) {
            swapAnimator.SetTrigger("Swap");
        }
        if (holdAnimator != null) {
            holdAnimator.SetBool("HasBread", true);
        }
        if (bottomGuiAnimator != null) {
            bottomGuiAnimator.SetTrigger("Score");
        }
        if (bunAnimator) {
            bunAnimator.SetTrigger("Pocket");
        }

        holdLeft--;
        UpdateHoldText();

        // The held tile takes the stack's first value and the stack slot takes the previously held
        // value, which is null on the first hold.
        PuzzleTileValue otherBread = puzzleTile.tileValue;

        puzzleTile.tileValue = engine.puzzleCanvas.puzzleStack.puzzleTile[0].tileValue;
        engine.puzzleCanvas.puzzleStack.puzzleTile[0].tileValue = otherBread;

        // The incoming value starts at a fixed offset under the preview's parent, and VS uses a
        // different offset. Update lerps it to zero from there, so this is where the slide begins.
        puzzleTile.tileValue.transform.parent = previewMesh.transform.parent;
        Vector3 localPos = puzzleTile.tileValue.transform.localPosition;
        localPos = new Vector3(2.34f, 9.14f, 0f);
        if (engine.GetGameType() == PuzzleGameType.VS)
        {
            localPos = new Vector3(-0.95f, 10.35f, 0f);
        }
        puzzleTile.tileValue.transform.localPosition = localPos; 
        puzzleTile.tileValue.transform.localRotation = Quaternion.Euler(270f, 0f, 0f);
        puzzleTile.tileValue.transform.localScale = Vector3.one;

        // Outside VS the image is hidden; in VS its animator is triggered instead. The sprite is
        // updated in both cases from the Bread component under the held value.
        if (image != null) {
            if (engine.GetGameType() != PuzzleGameType.VS)
            {
                image.enabled = false;
            }
            else
            {
                image.transform.GetComponent<Animator>().SetTrigger("HoldBread");
            }
            image.sprite = puzzleTile.tileValue.GetComponentInChildren<Bread>().image;
        }

        // A value was already held: show the normal-swap objects and put the old value into stack
        // slot 0 at one tenth scale. VS places it at the slot's origin; other modes place it at
        // (0,-10,-100).
        if (otherBread != null) {
            if (singleSwapObjects.Length > 0) { 
                foreach (GameObject g in singleSwapObjects) {
                    g.SetActive(false);
                }
            }
            if (normalSwapObjects.Length > 0) {
                foreach (GameObject g in normalSwapObjects) {
                    g.SetActive(true);
                }
            } 

            otherBread.transform.parent = engine.puzzleCanvas.puzzleStack.puzzleTile[0].transform;
            if (engine.GetGameType() == PuzzleGameType.VS)
            {
                otherBread.transform.localPosition = Vector3.zero;
            } else
            {
                otherBread.transform.localPosition = new Vector3(0f, -10f, -100f);
            }
            
            otherBread.transform.localScale = Vector3.one * 0.1f;

        } else {

            // First hold, with nothing held before: slot 0 now holds null, so the single-swap
            // objects show, the preview hides and the canvas builds a new stack.
            if (normalSwapObjects.Length > 0) {
                foreach (GameObject g in normalSwapObjects) {
                    g.SetActive(false);
                }
            }
            if (singleSwapObjects.Length > 0) {
                foreach (GameObject g in singleSwapObjects) {
                    g.SetActive(true);
                }
            }
            previewMesh.transform.gameObject.SetActive(false);
            engine.puzzleCanvas.AddNewStack();
        }

        // Runs in both branches, after the swap and reparenting.
        engine.puzzleCanvas.HoldBread();
    }

    // Update is called once per frame
    void Update () {
        if (puzzleTile == null)
            return;
        if (puzzleTile.tileValue == null)
            return;
        // Each frame covers about deltaTime*10 of the remaining gap; at 60 fps that is about a
        // sixth, so the motion eases out.
        puzzleTile.tileValue.transform.localPosition = Vector3.Lerp(puzzleTile.tileValue.transform.localPosition, Vector3.zero, Time.deltaTime * 10f);
        puzzleTile.tileValue.transform.localScale = Vector3.Lerp(puzzleTile.tileValue.transform.localScale, Vector3.one, Time.deltaTime * 10f);

        // Once holds reach zero the grey is reapplied every frame.
        if (holdLeft <= 0) {
            puzzleTile.tileValue.bunRenderer.material.SetColor("_Color", Color.grey);
            if (image != null) {
                image.color = Color.gray;
            }
        }
    }
}
