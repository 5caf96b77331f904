/*
 * Clicking this object's collider makes focusCamera focus on this transform.
 */
using UnityEngine;

public class CameraRTSFocus : MonoBehaviour
{
    public CameraRTSTemplate focusCamera;
    void OnMouseDown()
    {
        focusCamera.FocusTo(transform);
    }
}
