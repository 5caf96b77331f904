/*
 * Snaps a horizontally scrolled panel to the content item nearest a center marker and shows only
 * that item's paired object. Each frame it derives the item spacing from the first two contents
 * and finds the item whose world x is closest to center. While not dragging, it eases the panel
 * toward minus that index times the spacing. After enabling, the first frame jumps straight to the
 * last chosen index instead of easing. EndDrag refreshes the shown object.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndscreenScrollRect : MonoBehaviour {

	public RectTransform	panel;
	public Transform		contentHolder;
	public RectTransform[]	contents;
	public GameObject[] 	transformContents;
	public RectTransform 	center;
	public CanvasGroup[]	canvasGroup;
										  
	private float[] distance;
	int contentDistance;
	bool dragging;
	int minContentNumber;
	float firstContentDistance;
	float lastContentDistance;
	bool contentDistanceCheck;

	bool forceLerp = true;

	void Awake()
	{
		// Sized once from contents, so the contents array must keep its length after Awake.
		distance = new float[contents.Length];
	}

	void OnEnable()
	{
		forceLerp = true;
	}
	
	void Update () 
	{
		if (contents.Length > 1) {
			// Spacing is the difference of the absolute anchored x values, each truncated to an
			// int; for example, items at 0 and 400 give 400, so index 2 targets -800.
			contentDistance = (int)Mathf.Abs(contents [1].anchoredPosition.x) - (int)Mathf.Abs (contents [0].anchoredPosition.x);

			if (forceLerp) {
				Debug.Log ("force lerping");
				Vector2 vector = new Vector2 (minContentNumber * -contentDistance, panel.anchoredPosition.y);
				panel.anchoredPosition = vector;
				OnView (minContentNumber);
				forceLerp = false;
			} else {
				for (int i = 0; i < contents.Length; i++) {
					distance [i] = Mathf.Abs (center.transform.position.x - contents [i].transform.position.x);
				}

				float minDistance = Mathf.Min (distance);
				
				// With equal distances, the last matching index wins, because the loop keeps
				// overwriting.
				for (int i = 0; i < contents.Length; i++) {
					if (minDistance == distance [i]) {
						minContentNumber = i;		
					}
				}
				if (!dragging) {
					LerpToContent (minContentNumber * -contentDistance);
				}
			}
			
		}
	}

	void LerpAlpha()
	{//Lerp tile from behind to front
		for(int i = 0; i < canvasGroup.Length; i++)
		{
			if (i == minContentNumber)
			{
				canvasGroup[i].alpha = Mathf.Round(Mathf.Lerp(1, 0, Time.deltaTime * 5f));
			}
			else
			{
				canvasGroup[i].alpha = Mathf.Round(Mathf.Lerp(0, 1, Time.deltaTime * 5f));
			}
		}
	}
	
	void LerpToContent(int position)
	{
		// Each frame closes a deltaTime*10 fraction of the remaining gap, so the motion slows near
		// the target and varies with frame rate.
		float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 10f);
		Vector2 vector = new Vector2 (newX, panel.anchoredPosition.y);
		panel.anchoredPosition = vector; 
	}

	public void StartDrag()
	{
		Debug.Log ("sdsada");
		dragging = true;
	}

	public void EndDrag()
	{
		dragging = false; 
		OnView (minContentNumber);
	}

	public void OnView(int indexEnabled)
	{
		for (int i = 0; i < transformContents.Length; i++) 
		{
			// Null entries are skipped, and an index with no entry leaves every object hidden.
			if(transformContents[i] == null)
				continue;
			if(indexEnabled == i)
			{
				transformContents[i].SetActive(true);
			}
			else
			{
				transformContents[i].SetActive(false);
			}
		}
	}
}
