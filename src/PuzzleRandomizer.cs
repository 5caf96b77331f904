/*
 * Fills the canvas at the start of a game and picks tile ids. GetStartMap builds a three-column
 * layout string of tile digits, GenerateMap clears the canvas and reads such a string column by
 * column, and GetRandomPuzzleNoSimilarAround picks ids that avoid matches nearby. The other
 * methods put tile value 5 into mirrored side columns or swap a queued tile into a column.
 */
using UnityEngine;

public class PuzzleRandomizer : MonoBehaviour {

    public PuzzleCanvas canvas;
    /// <summary>
    /// -1 means nothing is queued; GenerateQueue sets it back to -1 after use.
    /// </summary>
    int queueTileColumn = -1;
    int queueTileId = -1;

    /// <summary>
    /// Marks each id that HasMatchFrom reports in the 3×3 block around (column, row), skipping
    /// column offsets off the board, then picks at random among ids below AllowedTiles() that were
    /// not marked; if all are marked it falls back to any allowed id. With AllowedTiles() of 3 and
    /// id 1 marked, the result is 0 or 2.
    /// </summary>
    public int GetRandomPuzzleNoSimilarAround(int column, int row)
    {
        bool[] noSimilar = new bool[canvas.puzzleTileValue.Length];

        if(row >= canvas.puzzleColumn.Length)
        {
            row = canvas.puzzleColumn.Length - 1;
        }

        for(int i = -1; i <= 1; ++i)
        {
            int colCheck = column + i;
            if(colCheck < 0)
            {
                continue;
            }
            if(colCheck >= canvas.puzzleColumn.Length)
            {
                continue;
            }

            for (int j = -1; j <= 1; ++j)
            {
                int id = canvas.HasMatchFrom(column, row, i, j);
                if (id >= 0 && id <= canvas.AllowedTiles())
                {
                    noSimilar[id] = true;
                }
            }
        }

        int[] allowedIds = new int[canvas.AllowedTiles()];

        int allowedCount = 0;

        for (int i = 0; i < canvas.AllowedTiles(); ++i)
        {
            if (noSimilar[i] == true)
            {
                continue;
            }

            allowedIds[allowedCount] = i;
            allowedCount++;
        }

        if(allowedCount == 0)
        {
            allowedIds[allowedCount] = Random.Range(0, canvas.AllowedTiles());
            allowedCount++;
        }

        return allowedIds[Random.Range(0, allowedCount)];
    }

    /// <summary>
    /// Replaces a, b and c in the template with the ids 0 to 2, each used once: the first is random
    /// unless the mission system reports a colour id of 0 or more, the second is bumped by one when
    /// it repeats the first, and the third takes what is left. With a=2, b=0, c=1 the map is
    /// "1211,2022,1101".
    /// </summary>
    public string GetStartMap()
    {
        string startMap = "cacc,abaa,ccbc";

        bool[] used = new bool[3];
        int[] avaibaleLollis = new int[3];
        int result = Random.Range(0, 3);
        if (canvas.missionSystem != null)
        {
            int onlyBreadMissionColorId = canvas.missionSystem.GetOnlyBreadNotFinished();
            bool addAvailable = true;

            if(addAvailable && onlyBreadMissionColorId >= 0)
            {
                result = onlyBreadMissionColorId;
            }

        }

        used[result] = true;
        avaibaleLollis[0] = result;

        result = Random.Range(0, 3);
        if (used[result])
        {
            result++;
        }
        result = result % 3;
        used[result] = true;
        avaibaleLollis[1] = result;

        result = 0;
        for (; result < 3; ++result)
        {
            if (used[result]) { continue; }
            used[result] = true;
            avaibaleLollis[2] = result;
            break;
        }

        startMap = startMap.Replace("a", avaibaleLollis[0].ToString());
        startMap = startMap.Replace("b", avaibaleLollis[1].ToString());
        startMap = startMap.Replace("c", avaibaleLollis[2].ToString());

        return startMap;
    }

    public void PopulateEmptyTable()
    {
        // Range(0, 10) >= 5 holds for 5 of the 10 values, so the map is mirrored half the time.
        GenerateMap(GetStartMap(), Random.Range(0, 10) >= 5);
    }

    /// <summary>
    /// Each comma moves to the next column (leftward from the last column when flip is set) and
    /// restarts at row 0; '!' marks the tile just placed as special. Any other character advances
    /// the row: digits 0 to 2 place that tile value, 'x' the last value, 'c' and 'z' a random
    /// no-match value with 'c' also made special, and unknown characters leave an empty slot. Index
    /// errors from off-board positions are swallowed, and the row still advances.
    /// </summary>
    public void GenerateMap(string mapString, bool flip)
    {
        int xValue = 0;
        bool isSpecial = false;
        int yValue = 0;

        canvas.DestroyAllPiecesForce();
        canvas.CleanUp();

        if(flip)
            xValue = canvas.puzzleColumn.Length - 1;

        for (int i = 0; i < mapString.Length; ++i)
        {
            if (mapString[i] == '!')
            {
                canvas.puzzleTileSpecialSystem.SetSpecialTile(xValue, yValue - 1);
            }
            else if (mapString[i] == ',')
            {
                if(flip)
                    xValue--;
                else
                    xValue++;
                yValue = 0;
            }
            else
            {
                try
                {
                    if(mapString[i] == 'c')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[GetRandomPuzzleNoSimilarAround(xValue, yValue)], false, false);
                        canvas.puzzleTileSpecialSystem.SetSpecialTile(xValue, yValue);
                    }
                    if (mapString[i] == 'x')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[canvas.puzzleTileValue.Length - 1], false, false);
                    }
                    if (mapString[i] == '0')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[0], false, true);
                    }
                    if (mapString[i] == '1')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[1], false, false);
                    }
                    if (mapString[i] == '2')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[2], false, false);
                    }
                    if (mapString[i] == 'z')
                    {
                        canvas.SetTileForceFirstPopulate(xValue, yValue, canvas.puzzleTileValue[GetRandomPuzzleNoSimilarAround(xValue, yValue)], false, false);
                    }
                }
                catch (System.IndexOutOfRangeException)
                {
                }
                ++yValue;
            }
        }
    }

    /// <summary>
    /// Fills rows 0 to 4 of the first and last columns with tile value 5.
    /// </summary>
    public void GenerateRandomMapRemoveSides()
    {
        int middle = 5;
        for (int i = 0; i < middle; ++i)
        {
            canvas.SetTileForce(0, i, canvas.puzzleTileValue[5], false);
            canvas.SetTileForce(canvas.puzzleColumn.Length - 1 - 0, i, canvas.puzzleTileValue[5], false);
        }
    }

    /// <summary>
    /// For column 0, then column 1, each mirrored on the far side, and finally column 2 without a
    /// mirror, picks a height of 0 to 4 rows and fills each of those rows only on a coin flip, so
    /// stacks can have gaps.
    /// </summary>
    public void GenerateRandomMap()
    {
        int amount = 0;
        int column = 0;
        column = 0;
        int middle = 5;
        amount = Random.Range(0, middle);
        for (int i = 0; i < amount; ++i)
        {
            if (Random.Range(0, 2) == 0)
                continue;
            canvas.SetTileForce(column, i, canvas.puzzleTileValue[5], false);
            canvas.SetTileForce(canvas.puzzleColumn.Length - 1 - column, i, canvas.puzzleTileValue[5], false);
        }

        column = 1;
        amount = Random.Range(0, middle);
        for (int i = 0; i < amount; ++i)
        {
            if (Random.Range(0, 2) == 0)
                continue;
            canvas.SetTileForce(column, i, canvas.puzzleTileValue[5], false);
            canvas.SetTileForce(canvas.puzzleColumn.Length - 1 - column, i, canvas.puzzleTileValue[5], false);
        }

        column = 2;
        amount = Random.Range(0, middle);
        for (int i = 0; i < amount; ++i)
        {
            if (Random.Range(0, 2) == 0)
                continue;
            canvas.SetTileForce(column, i, canvas.puzzleTileValue[5], false);
        }
    }

    /// <summary>
    /// Same mirrored pattern, but only on row 5, with each of the three placements on its own coin
    /// flip.
    /// </summary>
    public void GenerateRandomMapInverted()
    {
        int amount = 0;
        int column = 0;
        column = 0;
        int middle = 2;
        amount = Random.Range(0, middle);
        int row = 5;
        if (Random.Range(0, 2) == 0)
        {
            canvas.SetTileForce(column, row, canvas.puzzleTileValue[5], false);
            canvas.SetTileForce(canvas.puzzleColumn.Length - 1 - column, row, canvas.puzzleTileValue[5], false);
        }

        column = 1;
        amount = Random.Range(0, middle);
        if (Random.Range(0, 2) == 0)
        {
            canvas.SetTileForce(column, row, canvas.puzzleTileValue[5], false);
            canvas.SetTileForce(canvas.puzzleColumn.Length - 1 - column, row, canvas.puzzleTileValue[5], false);
        }

        column = 2;
        amount = Random.Range(0, middle);
            if (Random.Range(0, 2) == 0)
        {
            canvas.SetTileForce(column, row, canvas.puzzleTileValue[5], false);
        }

    }

    /// <summary>
    /// Replaces the top tile of the queued column with the queued id, then clears the queue.
    /// </summary>
    public void GenerateQueue()
    {
        if(queueTileColumn < 0)
        {
            return;
        }
        canvas.puzzleColumn[queueTileColumn].RemoveHighestTile();
        canvas.AddTileForce(queueTileColumn, canvas.puzzleTileValue[queueTileId], false);
        queueTileColumn = -1;
    }

    /// <summary>
    /// Computer players are capped at id 3.
    /// </summary>
    public void RandomizeQueuedId()
    {
        queueTileId = canvas.GetRandomPuzzle().tileId;
        if (canvas.engine.IsComputer() && queueTileId > 3)
            queueTileId = 3;
    }
}
