/*
 * Sets the animator's "Select" integer to this button's value on Highlight and back to -1 on
 * Release.
 */
using UnityEngine;

public class SelectButtons : MonoBehaviour {

	public Animator animator;
	public int value = -1;

	public void Highlight()
	{
		animator.SetInteger("Select", value);
	}

	public void Release()
	{
		animator.SetInteger("Select", -1);
	}
}
