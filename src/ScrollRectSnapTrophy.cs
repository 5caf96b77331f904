/*
 * Keeps a horizontal strip of trophy entries snapped so that the entry nearest the center marker
 * settles under it. Start collects every child of contentHolder. Update first measures the spacing
 * between entries from the first two children. Each frame after that, it finds the entry closest
 * to center and, unless a drag is in progress, eases panel toward that entry's offset. OnEnable
 * arms a one-time jump back to entry 0, and EndDrag records the trophy under the center.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnapTrophy : MonoBehaviour {

	public RectTransform panel;
	public Transform contentHolder;
	public RectTransform[] contents;
	public RectTransform center;

	private float[] distance;
	private bool dragging = false;

	/// <summary>
	/// Spacing between neighbouring entries, in whole units. While it is 0, every entry's snap
	/// target is x 0.
	/// </summary>
	private int contentDistance;
	private int minContentNumber = 0;
	public TrophyInfoPanel trophyInfoPanel;

	private Trophy middle;

	private bool contentDistanceCheck = false;
	private bool forceLerp = true;

	public int GetMiddleContentIndex(){
		return minContentNumber;
	}

	// Use this for initialization
	void Start () {
		//init the contents array size
		contents = new RectTransform[contentHolder.childCount];
		Debug.Log(contentHolder.childCount);

		//get all the children in the grid
		for(int i = 0; i < contentHolder.childCount;i++){
			contents[i] = contentHolder.GetChild (i).GetComponent<RectTransform> ();
		}


		distance = new float[contents.Length];


	}



	private void OnEnable(){
		forceLerp = true;
	}

	// Update is called once per frame
	void Update () {
		if (!contentDistanceCheck) {
			if (contentDistance == 0) {
				// Requires at least two children. Example: entries at x 100 and 350 give 350 - 100
				// = 250, so entry 3 snaps at panel x -750. Each position is truncated to an int
				// before the subtraction.
				contentDistance = (int)Mathf.Abs (contents [1].anchoredPosition.x) - (int)Mathf.Abs (contents [0].anchoredPosition.x);
			} else {
				// The latch is set only on a later frame that finds a nonzero spacing already
				// stored, so the value is recomputed until it is nonzero.
				contentDistanceCheck = true;
			}
		}

		if (forceLerp) {
			Debug.Log("force lerping");
			// Places the panel at entry 0 immediately rather than easing there.
			minContentNumber = 0;
			panel.anchoredPosition = new Vector2(minContentNumber * -contentDistance, panel.anchoredPosition.y);
			UpdateCharacterInfo();
			forceLerp = false;
		} else {

			//loop through all the contents
			for (int i = 0; i < contents.Length; i++) {
				//calculate distance between content[i] and center
				distance [i] = Mathf.Abs (center.transform.position.x - contents [i].transform.position.x);
			}
			//set the min distance 
			float minDistance = Mathf.Min (distance);

			for (int i = 0; i < contents.Length; i++) {
				// On an exact tie, the last matching index wins because the loop keeps
				// overwriting.
				if (minDistance == distance [i]) {
					//record which is closest to center
					minContentNumber = i;
				}
			}

			if (!dragging) {

				// The target x is the negated offset of the chosen entry, which moves the strip
				// left to bring later entries under center.
				LerpToContent (minContentNumber * -contentDistance);
			}
		}

	}

	void LerpToContent(int position){
		// Moves a fraction deltaTime*10 of the remaining gap each frame, about 10% at 100 fps.
		// Mathf.Lerp clamps t to 1, so frames longer than 0.1 s land exactly on the target.
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 10);
		panel.anchoredPosition = new Vector2 (newX, panel.anchoredPosition.y);
	}

	public void StartDrag(){
		dragging = true;
	}

	public void EndDrag(){
		dragging = false;

		UpdateCharacterInfo();
	}

	private void UpdateCharacterInfo(){
		// The entry at minContentNumber must carry a TrophyUI component.
		middle = contents [minContentNumber].GetComponent<TrophyUI> ().data;
	}



}
