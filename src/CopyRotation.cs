/*
 * After every Update, copies the source's world rotation as this object's local rotation, with y
 * fixed at 180 and z negated on a flipped screen (30 becomes -30).
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyRotation : MonoBehaviour
{
    public PuzzlerEngine engine;
	public RectTransform copyRotation;

	void LateUpdate() 
	{
        Vector3 rot = copyRotation.transform.eulerAngles;
        rot.y = 180;

        if (engine.IsScreenFlip())
        {
            rot.z = -rot.z;
        }

        gameObject.transform.localRotation = Quaternion.Euler(rot);
}
}
