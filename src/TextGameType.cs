/*
 * On awake, shows the engine's game type upper-cased and wrapped in parentheses with the word
 * MODE.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextGameType : MonoBehaviour {


    public Text text;
	void Awake () {
		text.text= "("+ PuzzlerEngine.GameType.ToString().ToUpper() + " MODE)";
	}
	

}
