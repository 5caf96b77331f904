/*
 * Shifts the tiles at canvas.gravityVertical one column toward column 0, destroying column 0's
 * tile and dropping a random tile into column 5, when the space key is pressed or the mouse is
 * dragged upward. Update also runs one RandomFall(1, 3) on its first frame.
 */
using UnityEngine;
using System.Collections;

public class PuzzlePusherReel : MonoBehaviour {

    public PuzzleCanvas canvas;
    bool started = false;
    bool firstReel = true;
    public Animator anim;

   /// <summary>
   /// Does nothing when columns 1 to 5 are all full; column 0 is left out of that check because its
   /// tile is destroyed first. The moves run from column 1 to 5, so each tile lands in the slot
   /// just vacated.
   /// </summary>
   public void Reel()
    {
        if (canvas.puzzleColumn[1].IsFull() &&
            canvas.puzzleColumn[2].IsFull() &&
            canvas.puzzleColumn[3].IsFull() &&
            canvas.puzzleColumn[4].IsFull() &&
            canvas.puzzleColumn[5].IsFull())
        {
            return;
        }
        anim.SetTrigger("Flick");
        bool firstPiece = false;
        if(canvas.puzzleColumn[0].HasTile(canvas.gravityVertical))
        {

        }

        canvas.CheckPuzzle(); // so it won't poof on air

        canvas.puzzleColumn[0].ForceDestroyTile(canvas.gravityVertical);

        canvas.MoveTileTo(1, canvas.gravityVertical, 0, canvas.gravityVertical);
        canvas.MoveTileTo(2, canvas.gravityVertical, 1, canvas.gravityVertical);

        canvas.MoveTileTo(3, canvas.gravityVertical, 2, canvas.gravityVertical);

        canvas.MoveTileTo(4, canvas.gravityVertical, 3, canvas.gravityVertical);

        canvas.MoveTileTo(5, canvas.gravityVertical, 4, canvas.gravityVertical);

        int amount = Random.Range(1, 4);
        amount = 1;
        for (int i = 0; i < amount; ++i)
        {
            canvas.RandomFallOnColumn(5);
        }
        canvas.RandomFall();

        canvas.CheckStacksFall();

        // When columns 1 to 4 are full and column 5 is one short of its max, one more tile drops
        // into column 5.
        if (canvas.puzzleColumn[1].IsFull() &&
            canvas.puzzleColumn[2].IsFull() &&
            canvas.puzzleColumn[3].IsFull() &&
            canvas.puzzleColumn[4].IsFull() &&
            canvas.puzzleColumn[5].GetAmount() >= canvas.puzzleColumn[5].GetMax() - 1)
        {
            canvas.RandomFallOnColumn(5);

        }
        
    }

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
	
        if(Input.GetMouseButtonDown(0))
        {
            StartCoroutine(StartSwipe());
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            Reel();
        }

        if (started)
        {
            return;
        }
        started = true;
        canvas.RandomFall(1, 3);
	}

    /// <summary>
    /// Each press starts a new watcher; an upward drag of more than 80 pixels while the button is
    /// held reels once and stops every coroutine on this component, other watchers included;
    /// releasing first ends it with no reel.
    /// </summary>
    IEnumerator StartSwipe()
    {
        Vector3 originalMouse = Input.mousePosition;

        

        while(Input.GetMouseButton(0))
        {
            Vector3 result = Input.mousePosition - originalMouse;
            if(result.y > 80)
            {
                Reel();
                originalMouse = Input.mousePosition;
                StopAllCoroutines();
                yield break;
            }

            yield return null;
        }

    }
}
