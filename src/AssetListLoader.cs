/*
 * Finds the one AssetListLoader in the scene and renames its object. On request it clears the
 * current avatar, unloads unused resources, and asks AssetList to load the player avatar, every
 * avatar or the bread sets.
 */
using UnityEngine;

public class AssetListLoader : MonoBehaviour {

	static AssetListLoader instance;

	[Header ("Character Loader Settings")]
	public bool LoadPlayerCharacter;
	public bool LoadAllCharacters;

	[Header ("Bread Loader Settings")]
	public bool LoadPlayerBreads;
	public bool LoadAllBreads;



	#region Singleton
	/// <summary>
	/// Looks the loader up in the scene on first read. OnEnable does the same, so the object is
	/// renamed even if no caller asks first.
	/// </summary>
	static public AssetListLoader Instance {	
		get {
			if (instance == null) {
				instance = GameObject.FindObjectOfType<AssetListLoader> ();

				instance.gameObject.name = "[Asset List Loader]";
			}

			return instance;
		}
	}

	void OnEnable() {
		if (instance == null) {
			instance = GameObject.FindObjectOfType<AssetListLoader> ();

			instance.gameObject.name = "[Asset List Loader]";
		}
	}


	#endregion


	/// <summary>
	/// The arguments, not the inspector fields with the same names, choose what to load. Clear runs
	/// first, so old avatars are gone before new ones load.
	/// </summary>
	public void Load(bool LoadPlayerCharacter, bool LoadAllCharacters, bool LoadPlayerBreads) {
		Clear ();

		if (LoadPlayerCharacter) {
			AssetList.Instance.LoadAvatar ();
		}

		if (LoadAllCharacters) {
			AssetList.Instance.LoadAllAvatar ();
		}

		if (LoadPlayerBreads) {
			AssetList.Instance.LoadBreadSetArray ();
		}


	}

	void Clear() {
		AssetList.Instance.DestroyAvatar ();

		Resources.UnloadUnusedAssets ();

	}


}
