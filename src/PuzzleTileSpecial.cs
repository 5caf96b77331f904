/*
 * Holds the slots for special tile values and the last removed one, and bobs an optional balloon
 * around its starting local position.
 */
using UnityEngine;

public class PuzzleTileSpecial : MonoBehaviour {

    public PuzzleTileValue[] currentTileValue = new PuzzleTileValue[1];

    public PuzzleTileValue lastTileValue;

    public TextMesh textMesh;

    public Transform baloon;

    private float width = 0.1f;
    private float height = 0.05f;
    private float speed = 5.0f;
    private float time;
    private Vector3 originalPos;

    private void Awake() {
        if (baloon == null)
            return;
        originalPos = baloon.localPosition;
    }

    // Update is called once per frame
    void Update () {
        if (baloon == null)
            return;
        // The x sway uses time*0.15, so it cycles about every 8.4 seconds with amplitude 0.1. The
        // y bob cycles about every 1.26 seconds with amplitude 0.05.
        time += Time.deltaTime * speed;
        Vector3 v = originalPos;
        v.x += Mathf.Sin(time * 0.15f) * width;
        v.y += Mathf.Cos(time) * height;
        baloon.localPosition = v;
    }

}
