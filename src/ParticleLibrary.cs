/*
 * Scene-wide registry of named particle sets, plus a pool of 30 popup text objects reused in turn.
 * Start builds the pool by cloning the popup template's container and initializes every
 * SpawnableData. CreateParticle finds the first set with a matching name, takes a random variant
 * from it, places it and re-enables it so it restarts. The static methods all go through current.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One named entry, holding the variants that can be spawned for that name.
/// </summary>
[System.Serializable]
public class ParticleLibrarySet
{
	public string name;
	public SpawnableData[] particles;
}

public class ParticleLibrary : MonoBehaviour
{
	/// <summary>
	/// Assigned in both the constructor and Start. All static calls use whichever instance set it
	/// last.
	/// </summary>
	public static ParticleLibrary current;
	public ParticleLibrarySet[] particleSet;
	
	public TextMesh textPopup;
	TextMesh[] textPopups;
	/// <summary>
	/// Index of the last popup used. It starts at 0, so the first popup shown is slot 1.
	/// </summary>
	public int textPopped;
	
	public ParticleLibrary ()
	{
		current = this;
	}
	
	void Start ()
	{
		current = this;
		
		//create textpopup object
		textPopups = new TextMesh[30];
		for (int i =0; i < textPopups.Length; i++) {
			// Clones the template's parent so each popup keeps its container. The TextMesh is then
			// found among the clone's children.
			GameObject inst = Instantiate (textPopup.gameObject.transform.parent.gameObject);
			textPopups [i] = inst.GetComponentInChildren<TextMesh> ();
			// Clones become siblings of the template's container. Local scale and rotation are
			// copied because reparenting changes them.
			inst.transform.parent = textPopup.transform.parent.parent;
			inst.transform.localScale = textPopup.transform.parent.localScale;
			inst.transform.localRotation = textPopup.transform.parent.localRotation;
		}
		
		for (int i =0; i < particleSet.Length; i++) {
			foreach (SpawnableData particle in particleSet[i].particles) {
				particle.Init ();
			}
		}
	}
	
	public static void CreatePopupText (Vector3 position, string text)
	{
		current.CreatePopupTextForce (position, text);
	}
	
	/// <summary>
	/// Delayed variant run as a coroutine on current. WaitForSeconds uses scaled time, so it stalls
	/// while timeScale is 0.
	/// </summary>
	public static void CreatePopupText (float delay, Vector3 position, string text)
	{
		current.StartCoroutine (current.AddPopupDelay (delay, position, text));
	}
	
	public void CreatePopupTextForce (Vector3 position, string text)
	{
		//check if already exists
		for (int i =0; i < textPopups.Length; i++) {
			if (textPopups [i] && textPopups [i].transform.parent.position == position) {
			}
		}
		
		// Round robin: when textPopped reaches 30 it wraps to 0, so the 31st popup reuses the
		// first slot.
		textPopped++;
		textPopped = textPopped % textPopups.Length;
		
		//show animation
		textPopups [textPopped].gameObject.SetActive (false);
		textPopups [textPopped].text = text;
		textPopups [textPopped].transform.parent.position = position;
		// Matches the camera's rotation so the text faces the viewer.
		textPopups [textPopped].transform.rotation = Camera.main.transform.rotation;
		textPopups [textPopped].gameObject.SetActive (true);
	}
	
	public IEnumerator AddPopupDelay (float delay, Vector3 position, string text)
	{
		yield return new WaitForSeconds (delay);
		CreatePopupTextForce (position, text);
	}
	
	public static GameObject CreateParticle (string particleName, GameObject spawnTo)
	{
		// When visuals are set to 0, no particle is made and null is returned. Callers must accept
		// null.
		if (GameSettings.GetVisuals () == 0) {
			return null;
		}
		return CreateParticle (particleName, spawnTo.transform.position, spawnTo.transform.rotation);
	}
	
	/// <summary>
	/// look is a world point the particle is turned toward with LookAt, not a direction.
	/// </summary>
	public static GameObject CreateParticle (string particleName, Vector3 pos, Vector3 look)
	{
		if (GameSettings.GetVisuals () == 0) {
			return null;
		}
		foreach (ParticleLibrarySet set in current.particleSet) {
			if (set.name == particleName) {
				GameObject gameObjParticle = set.particles [Random.Range (0, set.particles.Length)].GetSpawn ();
				gameObjParticle.transform.position = pos;
				gameObjParticle.transform.LookAt (look);
				gameObjParticle.transform.localScale = new Vector3 (1, 1, 1);
				gameObjParticle.gameObject.SetActive (false);
				gameObjParticle.gameObject.SetActive (true);
				return gameObjParticle;
			}
		}
		// Returns null when no set has the given name.
		return null;
	}
	
	public static GameObject CreateParticle (string particleName, Vector3 pos, Quaternion rot)
	{
		if (GameSettings.GetVisuals () == 0) {
			return null;
		}
		foreach (ParticleLibrarySet set in current.particleSet) {
			if (set.name == particleName) {
				GameObject gameObjParticle = set.particles [Random.Range (0, set.particles.Length)].GetSpawn ();
				gameObjParticle.transform.position = pos;
				// The rotation is set as localRotation. It matches world rotation only if the
				// spawned object's parent is unrotated.
				gameObjParticle.transform.localRotation = rot;
				gameObjParticle.transform.localScale = new Vector3 (1, 1, 1);
				gameObjParticle.gameObject.SetActive (false);
				gameObjParticle.gameObject.SetActive (true);
				return gameObjParticle;
			}
		}
		return null;
	}
}
