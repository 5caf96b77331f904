/*
 * Plays a star's get animation and any assigned sounds once, keeps a finished flag set through
 * Finish, and shows a quota in seconds as minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusStar : MonoBehaviour
{
    public Animator animator;
    public Text quota;
    public AudioClip getStarAudio;
	public AudioClip extraAudio;
    private bool isFinished;
	private bool played;
    public void Finish()
    {
        isFinished = true;
    }

    public bool IsFinished()
    {
        return isFinished;
    }

    public void Animate()
    {
		if (played)
			return;
		if(getStarAudio) UIAudioLibrary.PlaySound(getStarAudio);
		if(extraAudio) UIAudioLibrary.PlaySound(extraAudio);
        animator.SetTrigger("Get Star");
		played = true;
    }

    public void SetQuota(int count)
    {
        // Integer division: 125 gives "2" here and "05" below, shown as 2:05.
        string mins = Mathf.Floor(count / 60).ToString("0");
        string secs = (count % 60).ToString("00");
        quota.text = mins + ":" + secs;
    }
}
