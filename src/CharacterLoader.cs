/*
 * When enabled, sets the portrait to the idle frame of the solo character (index 0) or of one of
 * the two versus characters.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharacterLoader : MonoBehaviour {
	
	[Range(0,2)]
	public int index;
	public Image character;
	void OnEnable()
	{
		switch(index)
		{
			case 0:
				// Only the solo case reloads the avatar before reading it, so the sprite follows
				// the current selection.
				AssetList.Instance.LoadAvatar();
				Debug.LogError(AssetList.Instance.SoloUserCharacter.itemname);
				character.sprite = AssetList.Instance.SoloUserCharacter.frameIdle;
				break;
			case 1:
			character.sprite = AssetList.Instance.VersusUserCharacter_1.frameIdle;
				break;
			case 2:
			character.sprite = AssetList.Instance.VersusUserCharacter_2.frameIdle;
				break;
		}

	}

}
