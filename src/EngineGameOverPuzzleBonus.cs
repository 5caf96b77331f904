/*
 * Runs a puzzle game's ending sequence. GameOver marks the engine as ended, plays a clip, switches
 * listed objects off and on, and starts two coroutines. One eases the table camera to a fixed end
 * position, mirrored on x when the screen is flipped. The other waits for the camera, for combos
 * and popups to settle and for a column to fill. Then a hand pointer hops over random tiles and
 * destroys up to three of them as bonus breaks, waiting out each resulting combo, before the table
 * closes and the end-screen scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EngineGameOverPuzzleBonus : EngineGameOver
{
    public PuzzlerEngine puzzlerEngine;
    public Camera tableCamera;
    public AudioClip gameOverClip;

    public GameObject[] objDisable;
    public GameObject[] objEnable;
    public Transform bonusHand;
    bool cameraEnd;
    public PuzzlePushMover pushMover;
    public bool skip;

    public override void GameOver()
    {
        // gameEnded is set just below, so only the first call starts the sequence.
        if (puzzlerEngine.gameEnded)
            return;
        UIAudioLibrary.PlaySound(gameOverClip);
        puzzlerEngine.gameEnded = true;
        // Order matters: CountDownGameOver runs up to its first yield and clears cameraEnd before
        // MoveCamera can set it, so a camera already at its target still releases the wait.
        StartCoroutine(CountDownGameOver());
        StartCoroutine(MoveCamera());
        foreach (var item in objDisable)
        {
            item.SetActive(false);
        }
        foreach (var item in objEnable)
        {
            item.SetActive(true);
        }
    }


    public System.Collections.IEnumerator MoveCamera()
    {
        Vector3 to = new Vector3(-2.85f, 29.1f, 0);

        if (puzzlerEngine.IsScreenFlip())
        {
            // For example, -2.85 becomes 2.85 on a flipped screen.
            to.x = -to.x;
        }
        while (Vector3.Distance(tableCamera.transform.position, to) > 0.01f)
        {
            tableCamera.transform.position = Vector3.Lerp(tableCamera.transform.position,
                                                          to, Time.deltaTime * 3f);
            yield return new WaitForEndOfFrame();
            // cameraEnd is raised within 0.05, before the slowing approach reaches 0.01, so the
            // countdown can go on. The assignment after the loop covers the case where the loop
            // never runs.
            if (Vector3.Distance(tableCamera.transform.position, to) < 0.05f)
            {
                cameraEnd = true;
            }
        }
        tableCamera.transform.position = to;
        cameraEnd = true;
    }


    public IEnumerator CountDownGameOver()
    {
        skip = false;
        cameraEnd = false;
        while (cameraEnd == false)
            yield return new WaitForEndOfFrame();
        //Wait for combos to end
        while (puzzlerEngine.puzzleCanvas.runningCombo > 0 ||
            puzzlerEngine.comboPopupSystem.IsPopupVisible() ||
            puzzlerEngine.puzzleCanvas.TileAddAllowed() == false)
        {
            yield return new WaitForEndOfFrame();
        }

        //If no column detected
        if (puzzlerEngine.puzzleCanvas.AColumnIsFull() == false)
        {
            // Speeds up the push mover each frame until some column is full.
            while (puzzlerEngine.puzzleCanvas.AColumnIsFull() == false)
            {
                pushMover.MoveSpeedUp();
                yield return new WaitForEndOfFrame();
            }
        }

        yield return new WaitForSeconds(1);

        // bonusBreak counts the tiles still to destroy; setting the public skip flag stops the
        // loop early.
        int bonusBreak = 3;
        bool hadCombo = false;
        bool repeat = false;
        while (bonusBreak > 0 && skip == false)
        {
            repeat = false;
            int randomize = 10;
            PuzzleTileValue random = null;
            PuzzleTile tile = null;
            float moveTime = 0.1f;
            // Up to 10 hops. Each picks a tile, then spends 0.1 seconds easing the hand toward a
            // value taken from a second GetRandomTile call, which need not belong to that tile.
            while (randomize > 0)
            {
                //Wait for combos to end
                while (puzzlerEngine.puzzleCanvas.runningCombo > 0 ||
                    puzzlerEngine.comboPopupSystem.IsPopupVisible())
                {
                    bonusHand.gameObject.SetActive(false);
                    yield return new WaitForEndOfFrame();
                }

                randomize--;
                tile = puzzlerEngine.puzzleCanvas.GetRandomTile();
                if (tile == null)
                    break;
                random = puzzlerEngine.puzzleCanvas.GetRandomTile().tileValue;

                if (random == null)
                    break;
                moveTime = 0.1f;
                while (moveTime >= 0)
                {
                    bonusHand.gameObject.SetActive(true);
                    moveTime -= Time.deltaTime;
                    // A destroyed value compares equal to null in Unity; repeat then restarts the
                    // whole attempt without spending a bonus break.
                    if (random == null)
                    {
                        repeat = true;
                        break;
                    }
                    bonusHand.transform.position = Vector3.Lerp(bonusHand.transform.position, random.transform.position, Time.deltaTime * 10f);
                    yield return new WaitForEndOfFrame();
                }
                if (repeat)
                    break;
            }

            if (repeat)
                continue;

            bonusHand.gameObject.SetActive(false);

            // A null tile or value from the hop loop ends the bonus phase and goes straight to
            // closing the table.
            if (tile == null)
                break;

            if (random == null)
                break;
            // The chosen target gets a longer 0.5-second approach before it is destroyed.
            moveTime = 0.5f;
            while (moveTime >= 0)
            {
                bonusHand.gameObject.SetActive(true);
                moveTime -= Time.deltaTime;
                if (random == null)
                {
                    repeat = true;
                    break;
                }
                bonusHand.transform.position = Vector3.Lerp(bonusHand.transform.position,
                random.transform.position, Time.deltaTime * 10f);
                yield return new WaitForEndOfFrame();
            }
            if (repeat)
                continue;

            // A bonus break is spent only when a tile is actually destroyed.
            bonusBreak--;
            puzzlerEngine.puzzleCanvas.DestroySpecificTile(random);
            // hadCombo is reset for each break, so only the last destruction decides the extra
            // wait after the loop.
            hadCombo = false;
            //Wait for combo finish
            while (puzzlerEngine.puzzleCanvas.runningCombo > 0 || puzzlerEngine.comboPopupSystem.IsPopupVisible())
            {
                if (puzzlerEngine.puzzleCanvas.runningCombo > 0)
                    hadCombo = true;
                bonusHand.gameObject.SetActive(false);
                Debug.Log("!TileAddAllowed()" + !puzzlerEngine.puzzleCanvas.TileAddAllowed() + " runningcombo" + puzzlerEngine.puzzleCanvas.runningCombo +
                    " IsPopupVisible()" + puzzlerEngine.comboPopupSystem.IsPopupVisible());
                yield return new WaitForEndOfFrame();


                puzzlerEngine.puzzleCanvas.ForceConfirmTileAllowed();
                puzzlerEngine.puzzleCanvas.ForceConfirmTileAllowed();
            }
            yield return new WaitForSeconds(1.0f);
        }
        // Adds two more seconds when the last break set off a combo.
        if (hadCombo)
        {
            yield return new WaitForSeconds(2.0f);
        }

        puzzlerEngine.puzzleCanvas.table.CloseTable();
        yield return new WaitForSeconds(1.0f);

        EndGame();
    }

    /// <summary>
    /// Switches scenes through SceneSwitchAnimation when an instance exists, otherwise loads the
    /// scene directly with Application.LoadLevel.
    /// </summary>
    public void EndGame()
    {
        puzzlerEngine.EndGame();
        if(SceneSwitchAnimation.Instance != null)
            SceneSwitchAnimation.Instance.ChangeScene("Lift Endscreen", 1);
        else
            Application.LoadLevel("Lift Endscreen");
    }

}
