/*
 * Fills comicHolder once with ten chapter copies, cycling through the prefabs; with three prefabs
 * the order is 0, 1, 2, 0, 1, 2, 0, 1, 2, 0.
 */
using UnityEngine;

public class ComicListLoader : MonoBehaviour {
	public RectTransform comicHolder;
	public GameObject[] comic;


	public bool initialized;

	void OnEnable () {
		Debug.Log("Init");
		if(!initialized)
		{
			GameObject chapter;

			int idx = 0;

		for(int i = 0; i < 10; i++)
			{
				chapter = Instantiate(comic[idx]) ;
				// Scale, rotation and position are reset after parenting so each copy sits at the
				// holder's origin.
				chapter.transform.SetParent(comicHolder.transform);
			  chapter.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			 chapter.gameObject.GetComponent<RectTransform>().rotation = Quaternion.identity;
			  chapter.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
			  	idx++;
						if(idx >= comic.Length)
							{
								idx = 0;
							}
			}
			initialized = true;
		}
	}
}
