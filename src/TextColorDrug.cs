/*
 * Cycles the text's hue through the full colour wheel once per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorDrug : MonoBehaviour {

    public Text text;
	
	public void Update () {
		text.color=Color.HSVToRGB(Mathf.Repeat(Time.time * 1f, 1f),1,1);
		
	}
}
