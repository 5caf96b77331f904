/*
 * Manages the special tile. SetSpecialTile stores a tile value in the first free slot of
 * puzzleTileSpecial and flags it. Update keeps the marker over slot 0, clears the slots once no
 * stored value is active, and in the tutorial seeds a random special while the first mission asks
 * for one. ActiveSpecial attacks at once in VS. Otherwise it sets a pending flag, which Update
 * consumes through CheckSpecial only for a human engine with no combo running and no combo popup.
 * Activation attacks the opponents or runs puzzleSpecialMove, then clears the slots.
 */
using UnityEngine;

public class PuzzleTileSpecialSystem : MonoBehaviour {

    public PuzzlerEngine engine;

    public PuzzleTileSpecial puzzleTileSpecial;

    public bool notVS;

    /// <summary>
    /// Set by any activation request; it stops the tutorial from seeding further specials.
    /// </summary>
    private bool doneASuper;
	/// <summary>
	/// Pending activation request, consumed by CheckSpecial.
	/// </summary>
	private bool activateASpecial;

    public PuzzleSpecialMove puzzleSpecialMove;

    /// <summary>
    /// Stores the tileId of the most recently removed special value.
    /// </summary>
    private int destroyId;

    public bool RandomizeSpecialTile() {
        if (engine.HasEnded())
            return false;

        // any point would do
        return SetSpecialTile(engine.puzzleCanvas.GetRandomTile());
    }

    
    public bool SetSpecialTile(PuzzleTile randomTile) {

        // Returns -1 when every slot is full, so with the default single slot only one special can
        // exist at a time.
        int i = GetEmptyTileValue();

        Debug.LogError("i"+i);
        if (i < 0)
            return false;

        if (i >= puzzleTileSpecial.currentTileValue.Length)
            return false;

        // A null tile or a tile without a value is rejected after the slot lookup, so nothing is
        // written.
        if (randomTile == null || randomTile.tileValue == null)
            return false;

        puzzleTileSpecial.currentTileValue[i] = randomTile.tileValue;

        if (randomTile.tileValue != null) {
            randomTile.tileValue.SetSpecial(true);
        }

        return true;
    }

    public bool SetSpecialTile(int columnId, int rowId) {
        // Indexes the column and row directly, with no range check here.
        return SetSpecialTile(engine.puzzleCanvas.puzzleColumn[columnId].puzzleTile[rowId]);
    }
    
    private void UpdateTiles() {
        if (!HasSpecial())
            return;
        // In Mission mode the marker is not moved.
        if (engine.GetGameType() == PuzzleGameType.Mission)
            return;
        if (puzzleTileSpecial.currentTileValue[0] != null)
        {
            // The marker follows slot 0 only.
            puzzleTileSpecial.transform.position = puzzleTileSpecial.currentTileValue[0].transform.position;
        }
    }

    private bool CheckIfSuperBreadExists() {
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++)
        {
            // A slot counts as live only when its value is non-null, its GameObject exists and it
            // is active itself.
            if (puzzleTileSpecial.currentTileValue[i] != null && puzzleTileSpecial.currentTileValue[i].gameObject && puzzleTileSpecial.currentTileValue[i].gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    // Update is called once per frame
    void Update () {
        UpdateTiles();

        // When no live special remains, slot 0 is cleared and the marker is moved to x=1000.
        if (!CheckIfSuperBreadExists()){
            RemoveSpecialAllForce();
        }

        // Mission purposes
        if (engine.IsTutorial() && !HasSpecial() && !doneASuper && engine.puzzleCanvas.missionSystem.missionSet.mission[0].missionType == MissionType.UseSpecial) {
            RandomizeSpecialTile();
        }



        if (engine.IsComputer())
            return;

        // WAIT until every combo is checked
        if (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible())
            return;

        // user pressed active
        CheckSpecial();
    }


    /// <summary>
    /// Returns true when a pending request was processed this frame.
    /// </summary>
    public bool CheckSpecial() {
        if (activateASpecial) {
            ActiveSpecialForce();
            return true;
        }
        return false;
    }

    public void ActiveSpecial() {
        // Ignored while the canvas already reports a special as activated.
        if (engine.puzzleCanvas.IsSpecialActivated())
            return;

        // In VS, unless notVS is set, the activation runs at once with no waiting for combos.
        if (!notVS && engine.GetGameType() == PuzzleGameType.VS)
        {
            ActiveSpecialForce();
            return;
        }

        Debug.LogError("ActiveSpecial()");
        activateASpecial = true;
        doneASuper = true;
    }

    private void ActiveSpecialForce() {

        // These early returns happen before the pending flag is cleared. A pending request
        // therefore stays set and is retried each frame.
        if (engine.HasEnded())
            return;

        if (engine.GetGameType() == PuzzleGameType.Mission)
            return;

        doneASuper = true;
        activateASpecial = false;
        if (!notVS && engine.GetGameType() == PuzzleGameType.VS)
        {
            if (engine.puzzleCanvas.mainCharacter != null)
            {
                engine.puzzleCanvas.mainCharacter.Happy();
            }
            // The attack starts at column 1, row 4 by default. If a special was removed earlier,
            // its last position is used instead.
            Vector3 atPosition = engine.puzzleCanvas.puzzleColumn[1].puzzleTile[4].transform.position;
            if (puzzleTileSpecial.lastTileValue != null)
            {
                atPosition = puzzleTileSpecial.lastTileValue.transform.position;
            }
            engine.Attack(atPosition);
        } else
        {
            if (puzzleSpecialMove != null)
                puzzleSpecialMove.Activate();
        }

        // remove special
        RemoveSpecialAll();

    }

    // the id of the special tile based upon the actual tile
    public int GetIdOfTileValue(PuzzleTileValue tile) {
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++) {
            if (puzzleTileSpecial.currentTileValue[i] == tile) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Index of the first null slot, or -1 if there is none.
    /// </summary>
    public int GetEmptyTileValue() {
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++) {
            if (puzzleTileSpecial.currentTileValue[i] == null) {
                return i;
            }
        }
        return -1;
    }

    public int SpecialCount() {
        int count = 0;
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++) {
            if (puzzleTileSpecial.currentTileValue[i] != null) {
                count++;
            }
        }
        return count;
    }

    public bool HasSpecial() {
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++) {
            if (puzzleTileSpecial.currentTileValue[i] != null) {
                return true;
            }
        }
        return false;
    }

    public void ChangeText(string text) {
        if (!HasSpecial())
            return;

        if (text == "0") {
        }
        puzzleTileSpecial.textMesh.text = text;
    }

    public void RemoveSpecialAll() {
        for (int i = 0; i < puzzleTileSpecial.currentTileValue.Length; i++) {
            if (puzzleTileSpecial.currentTileValue[i] != null) {
                RemoveSpecial(puzzleTileSpecial.currentTileValue[i]);
            }
        }
    }

    /// <summary>
    /// Clears slot 0 only, and does not check the tile's special flag first. The marker moves to
    /// x=1000, and the cleared value becomes lastTileValue.
    /// </summary>
    public void RemoveSpecialAllForce()
    {
        int i = 0;
        puzzleTileSpecial.transform.position = new Vector3(1000.0f, 0f, 0f);
        if (puzzleTileSpecial.currentTileValue[i])
        {
            destroyId = puzzleTileSpecial.currentTileValue[i].tileId;
            puzzleTileSpecial.currentTileValue[i].SetSpecial(false);
            puzzleTileSpecial.lastTileValue = puzzleTileSpecial.currentTileValue[i];
            puzzleTileSpecial.currentTileValue[i] = null;
        }
    }

    /// <summary>
    /// Acts only on a value flagged special. It clears the flag, finds the value's slot by
    /// reference, moves the marker to x=1000, records destroyId and lastTileValue, and frees the
    /// slot.
    /// </summary>
    public bool RemoveSpecial(PuzzleTileValue tile) {
        if (CheckIfSpecial(tile)) {
            tile.SetSpecial(false);
            int i = GetIdOfTileValue(tile);
            puzzleTileSpecial.transform.position = new Vector3(1000.0f, 0f, 0f);
            destroyId = puzzleTileSpecial.currentTileValue[i].tileId;
            puzzleTileSpecial.currentTileValue[i].SetSpecial(false);
            puzzleTileSpecial.lastTileValue = puzzleTileSpecial.currentTileValue[i];
            puzzleTileSpecial.currentTileValue[i] = null;

            return true;
        }
        return false;
    }

    public bool CheckIfSpecial(PuzzleTileValue tile) {
        // Special status is read from the tile's own flag, not from slot membership.
        return tile.GetSpecial();
    }
}
