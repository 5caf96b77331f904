/*
 * Scrolls the puzzle rows up or down by a running offset and turns that offset into whole-row
 * events on the canvas. Update adds speed to move each frame, places the transform and scrolls the
 * table and dash-line textures. CheckIfPushOrPull then adds a row below once move reaches gap, or
 * pulls rows once it reaches minus gap, and ResetPos shifts move back by one gap. Speed eases each
 * frame toward the target from GetOriginalSpeed, while PushDown and PushDownToRows drop it below
 * zero so the stack sinks. GetSpeed reports the effective speed to other code, giving zero
 * whenever the scroll is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlePushMover : MonoBehaviour {

    public PuzzlerEngine engine;
    public Text speedText;
    public GameObject tableParent;
    public Renderer movingTable;
    public Renderer[] dashLines;
    public PuzzlerEngineVSSplash puzzlerEngineVSSplash;
    /// <summary>
    /// Captured in Awake; every position update is this value plus move along one axis.
    /// </summary>
    Vector3 originalPos;
    /// <summary>
    /// Offset from originalPos in world units; CheckIfPushOrPull brings it back by one gap once it
    /// reaches either bound and its guards allow.
    /// </summary>
    float move;
    float speed = 0.1f;
    /// <summary>
    /// Height of one row in the same units as move; Awake widens it to 4.4 for VS games.
    /// </summary>
    float gap = 3.20639f;
    bool vsDebug;

    /// <summary>
    /// Set while GetOriginalSpeed forces the fast push of 4 and cleared when a row is added; puffed
    /// goes false only when pushUp turns on, so Update plays the bottom push particle once per fast
    /// push.
    /// </summary>
    bool pushUp;
    bool puffed = true;
    bool initialized = false;

    bool pushDown = false;
    /// <summary>
    /// True after PushDownToRows and false after PushDown; when true, CheckIfPushOrPull pulls tiles
    /// at minus gap even where it would otherwise hold move there.
    /// </summary>
    bool rowPush = false;

    /// <summary>
    /// Table dip, set to -0.5 by PushDown and raised back to zero by Update at 2 per second, so one
    /// dip lasts a quarter second.
    /// </summary>
    float tablePush = 0.0f;

    public bool moveZ;

    /// <summary>
    /// Flipped on every ResetPos; UpdateTableConveyer adds 0.5 to the table texture offset in one
    /// of the two states to cancel the one-gap jump in move.
    /// </summary>
    private bool tileAlternate = false;

    /// <summary>
    /// The checks run in order and the first match returns zero: VS popups showing, a column
    /// touching the top before the game ends, or a combo or combo popup while no special is active
    /// and speed is not negative. Otherwise the result is speed times the canvas liftSpeed, five
    /// times that once the game has ended; speed 0.6 with liftSpeed 1 gives 0.6 during play and 3
    /// after the end.
    /// </summary>
    public float GetSpeed()
    {
        if (puzzlerEngineVSSplash != null)
        {
            if (puzzlerEngineVSSplash.ArePopupsVisible())
            {
                return 0;
            }
        }

        if (!engine.HasEnded())
        {
            if (engine.puzzleCanvas.AColumnTouchTheTop())
            {
                return 0;
            }
        }

        if (!engine.puzzleCanvas.IsSpecialActivated() && speed >= 0)
        {
            if (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible())
            {
                return 0;
            }
        }

        if (engine.HasEnded())
        {
            return (speed * 5) * engine.puzzleCanvas.liftSpeed;
        }

        return (speed) * engine.puzzleCanvas.liftSpeed;
    }

    /// <summary>
    /// True when no column is full or half full and more than one column's highest tile sits below
    /// PossibleHighestLowestTile(); GetOriginalSpeed uses it to start the fast push when the board
    /// runs low.
    /// </summary>
    bool IsNearEmptyNeedsSpeedUp()
    {
        if(engine.puzzleCanvas.AColumnIsFull())
        {
            return false;
        }

        if (engine.puzzleCanvas.AColumnIsHalfFull())
        {
            return false;
        }

        int count = 0;
        for(int i = 0; i < engine.puzzleCanvas.puzzleColumn.Length; ++i)
        {
            if(engine.puzzleCanvas.puzzleColumn[i].GetHighestTile(false) < engine.puzzleCanvas.PossibleHighestLowestTile())
            {
                ++count;
            }
        }

        if(count > 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same guards, but any column above the threshold makes it false, and it is true only when
    /// exactly two columns sit exactly on it; three columns on the threshold give false.
    /// </summary>
    bool IsTwoColumnSingleBreads()
    {
        if (engine.puzzleCanvas.AColumnIsFull())
        {
            return false;
        }

        if (engine.puzzleCanvas.AColumnIsHalfFull())
        {
            return false;
        }

        int count = 0;
        for (int i = 0; i < engine.puzzleCanvas.puzzleColumn.Length; ++i)
        {
            if (engine.puzzleCanvas.puzzleColumn[i].GetHighestTile(false) > engine.puzzleCanvas.PossibleHighestLowestTile())
            {
                return false;
            }
            if (engine.puzzleCanvas.puzzleColumn[i].GetHighestTile(false) == engine.puzzleCanvas.PossibleHighestLowestTile())
            {
                ++count;
            }
        }

        if (count == 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Like IsNearEmptyNeedsSpeedUp with the threshold raised by one, so a column whose highest
    /// tile equals PossibleHighestLowestTile() also counts.
    /// </summary>
    bool IsNearEmptyNeedsSpeedUpAbit()
    {
        if (engine.puzzleCanvas.AColumnIsFull())
        {
            return false;
        }

        if (engine.puzzleCanvas.AColumnIsHalfFull())
        {
            return false;
        }

        int count = 0;
        for (int i = 0; i < engine.puzzleCanvas.puzzleColumn.Length; ++i)
        {
            if (engine.puzzleCanvas.puzzleColumn[i].GetHighestTile(false) < engine.puzzleCanvas.PossibleHighestLowestTile() + 1)
            {
                ++count;
            }
        }

        if (count > 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Step added to the base speed per speedLevel; level 0 has the largest step, and every level
    /// from 2 up uses the smallest.
    /// </summary>
    float SpeedMultiplierOnLevel()
    {
        switch(engine.level)
        {
            case 0:
                return 0.025f;
            case 1:
                return 0.01f;
            default:
                return 0.00025f;
        }
    }

    /// <summary>
    /// Gives the speed Update eases toward, with side effects: on a blank screen or a low board it
    /// sets speed and pushUp directly and returns 4. The order is fixed, so a full column returns 4
    /// before any popup or special check can return zero.
    /// </summary>
    float GetOriginalSpeed()
    {
        if (engine.puzzleCanvas.AColumnIsFull())
        {
            return 4;
        }

        if (puzzlerEngineVSSplash != null)
        {
            if(puzzlerEngineVSSplash.ArePopupsVisible())
            {
                return 0;
            }
        }

        if (engine.puzzleCanvas.IsSpecialActivated())
        {
            return 0;
        }

        // At level 0 with speedLevel 2 this is 0.3 + 3 × 0.025 = 0.375, which the 1.7 multiplier
        // makes about 0.64, or 0.675 with VS's 1.8.
        float ogValue = 0.3f + (engine.speedLevel + 1) * SpeedMultiplierOnLevel();
        float multiplier = 1;
        multiplier = 1.7f;
        if (engine.GetGameType() == PuzzleGameType.VS)
        {
            multiplier = 1.8f;    
        }
        else if (engine.puzzleCanvas.AColumnIsNearFull())
        {
            // Outside VS a nearly full column cuts the multiplier to 1.7 × 0.3 = 0.51, slowing the
            // rise.
            multiplier *= 0.3f;
        }

        // Awake calls this before initialized is set, so the first call returns the plain base
        // value without touching speed, pushUp or puffed.
        if (!initialized)
        {
            return ogValue * multiplier;
        }

        if (engine.puzzleCanvas.IsScreenBlank())
        {
            if(!pushUp)
            {
                puffed = false;
            }
            pushUp = true;
            speed = 4;
            return 4;
        }

        // A low board triggers the same fast push as a blank screen; puffed resets only on the
        // first frame of the push, so the particle fires once.
        if (IsNearEmptyNeedsSpeedUp() || IsTwoColumnSingleBreads())
        {
            if (!pushUp)
            {
                puffed = false;
            }
            pushUp = true;
            speed = 4;
            return 4;
        }

        // Outside VS a score of zero or less keeps a slow crawl of 0.1.
        if (engine.GetGameType() != PuzzleGameType.VS)
        {
            if (engine.score.currentScore <= 0)
            {
                return 0.1f;
            }
        }



        return ogValue * multiplier;
    }

    /// <summary>
    /// Speed is seeded before initialized is set, and originalPos must be read before any UpdatePos
    /// call moves the transform.
    /// </summary>
    void Awake()
    {
        speed = GetOriginalSpeed();
        if (engine.GetGameType() == PuzzleGameType.VS || vsDebug)
        {
            gap = 4.4f;
        }
        originalPos = transform.localPosition;
        initialized = true;
    }

    /// <summary>
    /// Runs right after a row is added or pulled and moves the offset one gap toward zero so the
    /// visible rows do not jump: with gap 3.20639, move 3.3 becomes about 0.094 and -3.3 becomes
    /// about -0.094.
    /// </summary>
    public void ResetPos()
    {
        tileAlternate = !tileAlternate;


        if(move < 0)
        {
            move += gap;
        }
        else
        {
            move -= gap;
        }

        UpdatePos();
        UpdateTableConveyer();
    }

    public void PushDownToARow()
    {
        PushDownToRows(1);
    }

    /// <summary>
    /// Only ever lowers speed, to -46.2 per row, times 1.3 in VS, then times 0.7: one row gives
    /// -32.34, or about -42.04 in VS; Update then eases speed back toward the target, so the stack
    /// drops fast and slows.
    /// </summary>
    public void PushDownToRows(int rows)
    {
        rowPush = true;

        float value = -46.2f * rows;
        if (engine.GetGameType() == PuzzleGameType.VS)
        {
            value = value * 1.3f;
        }
        value *= 0.7f;
        if (speed > value)
        {
            speed = value;
        }
    }

    /// <summary>
    /// Dips the table, then either treats a column that used to be full as a close call (mission
    /// score, particle and a one-row push) or sinks by an amount set by the tallest column.
    /// </summary>
    public void PushDown()
    {
        rowPush = false;

        tablePush = -0.5f;

        // Check if they used to be full
        if (engine.puzzleCanvas.AColumnUsedToBeFull())
        {
        
            if (engine.puzzleCanvas.missionSystem != null)
            {
                int startScore = engine.puzzleCanvas.missionSystem.currentScore;
                engine.puzzleCanvas.missionSystem.GenericScoreUpdate(MissionType.CloseCall, 1);
                engine.puzzleCanvas.PopUpMissionLeft(startScore);
                engine.puzzleCanvas.DoFullTopPushParticle();
            }
            PushDownToARow();
        
            return;
        }
        // Rows above the threshold plus one, doubled: highest tile 7 with threshold 4 gives 4 rows
        // and speed -8; as in PushDownToRows, speed is only lowered.
        int tile = engine.puzzleCanvas.puzzleColumn[engine.puzzleCanvas.GetHighestColumn()].GetHighestTileNoNegative(false);

        tile -= engine.puzzleCanvas.PossibleHighestLowestTile();
        tile += 1;

        float value = -2 * tile;

        if(speed > value)
        {
            speed = value;
        }
    }

    /// <summary>
    /// One gap of move shifts the table offset by about 0.5 (3.20639 × 0.155, or 4.4 × 0.115 in
    /// VS), and the 0.5 that tileAlternate adds or drops cancels that jump, since offsets wrap at
    /// 1. The dash-line divisors are close to gap, so each row scrolls them about one full texture
    /// width.
    /// </summary>
    void UpdateTableConveyer()
    {
        if (engine.GetGameType() == PuzzleGameType.VS || vsDebug)
        {

            if (tileAlternate)
            {
                movingTable.material.SetTextureOffset("_MainTex", new Vector2(0, (move - (tablePush * 0.001f)) * 0.23f * 0.5f));
            }
            else
            {
                movingTable.material.SetTextureOffset("_MainTex", new Vector2(0, ((move - (tablePush * 0.001f)) * 0.23f * 0.5f) + 0.5f));
            }

            foreach (Renderer r in dashLines)
            {
                r.material.SetTextureOffset("_MainTex", new Vector2(((move + (tablePush * 0.001f * 0.08f)) / 4.35285f) + 0.5f, 0));
            }

        }
        else
        {

            if (tileAlternate)
            {
                movingTable.material.SetTextureOffset("_MainTex", new Vector2(0, (move - (tablePush * 0.001f)) * 0.155f));
            }
            else
            {
                movingTable.material.SetTextureOffset("_MainTex", new Vector2(0, ((move - (tablePush * 0.001f)) * 0.155f) + 0.5f));
            }

            foreach (Renderer r in dashLines)
            {
                r.material.SetTextureOffset("_MainTex", new Vector2(((move + (tablePush * 0.001f)) / 3.1864f) + 0.5f, 0));
            }
        }
    }

    /// <summary>
    /// Subtracting Vector3.down times move raises the object by move; with moveZ the offset runs
    /// along forward instead.
    /// </summary>
    void UpdatePos()
    {
        if (moveZ)
        {
            transform.localPosition = originalPos + (Vector3.forward * move);
        }
        else
        {
            transform.localPosition = originalPos - (Vector3.down * move);
        }
    }

    /// <summary>
    /// Shows the raw speed, not GetSpeed's value, with two digits each side of the point.
    /// </summary>
    void UpdateSpeed()
    {
        if (speedText != null)
        {
            speedText.text = speed.ToString("00.00");
        }
    }

    /// <summary>
    /// True while any of the ready, speed-up or level-up popups exists and has not ended.
    /// </summary>
    bool PopUpPause()
    {
        if (engine.comboPopupSystem.readyPopup != null)
        {
            if (!engine.comboPopupSystem.readyPopup.HasEnded())
            {
                return true;
            }
        }

        if (engine.comboPopupSystem.speedUpPopup != null)
        {
            if (!engine.comboPopupSystem.speedUpPopup.HasEnded())
            {
                return true;
            }
        }

        if (engine.comboPopupSystem.levelUpPopup != null)
        {
            if (!engine.comboPopupSystem.levelUpPopup.HasEnded())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Distance left to the next row add, times 10; move 1.2 with gap 3.20639 gives about 20.06.
    /// </summary>
    public float GetMoveToGapValue()
    {
        return (gap - move) * 10;
    }

    /// <summary>
    /// Lets Update keep scrolling after the game has ended on frames where MoveSpeedUp was called;
    /// Update clears it whenever it scrolls.
    /// </summary>
    bool moveSpeedUp = false;
    /// <summary>
    /// Adds 20 units per second of frame time straight to move, on top of the normal scroll.
    /// </summary>
    public void MoveSpeedUp()
    {
        moveSpeedUp = true;
        move += Time.deltaTime * 20;
    }

    /// <summary>
    /// Zeroes the offset and the table dip and redraws at once.
    /// </summary>
    public void ResetTable()
    {
        move = 0;
        tablePush = 0;
        UpdatePos();
        UpdateTableConveyer();
    }

    /// <summary>
    /// While a column is full, the offset moves three times as fast and is held at zero or below,
    /// so only negative speeds from PushDown move the rows; otherwise the rows scroll by speed and
    /// hold during combos and popups.
    /// </summary>
    void Update()
    {
        UpdateSpeed();

        

        // The dip eases back up; at -0.5 the table parent starts 0.05 lower.
        if (tablePush < 0)
        {
            tablePush += Time.deltaTime * 2;
            tableParent.transform.localPosition = new Vector3(0, tablePush * 0.1f);
        }
        else
        {
            tablePush = 0;
            tableParent.transform.localPosition = Vector3.zero;
        }


        if (engine.puzzleCanvas.AColumnIsFull() || pushDown)
        {
            if (speed >= 0)
            {
                // While popups show and speed is not negative, scrolling pauses but speed still
                // eases toward the target.
                if (this.PopUpPause() || engine.comboPopupSystem.IsPopupVisible())
                {
                    UpdateTableConveyer();
                    speed = Mathf.Lerp(speed, GetOriginalSpeed(), Time.deltaTime * 10);
                    return;
                }
            }
            move += Time.deltaTime * speed * 3;
        
            // Reaching zero while full snaps back to originalPos, but outside a special only once
            // tiles may be added and no combo runs; until then it returns early.
            if(move >= 0)
            {
                if (!engine.puzzleCanvas.IsSpecialActivated())
                {
                    if (!engine.puzzleCanvas.TileAddAllowed())
                    {
                        return;
                    }
                    if (engine.puzzleCanvas.runningCombo > 0)
                    {
                        return;
                    }
                }
        
                transform.localPosition = Vector3.Lerp(transform.localPosition, originalPos, Time.deltaTime * 10);
                move = 0;
            }
            else
            {
                UpdatePos();
                CheckIfPushOrPull();
            }
            UpdateTableConveyer();
            if(Vector3.Distance(transform.localPosition, originalPos) < 0.1f)
            {
                pushDown = false;
            }
            // A lerp factor of Time.deltaTime × 10 closes about a sixth of the remaining
            // difference per frame at 60 frames per second.
            speed = Mathf.Lerp(speed, GetOriginalSpeed(), Time.deltaTime * 10);
        }
        else
        {
            // After the game ends, the rows move only on frames where MoveSpeedUp was called.
            if (!moveSpeedUp && engine.HasEnded())
            {
                return;
            }

            moveSpeedUp = false;
            // Combos and popups freeze the scroll only while speed is not negative, so a push down
            // still plays out.
            if (!engine.puzzleCanvas.IsSpecialActivated() && !engine.HasEnded() && speed >= 0 && !engine.puzzleCanvas.IsSpecialActivated())
            {
                if (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible())
                {
                    UpdateTableConveyer();
                    return;
                }

            }

            if (!engine.puzzleCanvas.IsSpecialActivated() && !engine.HasEnded() && speed >= 0)
            {
                if (PopUpPause() || engine.comboPopupSystem.IsPopupVisible())
                {
                    UpdateTableConveyer();
                    return;
                }
            }

            move += Time.deltaTime * speed;
            UpdatePos();
            UpdateTableConveyer();
            CheckIfPushOrPull();

            speed = Mathf.Lerp(speed, GetOriginalSpeed(), Time.deltaTime * 10);
            // The bottom push particle fires once per fast push, when the eased speed first
            // reaches 1.
            if(speed >= 1)
            {
                if(!puffed)
                {
                    engine.puzzleCanvas.DoBottomPushParticle();
                    puffed = true;
                }
            }
        }
    }
    
    /// <summary>
    /// In normal play a row change waits until tiles may be added, the puzzle has been checked and
    /// no combo runs; after the end, during a special or during a close-call push these waits are
    /// skipped.
    /// </summary>
    void CheckIfPushOrPull()
    {
        if (!engine.HasEnded() && !engine.puzzleCanvas.IsSpecialActivated() && !engine.puzzleCanvas.closeCallPush)
        {
            if(!engine.puzzleCanvas.TileAddAllowed())
            {
                return;
            }
            if(!engine.puzzleCanvas.PuzzleAlreadyChecked())
            {
                return;
            }
            if (engine.puzzleCanvas.runningCombo > 0)
            {
                return;
            }
        }
        // A full gap up adds a row below, shifts move back, ends the fast push, sets speed
        // straight to the target instead of easing it, and marks the puzzle for a new check.
        if (move >= gap)
        {
            engine.puzzleCanvas.AddTilesBelow();
            ResetPos();
            pushUp = false;
            speed = GetOriginalSpeed();
            engine.puzzleCanvas.SetPuzzleNotChecked();
        }
        // A full gap down pulls tiles and shifts move back, except after a plain PushDown outside
        // EndlessLift when GetLowestColumn() is at most PossibleHighestLowestTile(): then move is
        // held at minus gap and nothing is pulled.
        if(move <= -gap)
        {
            engine.puzzleCanvas.SetPuzzleNotChecked();
            //check for pulled down
            if (!rowPush && !(engine.GetGameType() == PuzzleGameType.EndlessLift) && engine.puzzleCanvas.GetLowestColumn() <= engine.puzzleCanvas.PossibleHighestLowestTile())
            {
                if (move <= -gap)
                {
                    move = -gap;
                    UpdatePos();
                    UpdateTableConveyer();
                    return;
                }
            }
            engine.puzzleCanvas.PullTiles();
            ResetPos();
        }
    }
}
