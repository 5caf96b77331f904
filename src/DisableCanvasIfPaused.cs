/*
 * Each frame, hides the canvas and listed objects while the mini game is paused and shows them
 * otherwise.
 */
using UnityEngine;

public class DisableCanvasIfPaused : MonoBehaviour {
    public Canvas canvas;
    public GameObject[] obj;
    void Update ()
    {
        canvas.enabled = !MiniGameEngine.isPaused;

        foreach (var item in obj)
        {
            item.SetActive(!MiniGameEngine.isPaused);
        }
	}
}
