/*
 * Sets the scale on every frame from a pop curve, using frame time rather than elapsed time.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour {


    public AnimationCurve PopEase;
    public Vector3 oldScale, newScale;
    // Use this for initialization
    void Start () {
    }
	void OnClick()
	{
	}
	// Update is called once per frame
	void Update () {
        // PopEase is sampled at deltaTime / 5, about 0.003 at 60 fps, so the scale stays near the
        // curve's start value.
        transform.localScale = Vector3.Lerp(newScale, oldScale, PopEase.Evaluate(Time.deltaTime / 5f));
	}

}
