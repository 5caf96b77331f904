/*
 * Links the transition Animator to SceneSwitchAnimation. It keeps an isFinished flag that Finish
 * sets and FinishReset clears. It passes both animation-finished notifications on to
 * sceneSwitchAnimation and clears the AutoType only when one is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class SceneSwitchAnimationAnimator : MonoBehaviour
{
	bool isFinished;

	public AutoType autoTyper;
	public Animator animator;
	public SceneSwitchAnimation sceneSwitchAnimation;

	public bool IsFinish()
	{
		return isFinished;
	}

	public void FinishReset()
	{
		isFinished = false;
	}

	public void Finish()
	{
		isFinished = true;
	}

	public void FinishedAnimation() {
		sceneSwitchAnimation.FinishedLoading ();
	}

	public void FinishedAnimationWaitForButton() {
		sceneSwitchAnimation.FinishedAnimationWaitForButton ();
	}

	public void ClearAutoType()
	{
		if(autoTyper)autoTyper.Clear ();
	}
}
