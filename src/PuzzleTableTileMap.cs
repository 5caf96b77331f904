/*
 * Maps a tile's four neighbour flags to an edge sprite. Separate helpers tell the caller whether
 * to mirror the sprite on X or Y.
 */
using UnityEngine;

public class PuzzleTableTileMap : MonoBehaviour {
    public Sprite tileDefault;
    public Sprite tileUpDown;
    public Sprite tileLeftRight;
    public Sprite tileDown;
    public Sprite tileDownRight;
    public Sprite tileUpRight;
    public Sprite tileRight;
    public Sprite tileUp;
    public Sprite tileUpLeft;
    public Sprite tileLeft;
    public Sprite tileDownLeft;

    public Sprite GetTileFull()
    {
        return tileDefault;
    }

    // Flipy means flipping it over before assigning the Sprite thing...
    public bool GetTileEmptyFlipY(bool down, bool right, bool up, bool left)
    {
        if (up)
            return true;
        return false;
    }
    public bool GetTileEmptyFlipX(bool down, bool right, bool up, bool left)
    {
        if (left)
            return true;
        return false;
    }

    /// <summary>
    /// The checks run in priority order. Left and right together give tileLeftRight unless up and
    /// down are both set. Then any up case, then down, then single sides. With no flag set the
    /// result is null. For example, all four true skips the first test and returns tileUpLeft.
    /// tileUpDown is reached only when up and down are set and neither left nor right is.
    /// </summary>
    public Sprite GetTileEmpty(bool down, bool right, bool up, bool left)
    {
        if (left && right)
            if (!up || !down)
                return tileLeftRight;

        if (up)
        {
            if (left)
                return tileUpLeft;
            if (right)
                return tileUpRight;

            if (up && down)
                return tileUpDown;

            return tileUp;
        }

        if (down)
        {
            if (left)
                return tileDownLeft;
            if (right)
                return tileDownRight;

            return tileDown;
        }

        if (left)
            return tileLeft;

        if (right)
            return tileRight;

        return null;
    }

}
