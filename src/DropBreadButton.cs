/*
 * Turns pointer input on a puzzle column into a bread drop. All columns share the engine's tap
 * effect, whose currentDropBread names the one pressed button. A press, or a drag onto a column,
 * claims it and ghosts the next tile there, and leaving a column gives it up. A pointer-up
 * releases whichever button holds it, asking the puzzle canvas to drop on the ghosted column.
 * Update recolours the highlight each frame from the drop rules and the column's fullness.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropBreadButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
	public PuzzleColumn column;

	public Image image;
	public GameObject fullWarning;
	public GameObject fullWarningFiller;

	public SpriteRenderer highlightSprite;
	public SpriteRenderer highlightSpriteHeader;
	public Animator highlightAnimator;

	bool isFull = false;


    /// <summary>
    /// When a drop is blocked, tints red, removes the ghost and shows the held bread as unable to
    /// drop; otherwise it shows the bread and ghosts the tile on this column.
    /// </summary>
    void UpdateGhost()
    {
		if(!CanDrop())
		{
			highlightSprite.color = new Color(1f, 0f, 0f, 0.5f);
			column.CancelGhostTileColumn ();

			if (column.engine.tapEffect != null) {
				column.engine.tapEffect.SemiVisibleBread ();

				column.engine.tapEffect.CantDrop (true);
			}

			return;
		}
		else
		{
			highlightSprite.color = new Color(1f, 1f, 1f, 0.3f);
			
			if (column.engine.tapEffect != null) {
				column.engine.tapEffect.VisibleBread ();
			}
		}

        column.GhostTileColumn();
    }

    /// <summary>
    /// With no tap effect, a pointer always counts as dragged.
    /// </summary>
    bool IsDragged()
    {
        if (column.engine.tapEffect != null)
        {
            if(!column.engine.tapEffect.isHeld())
            {
                return false;
            }
        }
        return true;
    }



    bool ThisPressed()
    {
		return column.engine.tapEffect.currentDropBread == this;
    }

    void SetThisPressed(bool pressed)
    {
        if(pressed)
        {
			column.engine.tapEffect.currentDropBread = this;
        }
        else
        {
			column.engine.tapEffect.currentDropBread = null;
        }
    }

    
    void Enter(PointerEventData eventData)
    {
        column.engine.tapEffect.SetResetRotation(false);
        Press(eventData);
    }

    public void Press(PointerEventData eventData)
    {
        SetThisPressed(true);
        highlightSprite.gameObject.SetActive(true);

        if (column.engine.tapEffect != null)
        {
            column.engine.tapEffect.VisibleBread();
            column.engine.tapEffect.ActivateForce(eventData.pointerId);

			if(column.engine.tapEffect.bread)
				column.engine.tapEffect.bread.sprite = column.engine.puzzleCanvas.puzzleStack.puzzleTile[0].tileValue.GetComponentInChildren<Bread>().image;
        }

        UpdateGhost();
    }

    void Exit()
    {
        column.engine.tapEffect.SetResetRotation(false);
        column.CancelGhostTileColumn();
        SetThisPressed(false);
        highlightSprite.gameObject.SetActive(false);
    }

	public void Release()
	{
		SetThisPressed(false);

        if (!CanDrop()) {
			UIAudioLibrary.PlayNotAllowed ();
		}

        // The drop request runs before this column's ghost is cancelled.
        column.engine.puzzleCanvas.DropOnGhostedColumn ();
        column.CancelGhostTileColumn();



        highlightSprite.gameObject.SetActive(false);

		if (column.engine.tapEffect != null) {
			column.engine.tapEffect.ReleaseForce();
		}
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        if (column.engine.gameEnded)
            return;
        if (ThisPressed())
            return;

        // A fresh press resets the bread's rotation, while taking over the press by dragging keeps
        // it.
        column.engine.tapEffect.SetResetRotation(true);
        Press(eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ThisPressed())
            return;

        // Entering only claims the press while the pointer is held; for example, dragging from
        // column 2 to 3 makes column 2 exit and column 3 press.
        if (!IsDragged())
            return;

        column.engine.tapEffect.SetResetRotation(false);

        Press(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        // Unity sends pointer-up to the object that got pointer-down, so the release goes to
        // whichever button now holds the press, which after a drag may be another column.
        if (column.engine.tapEffect.currentDropBread != null)
        {
            column.engine.tapEffect.currentDropBread.Release();
        }
        else
        {
            if (column.engine.tapEffect != null)
            {
                column.engine.tapEffect.ReleaseForce();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Only the pressed button clears the shared press on exit, so leaving an unpressed column
        // cannot cancel another's.
        if (!ThisPressed())
            return;

        Exit();
    }

    bool CanDrop()
    {
        // Any one blocking condition refuses the drop: a combo popup, a running combo, tile adds
        // not allowed, an unchecked puzzle or a full column.
        if (column.engine.comboPopupSystem.IsPopupVisible())
            return false;

        if (!column.engine.puzzleCanvas.TileAddAllowed())
            return false;
        
        if (column.engine.puzzleCanvas.runningCombo > 0)
            return false;

        if (!column.engine.puzzleCanvas.PuzzleAlreadyChecked())
            return false;

        if (column.IsFull())
            return false;

        return true;
    }

    void SetToFull(bool val)
    {
        // isFull keeps the last applied state, which Update also reads to show the full warnings.
        if (val == isFull)
            return;
        
        ColorBlock c = image.GetComponent<Button>().colors;
        Color col;
        
        if(val)
        {
            image.color  = new Color(1, 0, 0, 0.3f);

            col = Color.white;

            c.normalColor = col;
            c.highlightedColor = col;

        }
        else
        {
            col = new Color(1, 1, 1, 0);

            c.normalColor = col;
            c.highlightedColor = col;

            c.highlightedColor = new Color(1, 1, 1, 0);
            image.color = new Color(1, 1, 1, 0.3f);
        }
        
        image.GetComponent<Button>().colors =c;
        
         
        isFull = val;
    }

    public void Update()
    {

        if (column.engine.HasEnded())
        {
            if (highlightSprite)
            {
                highlightSprite.gameObject.SetActive(false);
            }
            return;
        }

        if(ThisPressed())
        {
            UpdateGhost();
        }

        {
            if (column.engine.HasEnded())
            {
                if (highlightSprite)
                {
                    highlightSprite.gameObject.SetActive(false);
                }
                return;
            }

            // Colour priority: a highlighted ghost tile gives yellow, otherwise red when a drop is
            // blocked, otherwise faint white.
            if (column.engine.puzzleCanvas.HasHighlightedGhostTile())
            {
                highlightSprite.color = new Color(1f, 1f, 0.5f, 0.34f);
            }
            else
            {
                if (!CanDrop())
                {
                    highlightSprite.color = new Color(1f, 0f, 0f, 0.5f);
                }
                else
                {
                    highlightSprite.color = new Color(1f, 1f, 1f, 0.34f);
                }
            }

            UpdateHeader();

            // While tile adds are blocked, the full warnings and fullness styling keep their last
            // state.
            if (!column.engine.puzzleCanvas.TileAddAllowed())
                return;

            // isFull holds the value set by the previous frame's SetToFull, so the warnings follow
            // a change in fullness one frame later.
            if (isFull)
            {
                if (!ThisPressed())
                {
                    // An unpressed full column is dimmed black; a pressed one keeps the colour
                    // chosen above.
                    highlightSprite.color = new Color(0f, 0f, 0f, 0.25f);
                }
                highlightSprite.gameObject.SetActive(true);

                if (fullWarning != null)
                    fullWarning.SetActive(true);
                if (fullWarningFiller != null)
                    fullWarningFiller.SetActive(true);
            }
            else
            {
                if (!ThisPressed())
                {
                    highlightSprite.gameObject.SetActive(false);
                }

                if (fullWarning != null)
                    fullWarning.SetActive(false);
                if (fullWarningFiller != null)
                    fullWarningFiller.SetActive(false);
            }

            SetToFull(column.IsFull());
            // The header is refreshed again because the full branch may have changed the highlight
            // colour.
            UpdateHeader();
        }
    }

	void OnDisable()
	{
		if(highlightSprite)
		{
			highlightSprite.gameObject.SetActive(false);
		}

		if(fullWarning)
		{
			fullWarning.gameObject.SetActive(false);
		}
	}

	void UpdateHeader()
	{
		if(highlightSpriteHeader)
		{
			Color c = highlightSprite.color;
			c.a = 1;

			// Pure black, used for a full column, becomes red, so the header shows opaque red; for
			// example, (0, 0, 0, 0.25) becomes (1, 0, 0, 1).
			if(c.r == c.g && c.r == c.b && c.b == 0)
			{
				c.r = 1;
			}

			highlightSpriteHeader.color = c;
        }
	}
}
