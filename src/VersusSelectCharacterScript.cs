/*
 * Each frame, clears the Center flag on every avatar Animator in the snapping scroll list, then
 * sets it on the avatar currently at the center, so only that avatar plays its centered state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusSelectCharacterScript : MonoBehaviour
{
	public ScrollRect scrollRect;
	public ScrollRectSnapAvatar scrollRectSnap;

	void Update()
	{
		foreach(RectTransform avatarChild in scrollRectSnap.contents)
		{
			if(avatarChild.GetComponent<Animator>())
			{
				avatarChild.GetComponent<Animator>().SetBool("Center", false);		
			}
		}
		if(scrollRectSnap.GetCenterObject() && scrollRectSnap.GetCenterObject().GetComponent<Animator>())
		{
			scrollRectSnap.GetCenterObject().GetComponent<Animator>().SetBool("Center", true);	
		}
	}
}
