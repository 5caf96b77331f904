/*
 * Shows the end-of-level check for MiniGameEngine.endScreenStats.missionFinished. Each objective's
 * toggle is ticked in turn after a one-second pause, and a mouse or touch press skips all
 * remaining pauses.
 */
using System.Collections;
using UnityEngine;

public class MissionSetEndscreen : MonoBehaviour
{
	public MissionSetUI missionSetUI;

	public GameObject checkProgressObject;

	public GameObject completeObject;

	public GameObject levelUpObject;

	private bool isAllComplete;

	private void Start()
	{
		StartCoroutine(MissionCheckCoroutine(MiniGameEngine.endScreenStats.missionFinished));
	}

	private IEnumerator MissionCheckCoroutine(MissionSet missionSet)
	{
		checkProgressObject.SetActive(true);
		completeObject.SetActive(false);
		bool skip = false;
		float animationDelay = 1f;
		isAllComplete = true;
		if (missionSet != null)
		{
			int i = 0;
			while (i < missionSetUI.missionSubSets.Length)
			{
				animationDelay = 1f;
				while (animationDelay > 0f && !skip)
				{
					animationDelay -= Time.deltaTime;
					yield return null;
					if (Input.GetMouseButton(0))
					{
						skip = true;
					}
				}
				// UI rows beyond the set's objectives are passed over; the first unfinished
				// objective stops the check.
				if (i < missionSet.mission.Length)
				{
					if (missionSet.mission[i].finished)
					{
						missionSetUI.missionSubSets[i].toggle.isOn = true;
					}
					else
					{
						isAllComplete = false;
						break;
					}
				}
				i++;
			}
		}
		// Also reached when the set is null, so the complete panel shows in that case too.
		if (isAllComplete)
		{
			levelUpObject.SetActive(false);
			animationDelay = 1f;
			while (animationDelay > 0f && !skip)
			{
				animationDelay -= Time.deltaTime;
				yield return null;
				if (Input.GetMouseButton(0))
				{
					skip = true;
				}
			}
			checkProgressObject.SetActive(false);
			completeObject.SetActive(true);
		}
	}
}
