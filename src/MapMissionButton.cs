using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pooled look of a map button: its label and state image.
/// </summary>
public class MapMissionButton : MonoBehaviour
{
	public Text text;

	public Image image;

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
