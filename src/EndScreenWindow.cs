/*
 * Lets a screen ask its manager to advance through either of two identical calls, and records a
 * flag once its transition ends.
 */
using UnityEngine;

public class EndScreenWindow : MonoBehaviour 
{
	public EndScreenManager manager;
	public Animator animator;
	bool transitionEnded;

	public void TransitionNextScreen()
	{
		manager.Skip ();
	}

	public void NextScreen()
	{
		manager.Skip ();
	}

	public bool HasTransitionEnded()
	{
		return transitionEnded;
	}

	public void TransitionEnd()
	{
		transitionEnded = true;
	}
}
