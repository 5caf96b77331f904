/*
 * Plays the win animation once, when this object's x comes within 10 units of the panel's x. With
 * the panel at 100, that is anywhere from 90 to 110.
 */
using UnityEngine;

public class CheckIfVisibleInUI : MonoBehaviour {
public RectTransform panel;
	bool animate;
	void Update () {

		if(animate)
		{
			return;
		}

		if(panel.position.x-10 <= gameObject.GetComponent<RectTransform>().position.x)
		{
			if(panel.position.x+10 >= gameObject.GetComponent<RectTransform>().position.x)
			{
			gameObject.GetComponent<Animator>().Play("EndscreenCharacterWinAnim");
			animate = true;
			}
		}
	}
	public void SetSpeed () {
		gameObject.GetComponent<Animator>().StopPlayback();
	
	}
	
}
