/*
 * On enable, writes a random banter line from the chosen player's versus character; each character
 * needs at least one line, since the index runs from zero below the array length.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayBanter : MonoBehaviour
{
	[Range(1, 2)]
	public int player;
	
	void OnEnable()
	{
		if(player == 1)
		{
			int banter = Random.Range(0, AssetList.Instance.VersusUserCharacter_1.banter.Length);
			GetComponent<Text>().text = AssetList.Instance.VersusUserCharacter_1.banter[banter];
		}
		else if(player == 2)
		{
			int banter = Random.Range(0, AssetList.Instance.VersusUserCharacter_2.banter.Length);
			GetComponent<Text>().text = AssetList.Instance.VersusUserCharacter_2.banter[banter];
		}
	}
}
