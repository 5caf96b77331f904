/*
 * Runs a press animation like the game select button's. When it ends, the component deletes all
 * PlayerPrefs data, waits three frames and quits the application. The deletion clears saved
 * achievements and settings on disk, but static values already loaded in memory stay as they were.
 */
using UnityEngine;
using System.Collections;
 
public class GameSettingClear : MonoBehaviour {

	public GameSettingMenu gameSettingMenu;
	
	private Vector3 originalScale;
	private Vector3 originalPos;
	
	private void Awake()
	{
		originalScale = transform.localScale;
		originalPos = transform.localPosition;
	}
	
	void OnMouseDown()
	{
		// Ignores presses while the button is still animating back to its original scale.
		if(originalScale != transform.localScale) return;
		transform.localScale = originalScale*0.85f;
		transform.localPosition = originalPos + (Vector3.down*0.5f);
		
		StopCoroutine("ClickStart");
		StartCoroutine("ClickStart");
	}
	
	IEnumerator ClickStart()
	{
		while(Vector3.Distance(transform.localScale, originalScale) > 0.05f)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, originalScale, Time.deltaTime*9f);
			transform.localPosition = Vector3.Lerp(transform.localPosition, originalPos, Time.deltaTime*12f);
			yield return new WaitForEndOfFrame();
		}
		transform.localScale = originalScale;
		transform.localPosition = originalPos;
		
		PlayerPrefs.DeleteAll();
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		Application.Quit();
		
		// Reached only if Quit returns, as in the editor. It then reloads the current scene.
		LoadingScreen.LoadScene(Application.loadedLevel);
	}
}
