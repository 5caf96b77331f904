using UnityEngine;

/// <summary>
/// This Script creates a ghosting system for the 3 sprites next to the backing. 
/// Since the normal and big size is bakend to a backing sprite, I made a copy of the backing sprite into a big and small size.
/// 
/// The visible object is a sprite and when we use animations for them
/// like this hover system, it can either be on the left or right so i made 4 animations for them. But sometimes the animation gets lost.
/// 
/// Please do not add a visibility on the animators, I tried it to change the alpha of the content. It does not work. it makes the animation 
/// go crazy
/// </summary>
public class PuzzleGhostSystem : MonoBehaviour {
    /// <summary>
    /// This is the basis of what we will start ghosting. Currently the normal back sprite. 
    /// </summary>
    public PuzzleCanvas canvas;

    /// <summary>
    /// This is the hover thing behind the pieces you need to match, So if you noticed 
    /// there is a smaller sprite behing the front sprite the pieces you will match. I called this 
    /// the ghosting object.
    /// 
    /// The smaller of the two
    /// </summary>
    public PuzzleGhosting ghostingObject;
    /// <summary>
    /// The larger behind of the two (two of the sprites)
    /// </summary>
    public PuzzleGhosting bigGhostObject;

    /// <summary>
    /// This is the little large (should be hidden under the back sprite) cursor for the upcomming bread
    /// </summary>
    public PuzzleBigGhosting upcomingGhostCursor;
}
