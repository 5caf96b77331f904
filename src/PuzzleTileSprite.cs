/*
 * Draws the board cell under a tile and turns it into an empty hole graphic once its value is a
 * hole or forceHole is set. TurnToHole checks the four neighbours and four diagonals with
 * IsXYHole, picks an edge sprite from the tile map for the solid sides and enables diagonal corner
 * sprites. The first call only marks the cell as a hole. Calls two to five redraw it, and from the
 * sixth call on a hole cell stops refreshing.
 */
using UnityEngine;

public class PuzzleTileSprite : MonoBehaviour {

    public SpriteRenderer spriteRenderer;

    public SpriteRenderer[] spriteDiagonal;

    public PuzzlerEngine engine;

    public PuzzleTile puzzleTile;

    public int spriteTileId;

    public bool forceHole;

    private bool isHole;
    private int updates;

    public bool IsHole() {
        if (forceHole)
            return true;

        return isHole;
    }

    public static bool IsXYHole(PuzzleTileSprite sprite, int offsetX, int offsetY) {
        // x is the column index and y is the row index (spriteTileId). Positions off the board
        // count as holes, while a null neighbour sprite counts as solid.
        int x = offsetX + sprite.puzzleTile.tileColumn.columnIdTile;
        int y = offsetY + sprite.spriteTileId;
        if ((x) < 0)
            return true;
        if (x >= sprite.engine.puzzleCanvas.puzzleColumnTile.Length)
            return true;

        if (y < 0)
            return true;
        if (y >= sprite.engine.puzzleCanvas.puzzleColumnTile[x].puzzleTileSprite.Length)
            return true;

        if (sprite.engine.puzzleCanvas.puzzleColumnTile[x].puzzleTileSprite[y] != null)
            if (sprite.engine.puzzleCanvas.puzzleColumnTile[x].puzzleTileSprite[y].IsHole())
                return true;
        return false;
    }

    public void TurnToHole() {
        updates++;

        if (updates == 1) {
            isHole = true;
            return;
        }

        if (updates > 5)
            if (IsHole())
                return;

        // Checks the cells one row either way in this column and one column either way in this
        // row. The results are inverted, so the tile map receives true for a solid side.
        bool left = IsXYHole(this, 0, 1);
        bool right = IsXYHole(this, 0, -1);
        bool top = IsXYHole(this, -1, 0);
        bool bottom = IsXYHole(this, 1, 0);

        spriteRenderer.sprite = engine.puzzleTableTileMap.GetTileEmpty(!right, !bottom, !left, !top);

        Vector3 preScale = transform.localScale;
        bool TopLeft = IsXYHole(this, +1, -1);
        bool TopRight = IsXYHole(this, +1, +1);
        bool BottomRight = IsXYHole(this, -1, +1);
        bool BottomLeft = IsXYHole(this, -1, -1);

        for (int i = 0; i < spriteDiagonal.Length; i++) {
            spriteDiagonal[i].gameObject.SetActive(false);
        }

        // A corner sprite shows when two adjacent sides are holes but the diagonal between them is
        // solid. For example, bottom and right holes with cell (+1,-1) solid enable index 0. At
        // least four diagonal sprites are needed.
        if (!TopLeft && bottom && right)
            spriteDiagonal[0].gameObject.SetActive(true);

        if (!TopRight && bottom && left)
            spriteDiagonal[1].gameObject.SetActive(true);

        if (!BottomRight && top && left)
            spriteDiagonal[2].gameObject.SetActive(true);

        if (!BottomLeft && top && right)
            spriteDiagonal[3].gameObject.SetActive(true);

        transform.localScale = preScale;
    }

    // Update is called once per frame
    public void Update() {
        // Called every frame while the condition holds; TurnToHole's counter limits the redraws.
        if ((puzzleTile.tileValue != null && puzzleTile.tileValue.isHole) || forceHole) {
            TurnToHole();
        }
    }
}
