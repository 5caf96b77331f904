/*
 * Manages one column of tile slots in the puzzle board, where each entry of puzzleTile is a slot
 * whose tileValue is either null or a tile object parented under that slot. Tiles enter through
 * AddTile or SetTile, which clone a template into a slot. DestroyTile only flags a tile and queues
 * the tiles beyond it to fall; TileCleanUp later deletes the flagged objects and calls
 * CheckStacksFall, which shifts tiles one slot at a time toward the puzzleCanvas.gravityVertical
 * row. Push and pull methods shift the whole column by one slot through reparenting. Update and
 * UpdateAnimations ease positions, bounces and squishes each frame, and UpdateAnimations reports
 * whether anything is still moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleColumn : MonoBehaviour
{
    /// <summary>
    /// Source of the game type, end state and puzzleCanvas, which nearly every method here reads or
    /// calls.
    /// </summary>
    public PuzzlerEngine engine;
    /// <summary>
    /// Slot array in index order, where a higher index is higher in the column; a null tileValue
    /// marks an empty slot, and tiles stack outward from the gravityVertical row in both
    /// directions.
    /// </summary>
    public PuzzleTile[] puzzleTile;
    public PuzzleTileSprite[] puzzleTileSprite;
    /// <summary>
    /// Passed to PlayerAddTile when the player taps the column, and used in UpdateSquishAnimation
    /// to offset the shake phase between columns.
    /// </summary>
    public int columnId;
    public int columnIdTile;
    /// <summary>
    /// Update animates tiles only when this is true, and ShouldWiggle makes the bottom slot of a
    /// stack wiggle.
    /// </summary>
    public bool isStack;
    public bool isPushButton;
    public bool isSpecial;
    /// <summary>
    /// Adds 180 degrees of yaw to every tile in Update.
    /// </summary>
    public bool rotateStack180;
    public bool rotateStackFlip;
    /// <summary>
    /// Seconds during which UpdateAnimations keeps returning true so callers wait. PushTiles and a
    /// landing fall set it to 0.2, and only UpdateAnimations counts it down.
    /// </summary>
    private float updateOkayDelay;
    /// <summary>
    /// When true, PushTiles refuses to shift unless the slot next to the gravity row, on the side
    /// the tiles move away from, holds a tile.
    /// </summary>
    bool limitPushToGravity = true;
    /// <summary>
    /// Local y offset added to each tile moved by PushTilesBelowBeforeAdd, so it starts away from
    /// its new slot and the per-frame easing brings it back to the slot origin.
    /// </summary>
    private float pushGap = 1.311876f;
    /// <summary>
    /// Picks uniformly among slots from 0 up to, but not including, GetHighestTileNoNegative(false)
    /// that hold a live tile not marked dontCheck. Example: with a bound of 4 and slot 2 destroyed,
    /// the candidates are slots 0, 1 and 3, and one of them is returned at random.
    /// </summary>
    public PuzzleTile GetRandomTile()
    {
        int high = GetHighestTileNoNegative(false);
        // A bound of -1 or 0 leaves no slot to draw from.
        if (high <= 0)//No blocks? Don't do anything.
        {
            
            return null;
        }
        // Sized to the bound as an upper limit; lastHighest counts how many entries are actually
        // filled.
        PuzzleTile[] highestTiles = new PuzzleTile[high];
        int lastHighest = 0;
        for (int i = 0; i < high; i++)
        {
            if (puzzleTile[i].tileValue == null || puzzleTile[i].tileValue.tileDestroyed)
            {
                continue;
            }
            if (puzzleTile[i].dontCheck)
            {
                continue;
            }
            highestTiles[lastHighest] = puzzleTile[i];
            lastHighest++;
        }
        if (lastHighest == 0)
        {
            return null;
        }
        // The integer Range excludes its upper end, so only filled entries can be picked.
        return highestTiles[UnityEngine.Random.Range(0, lastHighest)];
    }
    /// <summary>
    /// The ghost methods forward this column to puzzleCanvas, which keeps the ghost state.
    /// </summary>
    public void CancelGhostTileColumn()
    {
        engine.puzzleCanvas.CancelGhostTileColumn(this);
    }
    public bool IsGhosted()
    {
        if (engine.puzzleCanvas.IsGhosted(this))
        {
            return true;
        }
        return false;
    }
    public void GhostTileColumn()
    {
        engine.puzzleCanvas.GhostTileColumn(this);
    }
    /// <summary>
    /// Handles a press on the column. Special columns and computer-controlled engines ignore it,
    /// push-button columns start tracking a drag, and other columns ask the canvas to add a tile to
    /// columnId.
    /// </summary>
    public void DropBread()
    {
        if (isSpecial)
        {
            return;
        }
        if(engine.IsComputer())
        {
            return;
        }
        if (isPushButton == true)
        {
            StartCoroutine(StartSwipe());
        } else
        {
            engine.puzzleCanvas.PlayerAddTile(columnId, false);
        }
    }
    /// <summary>
    /// Polls the mouse every frame while the left button is held. Once the horizontal drag from the
    /// start point passes 80 pixels, it pushes up for a rightward drag and down for a leftward one.
    /// It then restarts itself from the current mouse position, so a 200 pixel drag gives two
    /// pushes, and at most one push happens per frame.
    /// </summary>
    IEnumerator StartSwipe()
    {
        Vector3 originalMouse = Input.mousePosition;
        while (Input.GetMouseButton(0) != false)
        {
            Vector3 movement = Input.mousePosition - originalMouse;
            if (movement.x > 80 || movement.x < -80)
            {
                PushTiles(movement.x > 80);
                originalMouse = Input.mousePosition;//Reset original mouse so you can do repeated push
                // Stops every coroutine on this component, this one included, so only the fresh
                // drag tracker started next keeps running.
                StopAllCoroutines();
                StartCoroutine(StartSwipe());
                yield break;//"Should not be called more than once in one update." Use this instead of return
            }//self call because movement should not be too fast
            yield return null;
        }
    }
    public bool IsEmpty()
    {
        // GetAmount counts only tiles not flagged destroyed, so a column holding only flagged
        // tiles counts as empty.
        if(GetAmount() <= 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Full means the live tile count has reached the slot count. In Mission games, a column whose
    /// every slot holds a hole or special tile is still reported as not full. Example: 6 slots all
    /// holding holes gives false.
    /// </summary>
    public bool IsFull()
    { 
        if(GetAmount() >= puzzleTile.Length)
        {
            if(engine.GetGameType() == PuzzleGameType.Mission)
            {
                int ObstacleCountTop = 0;
                for (int i = 0; i < puzzleTile.Length; i++)
                {
                    if (puzzleTile[i].tileValue != null)
                    {
                        if (puzzleTile[i].tileValue.isHole == true || puzzleTile[i].tileValue.GetSpecial() == true)
                        {
                            ObstacleCountTop++;
                        }
                    }
                }
                if (ObstacleCountTop >= puzzleTile.Length)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Takes L from PossibleHighestLowestTile and reports half full when (amount - L) &gt;= (length
    /// - L) / 2. Example: 10 slots, L of 2 and 6 live tiles gives 4 &gt;= 4, so true.
    /// </summary>
    public bool IsHalfFull()
    {
        if (GetAmount() - engine.puzzleCanvas.PossibleHighestLowestTile() >= (puzzleTile.Length - engine.puzzleCanvas.PossibleHighestLowestTile()) * 0.5f)
        {
            if (engine.GetGameType() == PuzzleGameType.Mission)
            {
                int ObstacleCountTop = 0;
                // The loop covers slots below half the length; with 7 slots that is indexes 0 to
                // 3, and the check below then needs at least 4 obstacles (4 >= 3.5) to report
                // false.
                for (int i = 0; i < puzzleTile.Length*0.5f; i++)
                {
                    if (puzzleTile[i].tileValue != null)
                    {
                        if (puzzleTile[i].tileValue.isHole == true || puzzleTile[i].tileValue.GetSpecial() == true)
                        {
                            ObstacleCountTop++;
                        }
                    }
                }
                if (ObstacleCountTop >= puzzleTile.Length * 0.5f)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    public bool IsNearFull()
    { 
        // Near full means within two tiles of capacity, measured above L. Example: 10 slots and L
        // of 2 needs at least 8 live tiles.
        if (GetAmount() - engine.puzzleCanvas.PossibleHighestLowestTile() >= puzzleTile.Length - engine.puzzleCanvas.PossibleHighestLowestTile() - 2)
        {
            return true;
        }
        return false;
    }
    public int GetMax()
    {
        return puzzleTile.Length;
    }
    public int GetAmount()
    {
        int amount = 0;
        for(int i = 0; i < puzzleTile.Length; i++)
        {
            if(puzzleTile[i].tileValue != null)
            {
                if(puzzleTile[i].tileValue.tileDestroyed == false)
                {
                    amount++;
                }
            }
        }
        return amount;
    }
    /// <summary>
    /// Finds the free slot where the next tile lands. When not inverted, it scans down from the top
    /// to the gravity row, and the first occupied, non-passable slot i gives i + 1; if there is
    /// none, the result is gravityVertical. When inverted, it scans up from slot 0 and gives i - 1.
    /// Example: 8 slots, gravity row 3 and tiles in slots 3 and 4 give 5; a tile in slot 7 gives 8,
    /// which becomes -1.
    /// </summary>
    public int GetHighestTile(bool inverted)
    {
        int highestTile = engine.puzzleCanvas.gravityVertical;
        if(inverted)
        {
            for (int i = 0; i <= engine.puzzleCanvas.gravityVertical; i++)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    highestTile = i - 1;
                    break;
                }
            }
            // A landing slot that still holds a passable no-gravity tile cannot take a new tile,
            // so the column counts as full on this side.
            if (CheckIfPassable(highestTile, inverted))//Highest tile do it for that too.
            {
                return -1;
            }
        } else
        {
            for (int i = puzzleTile.Length - 1; i >= engine.puzzleCanvas.gravityVertical; i--)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    highestTile = i + 1;
                    break;
                }
            }
            if (CheckIfPassable(highestTile, inverted))//Highest tile do it for that too.
            {
                return -1;
            }
        }
        // A result past the ends means the side is full; AddTile treats -1 as no room.
        if (highestTile >= puzzleTile.Length || highestTile < 0)
        {
            return -1;
        }
        return highestTile;
    }
    /// <summary>
    /// Empty, out-of-range and normal gravity slots are never passable. When not inverted, a
    /// no-gravity tile is passable only if it and every slot above it up to the top hold no-gravity
    /// tiles. Example: with 6 slots and no-gravity tiles in slots 4 and 5, slot 4 is passable, but
    /// it is not if slot 5 is empty. When inverted, only slot 0 can be passable.
    /// </summary>
    public bool CheckIfPassable(int i, bool inverted)
    {
        if (i < 0)
        {
            return false;
        }
        if (i >= puzzleTile.Length)
        {
            return false;
        }
        if (puzzleTile[i].tileValue != null)
        {
            if(puzzleTile[i].tileValue.noGravity == true)
            {
                if(inverted)
                {
                    if(i - 1 < 0)
                    {
                        return true;
                    }
                } else
                {
                    for (int j = i; j < puzzleTile.Length; j++)
                    {//Pass through only if every tile above has no gravity.
                        if (puzzleTile[j].tileValue == null)
                        {
                            return false;
                        }
                        if (puzzleTile[j].tileValue.noGravity == false)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Runs the same scan as GetHighestTile without the passable-landing and upper-range checks, so
    /// it can return puzzleTile.Length when the top slot is filled. Callers use it as an exclusive
    /// upper bound for loops that start at slot 0.
    /// </summary>
    public int GetHighestTileNoNegative(bool inverted)
    {
        int highestTile = engine.puzzleCanvas.gravityVertical;
        if (inverted)
        {
            for (int i = 0; i <= engine.puzzleCanvas.gravityVertical; i++)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    // With inverted set and slot 0 filled, this gives -1, which is the only
                    // negative result the final check maps.
                    highestTile = i - 1;
                    break;
                }
            }
        }
        else
        {
            for (int i = puzzleTile.Length - 1; i >= engine.puzzleCanvas.gravityVertical; i--)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    highestTile = i + 1;
                    break;
                }
            }
        }
        if (highestTile < 0)
        {
            return -1;
        }
        return highestTile;
    }
    /// <summary>
    /// Runs the same scan as GetHighestTileNoNegative, but slots marked dontCheck and tiles already
    /// flagged destroyed are stepped over like gaps, so they never count as the top.
    /// </summary>
    public int GetHighestTileNoNegativeNoDontCheck(bool inverted)
    {
        int highestTile = engine.puzzleCanvas.gravityVertical;
        if (inverted)
        {
            for (int i = 0; i <= engine.puzzleCanvas.gravityVertical; i++)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    if (puzzleTile[i].dontCheck || puzzleTile[i].tileValue.tileDestroyed)
                    {
                        continue;
                    }
                    highestTile = i - 1;
                    break;
                }
            }
        }
        else
        {
            for (int i = puzzleTile.Length - 1; i >= engine.puzzleCanvas.gravityVertical; i--)
            {
                if (puzzleTile[i].tileValue != null)
                {
                    if (CheckIfPassable(i, inverted))
                    {
                        continue;//Pass through instead of mark as high.
                    }
                    if (puzzleTile[i].dontCheck || puzzleTile[i].tileValue.tileDestroyed)
                    {
                        continue;
                    }
                    highestTile = i + 1;
                    break;
                }
            }
        }
        if (highestTile < 0)
        {
            return -1;
        }
        return highestTile;
    }
    /// <summary>
    /// Clones tileValue into the landing slot from GetHighestTile, or returns null when there is no
    /// room on that side.
    /// </summary>
    public PuzzleTileValue AddTile(PuzzleTileValue tileValue, bool inverted)
    {
        int highestTile = GetHighestTile(inverted);
        if (highestTile == -1)//Full. Shouldn't happen because you check by IsFull before adding a tile.
        {
            return null;
        }
    
        return SetTile(highestTile, tileValue);
    }
    public PuzzleTileValue SetTile(int tileId, PuzzleTileValue tileValue)
    {
        return SetTile(tileId, tileValue, false);
    }
    /// <summary>
    /// Deletes whatever object is in the slot, clones the template, parents the clone under the
    /// slot with the template's local rotation at the origin, and marks it as finished falling.
    /// Indexes at or past the end return null and change nothing. The clone, not the template, is
    /// stored and returned.
    /// </summary>
    public PuzzleTileValue SetTile(int tileId, PuzzleTileValue tileValue, bool instant)
    {
        if (tileId >= puzzleTile.Length)
        {
            return null;
        }
        if (puzzleTile[tileId].tileValue != null)
        {
            Destroy(puzzleTile[tileId].tileValue.gameObject);
        }
        // Unity defers Destroy to the end of the frame, so the slot reference is dropped now
        // rather than left pointing at an object that is about to disappear.
        puzzleTile[tileId].tileValue = null;
        PuzzleTileValue addedTile = Instantiate(tileValue.transform).GetComponent<PuzzleTileValue>();
      
       addedTile.pushCounter.pushMover = engine.puzzleCanvas.pushMover;
        addedTile.transform.parent = puzzleTile[tileId].transform;
        addedTile.transform.localRotation = tileValue.transform.localRotation;
        addedTile.transform.localPosition = Vector3.zero;
        // An instant tile starts offset from the slot, 2 units to the right in VS games and 5
        // units down otherwise, and the per-frame easing then slides it into place.
        if(instant)
        {
            if (engine.GetGameType() == PuzzleGameType.VS)
            {
                addedTile.transform.localPosition = Vector3.right * 2;
            }
            else
            {
                addedTile.transform.localPosition = Vector3.down * 5;
            }
        }
        addedTile.transform.localScale = new Vector3(1, 1, 1);
        // Because the clone is marked as finished falling, UpdateAnimations treats it as settled
        // and only eases and squishes it, without running the landing step.
        addedTile.SetFinishedFalling(true);
        puzzleTile[tileId].tileValue = addedTile;
        return addedTile;
    }
    /// <summary>
    /// Runs only for stacks while the game is on. Each frame it eases every tile's position toward
    /// the slot origin, eases its scale toward one or a wiggle pulse, decays rot toward zero, and
    /// sets its yaw.
    /// </summary>
    void Update()
    {
        if(isStack == false)
        {
            return;
        }
        if(engine.HasEnded() == true)
        {
            return;
        }
        float animFactor = 1;
        // Until the canvas has checked the puzzle, easing runs at 1% speed, which nearly freezes
        // the tiles.
        if(engine.puzzleCanvas.PuzzleAlreadyChecked() == false)
        {//Reduce animation.
            animFactor = 0.01f;
        }
        //Animate every tile, like shuffling for rotation. No need to lerp changes.
        for (int i = 0; i < puzzleTile.Length; i++)
        {
            if (puzzleTile[i].tileValue == null)
            {
                continue;
            }
            // A factor of deltaTime * 5 closes about 8% of the remaining gap per frame at 60 fps.
            puzzleTile[i].tileValue.transform.localPosition = Vector3.Lerp(puzzleTile[i].tileValue.transform.localPosition, Vector3.zero, Time.deltaTime * 5 * animFactor);
            Vector3 targetScale = Vector3.one;
            if (ShouldWiggle(i))
            {
                float amount = Time.time * 5;
                // The wiggle target scale moves between 0.90 and 1.00 as the sine turns.
                targetScale = Vector3.one * (0.95f + Mathf.Sin(amount) * 0.05f);
            }
            puzzleTile[i].tileValue.transform.localScale = Vector3.Lerp(puzzleTile[i].tileValue.transform.localScale, targetScale, Time.deltaTime * 5 * animFactor);
            // A positive rot decays toward zero, while a zero or negative rot snaps straight to
            // zero.
            if (puzzleTile[i].tileValue.rot > 0)
            {
                puzzleTile[i].tileValue.rot = Mathf.Lerp(puzzleTile[i].tileValue.rot, 0, Time.deltaTime * 5 * animFactor);
            } else
            {
                puzzleTile[i].tileValue.rot = 0;
            }
            // Sets the world rotation, not the local one, so the parent slot's orientation does
            // not add to it; a flipped screen mirrors the yaw.
            if(engine.IsScreenFlip() == false)
            puzzleTile[i].tileValue.transform.rotation = Quaternion.Euler(0, ((puzzleTile[i].tileValue.rot + (rotateStack180 == true ? 180 : 0))) * 1, 0);
            else
                puzzleTile[i].tileValue.transform.rotation = Quaternion.Euler(0, -((puzzleTile[i].tileValue.rot + (rotateStack180 == true ? 180 : 0))) * 1, 0);
        }
    }
    public void CheckTile(int tileId)
    {
        if (IsDestroyedTile(tileId) == false)
        {
            return;
        }
        RemoveTileNoCleanup(tileId);
    }
    /// <summary>
    /// An empty slot reports false.
    /// </summary>
    public bool IsDestroyedTile(int tileId)
    {
        if (puzzleTile[tileId].tileValue != null)
        {
            return puzzleTile[tileId].tileValue.tileDestroyed;
        }
        return false;
    }
    public void Refresh()
    {
        RefreshFall();
    }
    /// <summary>
    /// Clears the pending-fall mark on every tile, which cancels falls queued by DestroyTile.
    /// </summary>
    public void RefreshFall()
    {
        for(int i = 0; i < puzzleTile.Length; i++)
        {
            if (puzzleTile[i].tileValue != null)
            {
                puzzleTile[i].tileValue.tilePreparingFall = false;
            }
        }
    }
    /// <summary>
    /// Does the animation and declares if animation is okay. TRUE okay, FALSE break animation, like from destroyed.
    /// </summary>
    public bool AnimatePrepareTileForFall(int tileId)
    {
        // An empty slot returns true, so the caller's scan carries on past gaps; a destroyed or
        // no-gravity tile returns false and ends the scan there.
        if (puzzleTile[tileId].tileValue != null)
        {
            if (puzzleTile[tileId].tileValue.tileDestroyed == true)
            {
                return false;
            }
            if (puzzleTile[tileId].tileValue.noGravity == true)
            {
                return false;
            }
            puzzleTile[tileId].tileValue.SetStartedFalling(false);
            puzzleTile[tileId].tileValue.tilePreparingFall = true;
            puzzleTile[tileId].tileValue.SetFinishedFalling(false);
            return true;
        }
        return true;
    }
    /// <summary>
    /// Flags a tile as destroyed without removing its object; TileCleanUp removes it later. On the
    /// first call for a tile, this also spawns collect particles at the slot and, when stacks may
    /// fall, queues the tiles beyond it to fall. Repeat calls skip the particles and the queueing
    /// but apply the flag again.
    /// </summary>
    public void DestroyTile(int tileId)
    {
        if (puzzleTile[tileId].tileValue != null)
        {
            if (puzzleTile[tileId].tileValue.tileDestroyed == false)
            {
                //Destroyed graphic.
                if(puzzleTile[tileId].tileValue.IsBreadType(BreadType.Jelly))
                {
                    ParticleLibrary.CreateParticle("Jelly Collect", puzzleTile[tileId].tileValue.transform.parent.gameObject);
                }
                if (engine.engineGameOver.GetGameOverState() != GameOverState.Won)
                {
                    ParticleLibrary.CreateParticle("collect mission", puzzleTile[tileId].tileValue.transform.parent.gameObject);
                }
                ParticleLibrary.CreateParticle(engine.puzzleCanvas.GetCollectParticle(), puzzleTile[tileId].tileValue.transform.parent.gameObject);
                if (engine.puzzleCanvas.allowStacksFall == true)
                {
                    // Tiles fall toward the gravity row, so only the side away from it is queued.
                    // Example: with gravity row 3, destroying slot 5 queues slots 6 and up,
                    // destroying slot 1 queues slot 0, and destroying slot 3 queues both sides.
                    bool checkAbove = tileId > engine.puzzleCanvas.gravityVertical;
                    bool checkBelow = tileId < engine.puzzleCanvas.gravityVertical;
                    if (tileId == engine.puzzleCanvas.gravityVertical)
                    {
                        checkBelow = checkAbove = true;//Up and down, if at center.
                    }
                    // Destroying a no-gravity tile queues no falls.
                    if(puzzleTile[tileId].tileValue.noGravity == true)
                    {
                        checkBelow = checkAbove = false;
                    }
                    if (checkAbove)
                    {//Up
                        for (int i = tileId + 1; i < puzzleTile.Length; i++)
                        {
                            if (AnimatePrepareTileForFall(i) == false)
                            {
                                break;
                            }
                        }
                    }
                    if (checkBelow)
                    {//Down
                        for (int i = tileId - 1; i >= 0; i--)
                        {
                            if (AnimatePrepareTileForFall(i) == false)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            puzzleTile[tileId].tileValue.tileDestroyed = true;
            // While the game runs, the tile is enlarged for its destroy animation. After the end,
            // the slot's own destroyed flag is set instead, which the canvas reads for the
            // game-over check.
            if (engine.HasEnded() == false)
            {//ENDED HERE TOO PUZZLE NOT EXPLODE.
                puzzleTile[tileId].tileValue.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            else
            {//Here there is destroyed, so game over can be checked at PuzzlerCanvas.
                puzzleTile[tileId].destroyed = true;
            }
        }
    }
    /// <summary>
    /// Searches by reference only in slots from 0 up to the GetHighestTileNoNegative bound, and
    /// acts on the first match alone; a tile at or above the bound is not found.
    /// </summary>
    public void DestroySpecificTile(PuzzleTileValue tile)
    {
        int high = GetHighestTileNoNegative(false);
        for (int i = 0; i < high; i++)
        {
            if (puzzleTile[i].tileValue == tile)
            {
                engine.puzzleCanvas.DestroyTile(new GameObject[] { puzzleTile[i].tileValue.gameObject }, 50);
                DestroyTile(i);
                break;
            }
        }
    }
    /// <summary>
    /// Deletes the topmost occupied slot's object at once, whether or not it is flagged, with no
    /// particles or fall queueing.
    /// </summary>
    public void RemoveHighestTile()
    {
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {
            if (puzzleTile[i].tileValue == null)
            {
                continue;
            }
            //DESTROY FOR REAL NOW.
            ForceDestroyTile(i);
            break;
        }
    }
    /// <summary>
    /// Deletes the tile and slides the run of tiles directly above it down one slot through
    /// reparenting, stopping at the first empty slot. Example: with tiles in slots 2, 3 and 4,
    /// removing slot 2 moves 3 to 2 and 4 to 3, and then slot 5 is empty so the loop stops. Local
    /// positions are not reset, so the moved tiles animate into place.
    /// </summary>
    public void RemoveTile(int tileId)
    {
        if (puzzleTile[tileId].tileValue != null)
        {
            Destroy(puzzleTile[tileId].tileValue.gameObject);
        }
        //Move down.
        for (int i = tileId; i < puzzleTile.Length - 1; i++)
        {
            if (puzzleTile[i + 1].tileValue == null)
            {
                return;
            }
            PuzzleTileValue pushTile = puzzleTile[i + 1].tileValue;
            puzzleTile[i + 1].tileValue = null;
            pushTile.transform.parent = puzzleTile[i].transform;
            puzzleTile[i].tileValue = pushTile;
        }
    }
    public void RemoveTileNoCleanup(int tileId)
    {
        if (puzzleTile[tileId].tileValue != null)
        {
            //Destroying is done later.
        }
    }
    /// <summary>
    /// Out-of-range indexes report no tile.
    /// </summary>
    public bool HasTile(int i)
    {
        if (i < 0)
        {
            return false;
        }
        if (i >= puzzleTile.Length)
        {
            return false;
        }
        return puzzleTile[i].tileValue != null;
    }
    public bool HasPairTileNear(int i)
    {
        if (i < 0)
        {
            return false;
        }
        if (i >= puzzleTile.Length)
        {
            return false;
        }
        if(puzzleTile[i].tileValue == null)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// Deletes the object at once and empties the slot, returning whether the slot held anything;
    /// no flags, particles or falls are involved.
    /// </summary>
    public bool ForceDestroyTile(int i)
    {
        if (puzzleTile[i].tileValue == null)
        {
            return false;
        }
        
        Destroy(puzzleTile[i].tileValue.gameObject);
        puzzleTile[i].tileValue = null;
        return true;
    }
    public void DestroyRow(int row)
    {
        if (puzzleTile[row].tileValue == null)
        {
            return;
        }
        // DestroyTile keeps the object in the slot, so it is still there to hand to the canvas on
        // the next line.
        DestroyTile(row);
        engine.puzzleCanvas.DestroyTile(new GameObject[] { puzzleTile[row].tileValue.gameObject });
    }
    /// <summary>
    /// Works like GetRandomTile but also destroys the pick: it flags the tile and passes the slot's
    /// own GameObject to the canvas. It returns false when no candidate exists.
    /// </summary>
    public bool DestroyRandomTile()
    {
        int high = GetHighestTileNoNegative(false);
        Debug.Log("highestTile" + high);
        if (high <= 0)//No blocks? Can't.
        {
            
            return false;
        }
       
        // Slot indexes and slot objects are kept in parallel so the same random index selects
        // both.
        int[] highestTiles = new int[high];
        PuzzleTile[] puzzleTiles = new PuzzleTile[high];
        int lastHighest = 0;
        for (int i = 0; i < high; i++)
        {
            if (puzzleTile[i].tileValue == null || puzzleTile[i].tileValue.tileDestroyed)
            {
                continue;
            }
            if (puzzleTile[i].dontCheck)
            {
                continue;
            }
            highestTiles[lastHighest] = i;
            puzzleTiles[lastHighest] = puzzleTile[i];
            lastHighest++;
        }
        if(lastHighest == 0)
        {
            return false;
        }
        int random = UnityEngine.Random.Range(0, lastHighest);
        DestroyTile(highestTiles[random]);
        engine.puzzleCanvas.DestroyTile(new GameObject[] { puzzleTiles[random].gameObject });
        return true;
    }
    /// <summary>
    /// Deletes about half of the tiles at once, from the top down, skipping dontCheck slots.
    /// Mathf.RoundToInt rounds .5 to the nearest even number, so a bound of 5 gives 2 and a bound
    /// of 7 gives 4. Only slots that actually held a tile count toward the total. Since the count
    /// is checked after each deletion, a bound of 1 gives 0, yet one tile is still deleted.
    /// </summary>
    public void DestroyHalfTiles()
    {
        int half = Mathf.RoundToInt(GetHighestTileNoNegative(false) * 0.5f);
        
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {
            if (puzzleTile[i].dontCheck)
            {
                continue;
            }
            if (ForceDestroyTile(i))
            {
                half--;
                if(half <= 0)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Flags every tile whose tileId matches and sends all of their objects to the canvas in one
    /// array.
    /// </summary>
    public void DestroySpecificTiles(int tile)
    {
        int destroyCount = 0;
        // Sized to the slot count because each slot can match at most once.
        int[] prepareDestroy = new int[puzzleTile.Length];
        for (int i = 0; i < puzzleTile.Length; i++)
        {
            if (puzzleTile[i].tileValue == null)
            {
                continue;
            }
            if (puzzleTile[i].tileValue.tileId != tile)
            {
                continue;
            }
            DestroyTile(i);
            prepareDestroy[destroyCount] = i;
            destroyCount++;
        }
        GameObject[] gameObjects = new GameObject[destroyCount];
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i] = puzzleTile[prepareDestroy[i]].tileValue.gameObject;
        }
        engine.puzzleCanvas.DestroyTile(gameObjects);
    }
    /// <summary>
    /// Flags every non-dontCheck slot from the top down and sends each slot's GameObject to the
    /// canvas one at a time; DestroyTile does nothing on empty slots.
    /// </summary>
    public void DestroyTileAll()
    {
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {
            if (puzzleTile[i] == null)
            {
                continue;
            }
            if (puzzleTile[i].dontCheck)
            {
                continue;
            }
            DestroyTile(i);
            engine.puzzleCanvas.DestroyTile(new GameObject[] { puzzleTile[i].gameObject });
        }
    }
    /// <summary>
    /// When withDestroyable is true, dontCheck slots are deleted as well; otherwise they are kept.
    /// </summary>
    public void ForceDestroyTileAll(bool withDestroyable)
    {
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {
            if (puzzleTile[i] == null)
            {
                continue;
            }
            if (withDestroyable == true || puzzleTile[i].dontCheck == false) {
                ForceDestroyTile(i);
            }
        }
    }
    /// <summary>
    /// Shifts every tile up one slot to free slot 0 for AddTilesBelowAfterPush, but only when
    /// GetHighestTile finds a landing slot. Each moved tile gets pushGap added to its local y.
    /// </summary>
    public bool PushTilesBelowBeforeAdd()
    {
        if (GetHighestTile(false)  == -1)
        {//If full dont push.
            return false;
        }
        // Walking from the top down means each tile moves into a slot already emptied, never onto
        // one still occupied.
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {//Start from highest.
            PuzzleTileValue pushTile = puzzleTile[i].tileValue;
            if(pushTile != null)
            {
                pushTile.transform.parent = puzzleTile[i + 1].transform;
                pushTile.transform.localPosition = pushTile.transform.localPosition + new Vector3(0, pushGap, 0);
                puzzleTile[i].tileValue = null;
                puzzleTile[i + 1].tileValue = pushTile;

            }
        }
        return true;
    }
    public bool PullTiles()
    {
        if(GetHighestTileNoNegative(false) == -1)
        {//Needs highest.
            return false;
        }
        // Slot 0's tile is deleted first so that the tile in slot 1 has an empty slot to move
        // into.
        ForceDestroyTile(0);
        for (int i = 1; i < puzzleTile.Length; i++)
        {//Pull tiles up early, first tile is destroyed.
            PuzzleTileValue pushTile = puzzleTile[i].tileValue;
            if (pushTile != null)
            {
                // Pulled tiles snap straight to their new slot's origin and unit scale, with no
                // easing.
                pushTile.transform.parent = puzzleTile[i - 1].transform;
                pushTile.transform.localPosition = Vector3.zero;
                pushTile.transform.localScale = Vector3.one;
                puzzleTile[i].tileValue = null;
                puzzleTile[i - 1].tileValue = pushTile;
            }
        }
        return true;
    }
    /// <summary>
    /// Places a clone in slot 0 at the origin and registers it with the canvas for mission
    /// tracking, filling the slot freed by PushTilesBelowBeforeAdd.
    /// </summary>
    public void AddTilesBelowAfterPush(PuzzleTileValue tileValue)
    {
        PuzzleTileValue newTile = SetTile(0, tileValue);
        newTile.transform.localPosition = Vector3.zero;
        engine.puzzleCanvas.SetBreadToMission(newTile);
    }
    /// <summary>
    /// Shifts the whole column one slot up or down through reparenting, keeping local positions so
    /// the tiles ease into their new slots. A push up needs an empty top slot and, when limited, a
    /// tile just below the gravity row; a push down needs an empty slot 0 and, when limited, a tile
    /// just above the gravity row.
    /// </summary>
    public void PushTiles(bool up)
    {
        if(up)
        {
            if(puzzleTile[puzzleTile.Length-1].tileValue != null)
            {//If highest tile has something dont push. Keep checking every next push.
                return;
            }
            if(limitPushToGravity == true)
            {
                if(puzzleTile[engine.puzzleCanvas.gravityVertical - 1].tileValue == null)
                {
                    return;
                }
            }
            for (int i = puzzleTile.Length - 1; i >= 0; i--)
            {//Start from highest.
                PuzzleTileValue pushTile = puzzleTile[i].tileValue;
                if (pushTile != null)
                {
                    pushTile.transform.parent = puzzleTile[i+1].transform;
                    pushTile.transform.localScale = new Vector3(1, 1, 1);
                    puzzleTile[i].tileValue = null;
                    puzzleTile[i + 1].tileValue = pushTile;
                }
            }
        } else
        {
            if (puzzleTile[0].tileValue != null)
            {//If lowest tile has something dont pull.
                return;
            }
            if (limitPushToGravity == true)
            {
                if (puzzleTile[engine.puzzleCanvas.gravityVertical + 1].tileValue == null)
                {
                    return;
                }
            }
            for (int i = 1; i < puzzleTile.Length; i++)
            {
                PuzzleTileValue pushTile = puzzleTile[i].tileValue;
                if (pushTile != null)
                {
                    pushTile.transform.parent = puzzleTile[i-1].transform;
                    pushTile.transform.localScale = new Vector3(1, 1, 1);
                    puzzleTile[i].tileValue = null;
                    puzzleTile[i-1].tileValue = pushTile;
                }
            }
        }
        // Only a shift that actually happens reaches this point, and it keeps UpdateAnimations
        // reporting activity for 0.2 seconds.
        updateOkayDelay = 0.2f;
    }
    /// <summary>
    /// Moves at most one tile one slot toward the gravity row per call. It first scans above the
    /// row from the top down, then below the row from the bottom up, and no-gravity tiles stay put.
    /// After a move, TileCleanUp calls back into this method when stacks may fall, so the calls
    /// repeat until nothing can move. Example: with gravity row 2, tiles in slots 4 and 5 and slot
    /// 3 empty, 4 moves to 3 and the next call moves 5 to 4.
    /// </summary>
    public void CheckStacksFall()
    {
        if(engine.gameEnded == true)
        {
            return;
        }
        for (int i = puzzleTile.Length - 1; i > engine.puzzleCanvas.gravityVertical; i--)
        {//Higher
            if (puzzleTile[i].tileValue != null)
            {
                if(puzzleTile[i - 1].tileValue == null)
                {
                    if (puzzleTile[i].tileValue.noGravity == true)
                    {
                        continue;
                    }
                    //Push it.
                    PuzzleTileValue pushTile = puzzleTile[i].tileValue;
                    if (pushTile != null)
                    {
                        pushTile.transform.parent = puzzleTile[i - 1].transform;
                        pushTile.transform.localScale = new Vector3(1, 1, 1);
                        puzzleTile[i].tileValue = null;
                        puzzleTile[i - 1].tileValue = pushTile;
                        TileCleanUp();
                        return;
                    }
                }
            }
        }
        for (int i = 0; i < engine.puzzleCanvas.gravityVertical; i++)
        {//Lower
            if (puzzleTile[i].tileValue != null)
            {
                if (puzzleTile[i + 1].tileValue == null)
                {
                    if (puzzleTile[i].tileValue.noGravity == true)
                    {
                        continue;
                    }
                    //Push it.
                    PuzzleTileValue pushTile = puzzleTile[i].tileValue;
                    if (pushTile != null)
                    {
                        pushTile.transform.parent = puzzleTile[i + 1].transform;
                        pushTile.transform.localScale = new Vector3(1, 1, 1);
                        puzzleTile[i].tileValue = null;
                        puzzleTile[i + 1].tileValue = pushTile;
                        TileCleanUp();
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Deletes flagged tiles from the top down before letting stacks settle.
    /// </summary>
    public void TileCleanUp()
    {
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {//Start from highest. Only remove gameobjects when they'll really be destroyed.
            if(IsDestroyedTile(i))
            {
                ForceDestroyTile(i);
            }
        }
        if (engine.puzzleCanvas.allowStacksFall == true)
        {
            CheckStacksFall();
        }
        //If not not needed, destroyed stack might fall  before even destroyed, due to stack fall repeat call.
    }
    /// <summary>
    /// Returns 0 when no tile is flagged destroyed, 2 when AnimateDestroy returns 1 or 2 for any
    /// flagged tile, and 1 otherwise. It calls AnimateDestroy for every flagged tile on each call.
    /// </summary>
    public int LookForDestroyed()
    {
        int destroy = 0;
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {//Start from highest.
            if (puzzleTile[i].tileValue == null)
            {
                continue;
            }
            {
                if (puzzleTile[i].tileValue.tileDestroyed)
                {
                    if(destroy <= 0)
                    {
                        destroy = 1;
                    }
                    int state = engine.puzzleCanvas.AnimateDestroy(puzzleTile[i]);
                    if(state == 1 || state == 2)
                    {
                        destroy = 2;
                    }
                }
            }
        }
        return destroy;
    }
    /// <summary>
    /// Advances one frame of tile motion and returns true while anything is still moving, a combo
    /// popup is visible, or updateOkayDelay is still running. Settled tiles with an active bounce
    /// use UpdateBounce. Otherwise, the destroy state from LookForDestroyed decides whether tiles
    /// hover, wait or move. Moving tiles then either settle with a wiggle and squish or step toward
    /// their slot until they land.
    /// </summary>
    public bool UpdateAnimations()
    {
        bool changed = false;
        int destroy = LookForDestroyed();
        for (int i = puzzleTile.Length - 1; i >= 0; i--)
        {//Start from highest.
            if (puzzleTile[i].tileValue == null)
            {
                continue;
            }
            Transform tileTransform = puzzleTile[i].tileValue.transform;
            Vector3 pos = tileTransform.localPosition;
            // A bounce of -1000 or less means no bounce.
            if (puzzleTile[i].tileValue.tilePreparingFall == false && puzzleTile[i].tileValue.bounce > -1000)//If bread doesn't fall do the bounce instead. Rot fix: destroy tiles don't fit at stack breads
            {
                UpdateBounce(i);
            }
            else
            {
                if(engine.puzzleCanvas.NotAllowTile() == false)
                {
                    if (puzzleTile[i].tileValue.tileDestroyed == true)
                    {
                        continue;
                    }
                    // While a destroy animation plays, queued tiles rise toward local y 2 and z
                    // -0.4 and spin in place, and other tiles only squish.
                    if (destroy == 2)
                    {//Another tile destroyed, must fall.
                        if (puzzleTile[i].tileValue.tilePreparingFall == true)
                        {
                            pos.y = 2;//Go up little bit to not collide with one and second bread.
                            puzzleTile[i].tileValue.SetStartedFalling(true);
                            pos.z = -0.4f;
                            tileTransform.localPosition = Vector3.Lerp(tileTransform.localPosition, pos, Time.deltaTime * 6);
                            tileTransform.Rotate(0, 1000 * Time.deltaTime, 0);
                            if (pos.y > 4)
                            {
                                pos.y = 5;//Fix exact more.
                            }
                        }
                        else
                        {
                            UpdateSquishAnimation(tileTransform, i);
                        }
                        continue;
                    }
                    else if (destroy == 1)
                    {//U destroyed, if didn't start falling don't move.
                        // With destroy state 1, tiles that have not started falling stay where
                        // they are.
                        if (puzzleTile[i].tileValue.GetStartedFalling() == false)
                        {
                            continue;
                        }
                    }
                }
                if (puzzleTile[i].tileValue.GetFinishedFalling() == true)
                {//If finished falling and bouncing. Also do the ovular animation.
                    // A Lerp factor of 1 returns the target itself, so the rotation snaps to 270
                    // degrees on x before any wiggle replaces it.
                    tileTransform.localRotation = Quaternion.Lerp(tileTransform.localRotation, Quaternion.Euler(270, 0, 0), 1);
                    if (ShouldWiggle(i))
                    {
                        tileTransform.localRotation = Quaternion.Euler(270 + Mathf.Cos(Time.time * 10) * 4, Mathf.Sin(Time.time * 10) * 4, 0);
                    } 
                    UpdateSquishAnimation(tileTransform, i);
                }
                else//Didn't finish falling, so lerp to the bread's precise position and original interpolation scale. For both fall and stack respawn
                {
                    // Moves a fixed step per frame, 50 * deltaTime (20 * deltaTime while falling),
                    // first along x and then along y. Example: an instant tile placed 5 units down
                    // closes about 0.83 per frame at 60 fps and reaches its slot in 6 frames.
                    float lerpFactor = Time.deltaTime * 50;
                    if (puzzleTile[i].tileValue.tilePreparingFall == true)
                    {
                        puzzleTile[i].tileValue.SetMoveParticle(true, 30);
                        puzzleTile[i].tileValue.SetMoveParticleTrail(true, 0.5f);
                        tileTransform.Rotate(0, 1000 * Time.deltaTime, 0);
                        lerpFactor = Time.deltaTime * 20;
                    }

                    // Attacking tiles ease toward the origin instead and snap to it once they are
                    // within 0.3.
                    if (puzzleTile[i].tileValue.tileIsAttacking)
                    {
                        tileTransform.Rotate(0, 600 * Time.deltaTime, 0);
                        pos = Vector3.Lerp(tileTransform.localPosition, Vector3.zero, Time.deltaTime * 5);
                        if (pos.magnitude < 0.3f)
                        {
                            pos = Vector3.zero;
                        }
                    }
                    else if (pos.x < -0.01f)
                    {
                        pos.x += (lerpFactor);
                        if (pos.x >= 0)
                        {
                            pos.x = 0;
                        }
                    }
                    else if (pos.x > 0.01f)
                    {
                        pos.x -= (lerpFactor);
                        if (pos.x <= 0)
                        {
                            pos.x = 0;
                        }
                    }
                    else if (pos.y > -0.01f)
                    {
                        pos.y -= (lerpFactor);
                        if (pos.y <= 0)
                        {
                            pos.y = 0;
                        }
                    }
                    else if (pos.y <= 0.01f)
                    {
                        pos.y += (lerpFactor);
                        if (pos.y >= 0)
                        {
                            pos.y = 0;
                        }
                    }
                    pos.z = 0;
                    // Any change in position this frame marks the column as still moving.
                    if (pos != tileTransform.localPosition)
                    {
                        changed = true;
                    }
                    tileTransform.localPosition = pos;
                    // Landing: the tile is marked finished, glows, spawns a hit particle, allows
                    // the next tile add, starts its bounce and its first squish. After a fall, it
                    // also holds the column busy for 0.2 seconds.
                    if (pos.magnitude < 0.1f)
                    {//worked!
                        puzzleTile[i].tileValue.tileIsAttacking = false;
                        puzzleTile[i].tileValue.SetFinishedFalling(true);
                        puzzleTile[i].tileValue.TouchGlow(1);
                        ParticleLibrary.CreateParticle("hit", tileTransform.transform.parent.gameObject);
                        engine.puzzleCanvas.AllowTileAdd(true);
                        AddBounce(i);//All tiles below must bounce
                        AnimateSquishBread(i);//Initial squish squash anim
                        if(puzzleTile[i].tileValue.tilePreparingFall)
                        {
                            updateOkayDelay = 0.2f;
                            puzzleTile[i].tileValue.tilePreparingFall = false;
                        }
                        if (puzzleTile[i].tileValue.bounce > -1000)//Just bounced and it's only start because next one hasnt bounced.
                        {
                            continue;
                        }
                    }
                }
            }
        }
        // While a combo popup is shown, the column reports itself busy so it does not move.
        if (engine.comboPopupSystem.IsPopupVisible())
        {//You need to wait until popup disappears so the column doesn't move.
            return true;
        }
        if (updateOkayDelay > 0)
        {
            updateOkayDelay -= Time.deltaTime;
            return true;
        }
        return changed;
    }
    /// <summary>
    /// A tile in the top slot, or with an occupied slot above it, gets no bounce and snaps to the
    /// origin. Otherwise it starts with a bounce of -4, and every tile below it loses its bounce
    /// and snaps to its origin.
    /// </summary>
    private void AddBounce(int bounceId)
    {
        int pos = bounceId;
       if(puzzleTile.Length <= pos + 1)
        {
            puzzleTile[pos].tileValue.bounce = -1000;
            puzzleTile[pos].tileValue.transform.localPosition = Vector3.zero;
            return;
        }
        else if (puzzleTile[pos + 1].tileValue != null)//Hit wall.
        {
            puzzleTile[pos].tileValue.bounce = -1000;
            puzzleTile[pos].tileValue.transform.localPosition = Vector3.zero;
            return;
        }
        puzzleTile[pos].tileValue.bounce = -4;//4Unit height is ok?
        pos = bounceId - 1;
        for (; pos >= 0; pos--)
        {//x2 thing above.
            if (puzzleTile[pos].tileValue == null)
            {
                continue;
            }
            puzzleTile[pos].tileValue.bounce = -1000;//No bounce.
            puzzleTile[pos].tileValue.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Treats bounce as vertical speed. The speed is clamped to the range -8 to 8, reduced by 5 per
    /// second, and added to y scaled by 1.5. When y drops below zero, y is set to zero and the
    /// speed is reversed and halved. Example: starting from -4, the contacts give speeds of about
    /// 2, then about 1, then about 0.5, and the last one ends the bounce.
    /// </summary>
    private void UpdateBounce(int squishFrom)
    {
        int pos = squishFrom;
        if (puzzleTile[pos].tileValue.tileDestroyed == true)
        {
            puzzleTile[pos].tileValue.bounce = -1000;
            return;
        }
        if (puzzleTile[pos].tileValue.bounce <= -1000)
        {
            return;//No bounce
        }
        if (puzzleTile[pos].tileValue.bounce < -8)
        {
            puzzleTile[pos].tileValue.bounce = -8;
        }
        if (puzzleTile[pos].tileValue.bounce > 8)
        {
            puzzleTile[pos].tileValue.bounce = 8;
        }
        Vector3 toPos = puzzleTile[pos].tileValue.transform.localPosition;
        const float speedUp = 1.5f;
        puzzleTile[pos].tileValue.bounce -= Time.deltaTime * 5;
        toPos.y += Time.deltaTime * speedUp * puzzleTile[pos].tileValue.bounce;
        // After the game ends, the bounce is zeroed and the tile is held at ground level.
        if (engine.HasEnded() == true)
        {
            puzzleTile[pos].tileValue.bounce = 0;
            toPos.y = 0;//Fix ground so destroyed bread doesn't go underground.
        }
        if (toPos.y < 0)
        {//make half, and make bounce opposite/reverse
            toPos.y = 0;
            puzzleTile[pos].tileValue.bounce *= -0.5f;
            // The bounce particle plays only for a contact whose new speed is between 0.8 and 1.
            if (Mathf.Abs(puzzleTile[pos].tileValue.bounce) <= 1 && (Mathf.Abs(puzzleTile[pos].tileValue.bounce) >= 0.8f))
            {//Ground hit. Based on height. Sound already within particle
                ParticleLibrary.CreateParticle("bounce", puzzleTile[pos].tileValue.transform.parent.gameObject);
            }
            AnimateSquishBread(pos);
            if (Mathf.Abs(puzzleTile[pos].tileValue.bounce) <= 0.8f)
            {//End if slow down enough stop.
                puzzleTile[pos].tileValue.bounce = -1000;
            }
        }
        if (ShouldWiggle(pos))
        {//Wiggle so it's alive.
            puzzleTile[pos].tileValue.transform.localRotation = Quaternion.Euler(270 + Mathf.Cos(Time.time * 10) * 10, Mathf.Sin(Time.time * 10) * 10, 0);
        }
        else
        {
            puzzleTile[pos].tileValue.transform.localRotation = Quaternion.Euler(270, 0, 0);
        }
        puzzleTile[pos].tileValue.transform.localPosition = toPos;
    }
    /// <summary>
    /// Squashes the tile by an amount f equal to 0.1 times its bounce magnitude, clamped to 8. The
    /// scale becomes (1 + f, 1, 1 - f), and the tile moves down by 0.5 * f, twice that in slots
    /// above 0. The tile below it loses its bounce and moves down by 0.5 * f. Example: a bounce of
    /// 2 gives a scale of (1.2, 1, 0.8), and a slot above 0 moves down 0.2.
    /// </summary>
    private void AnimateSquishBread(int squishFrom)
    {
        int pos = squishFrom;
        float amnt = puzzleTile[pos].tileValue.bounce;
        if (amnt <= -1000)
        {
            return;//No bounce
        }
        if (amnt < -8)
        {
            amnt = -8;
        }
        if (amnt < 0)
        {
            amnt = -amnt;
        }
        if (amnt > 8)
        {
            amnt = 8;
        }
        float factor = 0.1f * amnt;
        Vector3 toScale = new Vector3(1 + factor, 1, 1 - factor);
        Vector3 minus = new Vector3(0, 0.5f * (1 - toScale.z), 0);
        // An empty slot below makes the access to it throw; the catch swallows the error, and the
        // tile's own shift has already been applied.
        try
        {
            if (pos == 0)
            {
                puzzleTile[pos].tileValue.transform.localPosition = puzzleTile[pos].tileValue.transform.localPosition - minus * 1;
            }
            else
            {
                puzzleTile[pos].tileValue.transform.localPosition = puzzleTile[pos].tileValue.transform.localPosition - minus * 2;
                //x*2 for highest and middle, x*1 for bottom.
                pos--;
                if (pos >= 0)
                {//x2 thing above.
                    puzzleTile[pos].tileValue.bounce = -1000;//No bounce.
                    puzzleTile[pos].tileValue.transform.localPosition = puzzleTile[pos].tileValue.transform.localPosition - minus * 1;
                }
            }
        }
        catch (NullReferenceException)
        {//Why null exception? Well, I don't know what happens. Maybe they're bread limits, so it never happens anyway.
        }
    }
    /// <summary>
    /// When the column is full and the game is running, each tile drifts toward a point on a circle
    /// of radius 0.1 whose phase depends on time, columnId and tileId, so the tiles shake out of
    /// step. Otherwise tiles drift to their origin. Scale eases back to one in both cases.
    /// </summary>
    private void UpdateSquishAnimation(Transform tileTransform, int tileId)
    {
        if (IsFull() == true && !engine.HasEnded())
        {//Me, no jumping, and fullscreen.
            Vector3 pos = Vector3.zero;
            float p = ((Time.time + (columnId + 1 + tileId + 1) * 10) * 30);
            pos.x = Mathf.Cos(p);
            pos.y = Mathf.Sin(p);
            tileTransform.localPosition = Vector3.Lerp(tileTransform.localPosition, pos * 0.1f, Time.deltaTime * 4);
        }
        else
        {
            tileTransform.localPosition = Vector3.Lerp(tileTransform.localPosition, Vector3.zero, Time.deltaTime * 4);
        }
        tileTransform.localScale = Vector3.Lerp(tileTransform.localScale, Vector3.one, Time.deltaTime * 3);
    }
    /// <summary>
    /// A tile wiggles when its slot reports a pair nearby, or when it sits in the bottom slot of a
    /// stack.
    /// </summary>
    private bool ShouldWiggle(int i)
    {
        if (puzzleTile[i].IsNearPair())
        {
            return true;
        }
        if(i == 0  && isStack == true)
        {
            return true;
        }
        return false;
    }
}
