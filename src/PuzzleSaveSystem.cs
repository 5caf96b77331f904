/*
 * Saves and restores an EndlessLift board as a comma-separated string in PlayerPrefs.
 * GetCanvasStringData writes the stack tile ids, then each column's ids from the bottom up, then
 * the score. LoadPreset reads the same layout back, and ResumeSavedGame chooses which preset
 * string to load for the game type.
 */
using UnityEngine;

public class PuzzleSaveSystem : MonoBehaviour {

    public PuzzleCanvas canvas;
    public bool autoCheck = true;
    public bool useDebugPuzzlePiecesPreset;
    public string debugPuzzlePiecesPreset;
    public bool dontSave;

	/// <summary>
	/// SaveGame writes only after GameIsSaved(false) has marked the board changed, and then sets
	/// this back to true.
	/// </summary>
	bool gameSaved = true;
	public void GameIsSaved(bool val) {
		gameSaved = val;
	}

    /// <summary>
    /// With three columns, stack ids 0, 1, 2, columns holding 1,0 and 2, an empty third column and
    /// score 150 give "012,10,2,,150". A column stops at its first empty slot; a stack slot that
    /// throws a null reference is logged and left out.
    /// </summary>
    public string GetCanvasStringData()
    {
        string canvasData = string.Empty;

        for (int i = 0; i < canvas.puzzleStack.puzzleTile.Length; ++i)
        {
            try
            {
                canvasData += canvas.puzzleStack.puzzleTile[i].tileValue.tileId.ToString();
            }
            catch(System.NullReferenceException e)
            {
                Debug.Log(e);
            }
        }
        canvasData += ",";

        for (int column = 0; column < canvas.puzzleColumn.Length; ++column)
        {
            for (int i = 0; i < canvas.puzzleColumn[column].puzzleTile.Length; ++i)
            {
                if (canvas.puzzleColumn[column].puzzleTile[i].tileValue == null)
                {
                    break;
                }
                canvasData += canvas.puzzleColumn[column].puzzleTile[i].tileValue.tileId.ToString();
            }
            canvasData += ",";
        }

        canvasData += canvas.engine.score.currentScore;


        return canvasData;
    }

    /// <summary>
    /// Writes nothing when a debug preset is in use, saving is off, nothing changed since the last
    /// save, or the game is not EndlessLift.
    /// </summary>
    public void SaveGame()
    {
        if (useDebugPuzzlePiecesPreset || dontSave)
        {
            return;
        }
		if (gameSaved) {
			return;
		}
        if (PuzzlerEngine.GameType != PuzzleGameType.EndlessLift)
        {
            return;
        }

        PlayerPrefs.SetString("PausedPuzzleGameData", GetCanvasStringData());
        EndlessTimer.UpdateTime();
		gameSaved = true;
    }

    public void ClearSavedGame()
    {
        if (PuzzlerEngine.GameType != PuzzleGameType.EndlessLift)
        {
            return;
        }

        string key = "PausedPuzzleGameData";
        EndlessTimer.DeleteRecordTime();
        PlayerPrefs.SetString(key, string.Empty);
    }

    /// <summary>
    /// The tutorial always counts; otherwise a non-empty canvas preset counts only in EndlessLift.
    /// </summary>
    public bool HasPresetPieces()
    {
        if(canvas.engine.IsTutorial())
        {
            return true;
        }
        if(canvas.GetPresetPieces() == string.Empty)
        {
            return false;
        }
        if (PuzzlerEngine.GameType == PuzzleGameType.EndlessLift)
        {
            return true;
        }
        if (useDebugPuzzlePiecesPreset)
        {
            if (PuzzlerEngine.GameType == PuzzleGameType.EndlessLift)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Mission games never resume; a human VS player loads the list's VS preset if there is one and
    /// stops there.
    /// </summary>
    public void ResumeSavedGame()
    {
        if (canvas.engine.GetGameType() == PuzzleGameType.Mission)
        {
            return;
        }

        if (canvas.engine.GetGameType() == PuzzleGameType.VS && !canvas.engine.isComputer)
        {
            if (canvas.engine.puzzlerEngineList.GetVSPresetCanvas() != string.Empty)
            {
                LoadPreset(canvas.engine.puzzlerEngineList.GetVSPresetCanvas());
            }
            return;
        }


        if (!HasPresetPieces())
        {
            return;
        }

        LoadPreset(canvas.GetPresetPieces());
    }

    /// <summary>
    /// Index starts at -1, so the stack part before the first comma is skipped; columns 0 to 2 get
    /// one tile per digit, and after the fourth comma the rest of the string is parsed as the
    /// score, matching GetCanvasStringData on a three-column canvas. "01,12,0,,250" gives column 0
    /// tiles 1 and 2, column 1 tile 0, an empty column 2 and score 250.
    /// </summary>
    public void LoadPreset(string preset)
    {
        int index = -1;
        bool scoreSet = false;
        int tileYValue = 0;

        Debug.LogError("loadPreset" + preset);

        canvas.DestroyAllPiecesForce();

        canvas.CleanUp();
        for (int i = 0; i < preset.Length; ++i)
        {
            if (preset[i] == '!')
            {
                canvas.puzzleTileSpecialSystem.SetSpecialTile(index, tileYValue - 1);
            }
            else if (preset[i] == ',')
            {
                ++index;
                tileYValue = 0;
            }
            else
            {
                if (index >= 0 && index <= 2)
                {
                    try
                    {
                        canvas.SetTileForce(index, tileYValue, canvas.puzzleTileValue[preset[i] - '0'], false);
                    }
                    catch (System.IndexOutOfRangeException)
                    { }
                    ++tileYValue;
                    continue;

                }
                if (index == 3)
                {
                    if (scoreSet)
                    { continue; }
                    scoreSet = true;
                    Debug.Log("preset.Substring(i)" + preset.Substring(i));
                    canvas.engine.SetScoreNoAnimation(int.Parse(preset.Substring(i)));
                }
            }
        }
    }
}
