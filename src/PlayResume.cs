/*
 * Every frame, labels the text Play when the current mini-game has ended and Resume otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayResume : MonoBehaviour
{
    public Text text;
    void Update()
    {
        if (MiniGameEngine.current.gameEnded) text.text = "Play"; else text.text = "Resume";

    }
}
