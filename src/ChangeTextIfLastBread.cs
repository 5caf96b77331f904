/*
 * When enabled, labels the current bread "FINAL BREAD!" if at most one tile lies beyond the
 * allowed count, and otherwise leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeTextIfLastBread : MonoBehaviour {

    public PuzzlerEngine engine;
    public Text text;
    public void OnEnable()
    {
        int allowedTile = engine.puzzleCanvas.AllowedTiles();
         
        // For example, with 5 tile values and 4 allowed tiles, 5 <= 5 holds and the label changes;
        // with 3 allowed, 5 <= 4 fails.
        if (engine.puzzleCanvas.puzzleTileValue.Length <= allowedTile + 1)
        {
            allowedTile = engine.puzzleCanvas.puzzleTileValue.Length - 1 ;
            text.text = "FINAL BREAD!";
        }
    }


}
