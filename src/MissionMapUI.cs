/*
 * Drives the scrolling mission map, where world z along the map and the ScrollRect content's y are
 * linked by a scale of screenHeight/2 pixels per unit. Start numbers every MissionButton across
 * the chapters in order, picks the current, replay and latest missions, sizes the scroll content
 * and centres the view on the replay mission. Each frame, Update moves scrollCamera to follow the
 * scroll and keeps only the chapters near the camera active. Other scripts set the clicked or
 * latest mission and then call the AnimateBalloon methods, which start LerpBalloon to walk the
 * pointer while touch is locked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionMapUI : MonoBehaviour
{
	public ScrollRect scrollRect;

	public Transform scrollCamera;

	public GameObject mapObject;

	/// <summary>
	/// Shared by every instance. Start sets it to the screen height, but never below 1136, and all
	/// scroll maths divides by it.
	/// </summary>
	private static float screenHeight;

	/// <summary>
	/// Cached camera position; Update rewrites only its z.
	/// </summary>
	private Vector3 newPosition;

	public MapChapter[] mapChapters;

	/// <summary>
	/// Rebuilt in Start so that mapButtons[n] holds the button whose missionSetID is n.
	/// </summary>
	public GameObject[] mapButtons;

	public GameObject mapPointer;

	public GameObject mapPointerLatest;

	public GameObject endMapText;

	public MapFog mapFog;

	public static bool fromEndscreen;

	public MissionButton replayMissionButton;

	public MissionButton latestMission;

	public MissionButton clickedMission;

	public GraphicRaycaster mainGraphicsRaycaster;

	public static bool disableMapTouch;

	private static bool init;

	/// <summary>
	/// Starts at -1 so that the first DisplayOnlyNearMaps call always applies chapter visibility.
	/// </summary>
	private int lastVisibleId = -1;

	private float multiplier = 1f;

	private static MissionMapUI instance;

	/// <summary>
	/// Finds the component in the scene on first use and renames its object; returns null when the
	/// scene has none.
	/// </summary>
	public static MissionMapUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (Object.FindObjectOfType(typeof(MissionMapUI)) as MissionMapUI);
				if (instance == null)
				{
					return null;
				}
				instance.gameObject.name = "[Map Mission System]";
			}
			return instance;
		}
	}
	public void EnableDisableMap(bool status)
	{
		// The delay is started by name below, so stopping it by name works: enabling within 0.2 s
		// of a disable cancels the pending deactivation.
		base.StopCoroutine("DisableMapDelay");
		if (status)
		{
			mapObject.SetActive(true);
		}
		else
		{
			StartCoroutine("DisableMapDelay");
		}
	}

	private IEnumerator DisableMapDelay()
	{
		yield return new WaitForSeconds(0.2f);
		mapObject.SetActive(false);
	}

	private void Start()
	{
		// Small screens use the 1136 scale, so a 960-pixel screen still maps one world unit to 568
		// pixels.
		if (Screen.height < 1136f)
		{
			MissionMapUI.screenHeight = 1136f;
		}
		else
		{
			MissionMapUI.screenHeight = Screen.height;
		}
		Debug.LogError("ScreenHeight is " + MissionMapUI.screenHeight);
		// Scrolling stays off while the content size and position are set, and is turned back on
		// further down.
		scrollRect.enabled = false;
		int pointerCount = 0;
		// The first pass gives MissionButtons consecutive ids in chapter order and skips pointers
		// without one. The id is set before CheckMission runs.
		foreach (MapChapter mapChapter in mapChapters)
		{
			foreach (Transform pointer in mapChapter.mapPointers)
			{
				if (pointer.GetComponent<MissionButton>())
				{
					pointer.GetComponent<MissionButton>().missionSetID = pointerCount;
					pointer.GetComponent<MissionButton>().CheckMission();
					pointerCount++;
				}
			}
		}
		// The second pass walks the same order, so each index equals its button's missionSetID.
		// The current mission becomes both the clicked and the replay mission.
		mapButtons = new GameObject[pointerCount];
		bool latestFound = false;
		pointerCount = 0;
		foreach (MapChapter chapter in mapChapters)
		{
			foreach (Transform missionPointer in chapter.mapPointers)
			{
				if (missionPointer.GetComponent<MissionButton>())
				{
					if (missionPointer.GetComponent<MissionButton>().missionSetID == PlayerInfo.Instance.PlayerCurrentMission)
					{
						SetClickedMission(missionPointer.GetComponent<MissionButton>());
						SetReplayMission(missionPointer.GetComponent<MissionButton>());
					}
					// Only the first button that PlayerInfo reports as latest is taken.
					if (PlayerInfo.Instance.CheckIfMissionIsLatest(missionPointer.GetComponent<MissionButton>().missionSetID) && !latestFound)
					{
						latestFound = true;
						SetLatestMission(missionPointer.GetComponent<MissionButton>());
					}
					mapButtons[pointerCount] = missionPointer.gameObject;
					pointerCount++;
				}
			}
		}
		// When no mission is reported as latest, the last button is used.
		if (latestMission == null)
		{
			SetLatestMission(mapButtons[mapButtons.Length - 1].GetComponent<MissionButton>());
		}
		Vector3 position = endMapText.transform.position;
		// Places the end-of-map text 0.25 units past the last button in z.
		position.z = mapButtons[mapButtons.Length - 1].transform.position.z + 0.25f;
		endMapText.transform.position = position;
		ExtendScrollRectContentTo(latestMission.transform);
		// Restores the scroll saved on earlier visits; without a saved value the view starts at
		// the bottom (normalized 0).
		if (PlayerPrefs.HasKey("CameraPositionZ"))
		{
			Vector2 anchoredPosition = scrollRect.content.anchoredPosition;
			anchoredPosition.y = PlayerPrefs.GetFloat("CameraPositionZ");
			scrollRect.content.anchoredPosition = anchoredPosition;
		}
		newPosition = scrollCamera.position;
		scrollRect.enabled = true;
		if (!PlayerPrefs.HasKey("CameraPositionZ"))
		{
			scrollRect.verticalNormalizedPosition = 0f;
		}
		// Finally centres the view on the replay mission and saves that scroll position.
		InitializeMiniTinapai(replayMissionButton.transform);
	}

	/// <summary>
	/// Puts the pointer on the target and sets content y = -z * H/2 + H/8. With H = 1136 and z =
	/// -3, y = 1704 + 142 = 1846, and that value is saved under "CameraPositionZ".
	/// </summary>
	private void InitializeMiniTinapai(Transform to)
	{
		mainGraphicsRaycaster.enabled = false;
		MissionMapUI.disableMapTouch = true;
		scrollRect.enabled = true;
		mapPointer.transform.position = to.position;
		float scrollY = (0f - mapPointer.transform.position.z) * (MissionMapUI.screenHeight / 2f);
		scrollY += MissionMapUI.screenHeight / 8f;
		scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, scrollY);
		mainGraphicsRaycaster.enabled = true;
		MissionMapUI.disableMapTouch = false;
		scrollRect.enabled = true;
		PlayerPrefs.SetFloat("CameraPositionZ", scrollRect.content.anchoredPosition.y);
	}

	/// <summary>
	/// Walks the pointer from the replay mission to the target while the view follows. Touch and
	/// the main raycaster are off from the start.
	/// </summary>
	private IEnumerator LerpBalloon(Transform to, float time, bool openWindow, bool playNextMission, bool animateWin)
	{
		mainGraphicsRaycaster.enabled = false;
		MissionMapUI.disableMapTouch = true;
		mapPointer.transform.position = replayMissionButton.transform.position;
		// Before walking to the next mission, waits 0.8 s and optionally plays the win pose for 1
		// s, followed by another 0.3 s.
		if (playNextMission)
		{
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.8f));
			if (animateWin)
			{
				mapPointer.GetComponent<Animator>().SetBool("WinPose", true);
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));
				mapPointer.GetComponent<Animator>().SetBool("WinPose", false);
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.3f));
			}
		}
		// When the pointer is already at the target, this path opens the mission window and saves
		// the scroll, and disableMapTouch is left true.
		if (mapPointer.transform.position == to.transform.position)
		{
			mapPointer.GetComponent<Animator>().SetBool("Walking", false);
			clickedMission.OpenMissionWindow();
			MissionMapUI.disableMapTouch = true;
			mainGraphicsRaycaster.enabled = true;
			PlayerPrefs.SetFloat("CameraPositionZ", scrollRect.content.anchoredPosition.y);
			Debug.Log("cam pos is now " + PlayerPrefs.GetFloat("CameraPositionZ"));
			yield break;
		}
		else
		{
			float elapsedTime = 0f;
			scrollRect.enabled = false;
			// Each frame moves the pointer and the scroll a fraction (deltaTime * 8.5) of the
			// remaining gap, so they approach the target without reaching it; the snap after the
			// loop finishes the move. The scroll target uses the InitializeMiniTinapai formula but
			// is capped at 0, and the camera zooms toward 1.15.
			while (elapsedTime < time)
			{
				mapPointer.GetComponent<Animator>().SetBool("Walking", true);
				mapPointer.transform.position = Vector3.Lerp(mapPointer.transform.position, to.position, Time.deltaTime * 8.5f);
				float scrollPos = (0f - mapPointer.transform.position.z) * (MissionMapUI.screenHeight / 2f);
				scrollPos += MissionMapUI.screenHeight / 8f;
				Vector2 newPos = new Vector2(scrollRect.content.anchoredPosition.x, scrollPos);
				if (newPos.y > 0f)
				{
					newPos.y = 0f;
				}
				scrollRect.content.anchoredPosition = Vector2.Lerp(scrollRect.content.anchoredPosition, newPos, Time.deltaTime * 8.5f);
				elapsedTime += Time.deltaTime;
				Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 1.15f, Time.deltaTime * 8f);
				yield return new WaitForEndOfFrame();
			}
			mapPointer.GetComponent<Animator>().SetBool("Walking", false);
			scrollRect.enabled = true;
			// Only the play-next path opens the clicked mission's window, 0.7 s after arriving.
			if (playNextMission)
			{
				yield return new WaitForSeconds(0.7f);
				clickedMission.OpenMissionWindow();
			}
			elapsedTime = 0f;
			mainGraphicsRaycaster.enabled = true;
			yield return new WaitForSeconds(0.7f);
			// Eases the zoom back to 1.2 over about one second, then sets it exactly. Camera.main
			// is null-checked each time.
			while (elapsedTime < 1f)
			{
				elapsedTime += Time.deltaTime;
				if (Camera.main)
				{
					Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 1.2f, Time.deltaTime * 8f);
				}
				yield return new WaitForEndOfFrame();
			}
			if (Camera.main)
			{
				Camera.main.orthographicSize = 1.2f;
			}
			// Snaps the pointer onto the target, makes the target the new replay mission, unlocks
			// touch and saves the scroll.
			mapPointer.transform.position = to.position;
			replayMissionButton = clickedMission;
			MissionMapUI.disableMapTouch = false;
			PlayerPrefs.SetFloat("CameraPositionZ", scrollRect.content.anchoredPosition.y);
		}
		Debug.Log("cam pos is now " + PlayerPrefs.GetFloat("CameraPositionZ"));
	}

	private void Update()
	{
		// Inverse of the scroll mapping: a content y of 1704 with H = 1136 puts the camera at z =
		// -3.
		float contentY = 0f - scrollRect.content.localPosition.y;
		newPosition.z = contentY / (MissionMapUI.screenHeight / 2f);
		scrollCamera.position = newPosition;
		DisplayOnlyNearMaps();
	}

	/// <summary>
	/// Keeps only a centre chapter and its two neighbours active. The loop finds the last i with z
	/// &gt; (i+1) * 2.5589 and adds one, so z = 6 gives 2 and any z at or below 2.5589 gives 1.
	/// </summary>
	private void DisplayOnlyNearMaps()
	{
		float chapterLength = 2.5589f;
		int visibleId = 0;
		for (int i = 0; i < mapChapters.Length; i++)
		{
			if (scrollCamera.position.z > (i + 1) * chapterLength)
			{
				visibleId = i;
				continue;
			}
			break;
		}
		visibleId++;
		// Visibility changes only when the centre index changes. The index is then clamped to the
		// last chapter, so with a single chapter only chapter 0 shows.
		if (lastVisibleId != visibleId)
		{
			lastVisibleId = visibleId;
			if (visibleId < 0)
			{
				visibleId = 0;
			}
			if (visibleId >= mapChapters.Length)
			{
				visibleId = mapChapters.Length - 1;
			}
			for (int j = 0; j < mapChapters.Length; j++)
			{
				mapChapters[j].gameObject.SetActive(false);
			}
			if (visibleId - 1 >= 0)
			{
				mapChapters[visibleId - 1].gameObject.SetActive(true);
			}
			mapChapters[visibleId].gameObject.SetActive(true);
			if (visibleId + 1 < mapChapters.Length)
			{
				mapChapters[visibleId + 1].gameObject.SetActive(true);
			}
		}
	}

	public void GoToTop()
	{
		// Normalized 1 is the top of a vertical ScrollRect.
		scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	/// <summary>
	/// Always walks to the latest mission with the win pose; playNext decides whether its window
	/// opens on arrival.
	/// </summary>
	public void AnimateBalloonPlayLatest(bool playNext)
	{
		SetClickedMission(latestMission);
		StartCoroutine(LerpBalloon(clickedMission.transform, 1f, true, playNext, true));
	}

	/// <summary>
	/// Walks to the clicked mission chosen earlier, without the win pose, and opens its window
	/// after arrival.
	/// </summary>
	public void AnimateBalloonNoExtend()
	{
		StartCoroutine(LerpBalloon(clickedMission.transform, 1f, true, true, false));
	}

	public void LerpToPointer()
	{
		// Moves the pointer instantly, with no scroll or animation.
		mapPointer.transform.position = clickedMission.transform.position;
	}

	public void AnimateBalloonReplay(bool openWindow)
	{
		if (openWindow)
		{
			replayMissionButton.OpenMissionWindow();
		}
	}

	/// <summary>
	/// Shrinks the previous latest button back to its normal scale and enlarges the new one. It
	/// also moves the latest marker onto the new button and grows the scroll content to reach it.
	/// </summary>
	public void SetLatestMission(MissionButton button)
	{
		if (latestMission)
		{
			latestMission.transform.localScale = new Vector3(0.06f, 0.035f, 1f);
		}
		latestMission = button;
		mapPointerLatest.transform.position = latestMission.transform.position;
		latestMission.transform.localScale = new Vector3(0.07f, 0.0406f, 1f);
		ExtendScrollRectContentTo(latestMission.transform);
	}

	public void SetReplayMission(MissionButton button)
	{
		replayMissionButton = button;
	}

	public void SetClickedMission(MissionButton button)
	{
		clickedMission = button;
	}

	public void CenterToCharacter()
	{
		// Same placement as InitializeMiniTinapai, but nothing is saved.
		mapPointer.transform.position = replayMissionButton.transform.position;
		float y = (0f - mapPointer.transform.position.z) * (MissionMapUI.screenHeight / 2f) + MissionMapUI.screenHeight / 8f;
		scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, y);
	}

	public float GetDistanceFromTo(Transform from, Transform to)
	{
		// Distance in screen pixels between the two positions as seen by the main camera.
		return Vector3.Distance(Camera.main.WorldToScreenPoint(from.position), Camera.main.WorldToScreenPoint(to.position));
	}

	public void ExtendScrollRectContentTo(Transform to)
	{
		// Content height = z * H/2 + H - H/8, raised to at least H, plus H/2. With H = 1136 and z
		// = 3: 1704 + 1136 - 142 = 2698, then 3266. With z = -1 the sum is 426, raised to 1136,
		// then 1704. When a fog is assigned, it is checked after the resize.
		float y = to.position.z * (MissionMapUI.screenHeight / 2f);
		y += MissionMapUI.screenHeight;
		y -= MissionMapUI.screenHeight / 8f;
		if (y < MissionMapUI.screenHeight)
		{
			y = MissionMapUI.screenHeight;
		}
		y += MissionMapUI.screenHeight / 2f;
		scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, y);
		if (mapFog)
		{
			mapFog.Check();
		}
	}
}
