/*
 * Shows medium objects at visuals level 1 and up and high objects at level 2 and up, applying only
 * when the level changes.
 */
using UnityEngine;

public class DisableOnGraphicSettings : MonoBehaviour
{
	public GameObject[] mediumSettings;
	public GameObject[] highSettings;

	/// <summary>
	/// Starting at -1 makes the first frame apply the current level.
	/// </summary>
	int lastVisuals = -1;

	// Update is called once per frame
	void Update()
	{

		if (lastVisuals != GameSettings.GetVisuals())
		{
			lastVisuals = GameSettings.GetVisuals();

			SetObjects(mediumSettings, false);
			SetObjects (highSettings, false);

			if (lastVisuals >= 1) 
			{
				SetObjects (mediumSettings, true);
			}

			if (lastVisuals >= 2) 
			{
				SetObjects (highSettings, true);
			}
		}
	}

	void SetObjects(GameObject[] objs, bool val)
	{
		foreach (var item in objs) {
			item.SetActive(val);
		}
	}
}
