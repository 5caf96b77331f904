/*
 * Draws a clock dial that fills as a pushed tile waits near its gap. The dial faces the camera,
 * and its angle comes from the mover's gap value on a 15-unit scale. The clock is hidden for tiles
 * that cannot be destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlePushCounter : MonoBehaviour
{
    //Descrption
    /*This scripts controls the 15 Sec Counter when a Tile Descriptor is left out for 15 secs
     * 
     * NOTES
     * --Not a Number Handler
     */

    //Movement
    public PuzzlePushMover pushMover;
    public PuzzleTileValue puzzleTileValue;

    //Reference
    public TextMesh textMesh;
    public Transform clock;

    public void Update()
    {
        //Return With No Timer If Its not A Destructable Tile
        if (puzzleTileValue!=null && !puzzleTileValue.IsDestructable())
        {
            clock.gameObject.SetActive(false);
            return;
        }

        //Stabilise
        transform.rotation = Camera.main.transform.rotation;

        //Get Code
        float tilt = pushMover.GetMoveToGapValue();

        // Values above 15 mean there is nothing to show.
        if (tilt>15)
        {
            clock.gameObject.SetActive(false);
            return;
        }

        //Get Value
        float clockRot = ((15 - tilt) / 15) * 360;

        //Set ON & OFF
        if (clockRot>2)
        {
            clock.gameObject.SetActive(true);
        }
        else
        {
            clock.gameObject.SetActive(false);
        }

        clock.localRotation = Quaternion.Euler(0,0,clockRot);
    }
}
