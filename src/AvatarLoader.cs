/*
 * Fills a UI holder with one avatar entry per item in AssetList.Instance.avatar, cycling through
 * the avatar prefabs, and with infoPanel set pairs each entry with an info panel that links back
 * to it. OnEnable asks AssetListLoader to load and builds entries only while initialized is false.
 * In versus mode the load happens once until a loader is disabled. OnDisable destroys the built
 * entries, unloads unused assets, forces a garbage collection and clears both flags so the next
 * enable rebuilds. With inGame set, the main character found at enable is reloaded at disable.
 */
using UnityEngine;
using UnityEngine.UI;


public class AvatarLoader : MonoBehaviour
{

	public bool infoPanel;
	public bool initialized;
	public bool versus;
	public bool inGame;

	/// <summary>
	/// Static, so shared by every AvatarLoader: after one versus loader calls Load, the others skip
	/// it until any loader's OnDisable resets this.
	/// </summary>
	public static bool versusLoader = false;
	[Header("Character UI bottom")]
	public RectTransform avatarHolder;
	public GameObject[] avatar;

	[Header("Character Info Panel")]
	public RectTransform avatarInfoHolder;
	public GameObject[] avatarInfoPanel;

	private PuzzleMainCharacter currentPuzzleMainCharacter;

	void OnEnable ()
	{
		if(inGame) currentPuzzleMainCharacter = FindObjectOfType<PuzzleMainCharacter>();
		if (versus)
		{
			if (!versusLoader)
			{
				AssetListLoader.Instance.Load(false, true, false);
				versusLoader = true;
			}
		}
		else
		{
			AssetListLoader.Instance.Load(false, true, false);
		}
		if (!initialized) {

			// Wraps to zero after the last prefab, so 2 prefabs and 5 avatars use prefabs 0, 1, 0,
			// 1, 0; avatarInfoPanel is indexed the same way and needs at least as many entries as
			// avatar.
			int prefabIndex = 0;
			if (infoPanel){
				for (int i = 0; i < AssetList.Instance.avatar.Length; ++i)
				{
					GameObject avatarTemp = Instantiate(avatar[prefabIndex]);
					avatarTemp.GetComponent<AvatarUI> ().data = AssetList.Instance.avatar [i];

					GameObject avatarInfo = Instantiate(avatarInfoPanel[prefabIndex]);
					// The two are linked before LoadData because LoadData calls UpdatePanel, which
					// refreshes the linked info panel.
					avatarTemp.GetComponent<AvatarUI> ().avatarInfoPanel = avatarInfo.GetComponent<AvatarInfoPanel>();
					avatarInfo.GetComponent<AvatarInfoPanel> ().avatarUI = avatarTemp.GetComponent<AvatarUI>();

					avatarTemp.GetComponent<AvatarUI> ().LoadData ();
					avatarTemp.GetComponent<AvatarUI> ().UpdatePanel ();
					avatarTemp.transform.SetParent (avatarHolder.transform);
					avatarInfo.transform.SetParent (avatarInfoHolder.transform);
					// SetParent keeps the world transform, so scale, rotation and position are
					// reset to sit as plain children of the holder.
					avatarTemp.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					avatarTemp.gameObject.GetComponent<RectTransform> ().rotation = Quaternion.identity;
					avatarTemp.gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);

					avatarInfo.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					avatarInfo.gameObject.GetComponent<RectTransform> ().rotation = Quaternion.identity;
					avatarInfo.gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);

					prefabIndex++;
					if (prefabIndex>=avatar.Length){
						prefabIndex = 0;
					}
				}
			}
			else
			{
				for (int i = 0; i < AssetList.Instance.avatar.Length; ++i)
				{
					GameObject avatarTemp = Instantiate(avatar[prefabIndex]);
					avatarTemp.GetComponent<AvatarUI> ().data = AssetList.Instance.avatar [i];
					avatarTemp.transform.SetParent (avatarHolder.transform);
					avatarTemp.GetComponent<AvatarUI> ().LoadData ();
					avatarTemp.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
					avatarTemp.gameObject.GetComponent<RectTransform> ().rotation = Quaternion.identity;
					avatarTemp.gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
					prefabIndex++;
					if (prefabIndex >= avatar.Length)
					{
						prefabIndex = 0;
					}
				}
			}
		}
		initialized = true;
	}

	void OnDisable ()
	{
		foreach (Transform child in avatarHolder) {
			if (child.GetComponent<AvatarUI> ()) {
				Destroy (child.gameObject);
			}
		}
		if (infoPanel) {
			foreach (Transform child in avatarInfoHolder) {
				if (child.GetComponent<AvatarInfoPanel> ()) {
					Destroy (child.gameObject);
				}
			}
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		initialized = false;
		versusLoader = false;

		if(inGame)currentPuzzleMainCharacter.LoadMainCharacter();
	}
}
