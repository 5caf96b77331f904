/*
 * Hides the target until the panel's x is at or left of this object's rounded x, then shows it
 * once. For example, 49.6 rounds to 50, so a panel at 50 triggers it.
 */
using UnityEngine;

public class CheckIfVisibleInUIEnableObject : MonoBehaviour {
public RectTransform panel;
public GameObject setActiveObject;
	bool animate;
	// Use this for initialization


	void Awake()
	{
		setActiveObject.SetActive(false);
	}
	void Update () {
		if(animate)
		{
			return;
		}

		if(panel.position.x <= Mathf.Round(gameObject.GetComponent<RectTransform>().position.x))
		{
			animate = true;
			setActiveObject.SetActive(true);
		}
	}
}
