/*
 * Spins a decorative reel. Spin starts a coroutine that moves panel down by spinnerSpeed each
 * frame. Each time the panel passes one panel height, it jumps back to y 0, shifts the second
 * image's sprite to the first and draws a new random sprite for the second. The coroutine runs
 * until time reaches 30 and the panel reaches the end point, at a constant speed and without
 * keeping any result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spinner : MonoBehaviour
{
	public RectTransform panel;
	public Sprite[] panelSprites;

	public Image[] spinPanels = new Image[2];
	private float spinnerSpeed = 100;
	private float elapsingSpeed = 15;
	private float newPositionY;
	private Vector2 originalPosition;
	private Vector2 newPosition;

	void OnEnable()
	{
		originalPosition = panel.localPosition;
		Debug.Log(originalPosition);
		// The end point is one panel height below the start. Example: start y 0 and height 150
		// give -150.
		newPosition = new Vector2(originalPosition.x, originalPosition.y - panel.rect.height);
		Debug.Log(newPosition);
		spinPanels[0].sprite = panelSprites[UnityEngine.Random.Range(0, panelSprites.Length)];
		spinPanels[1].sprite = panelSprites[UnityEngine.Random.Range(0, panelSprites.Length)];
	}

	public void Spin()
	{
		// Started by name, so it can also be stopped by the same string.
		StartCoroutine("SpinnerAnimation");
	}

	private IEnumerator SpinnerAnimation()
	{
		Vector2 newPos = originalPosition;
		float elapsedTime = 0f;
		// 30 units at elapsingSpeed 15 is 2 s of unscaled time.
		while (elapsedTime < 30 || !CheckIfCentered(newPos, newPosition))
		{

			// The step is per frame, not scaled by time: 100 units plus the frame's delta.
			newPositionY += Time.unscaledDeltaTime + spinnerSpeed;
			newPos.y = -newPositionY;
			panel.localPosition = newPos;

			if (CheckIfCentered(newPos, newPosition))
			{
				spinPanels[0].sprite = spinPanels[1].sprite;
				newPositionY = 0;
				panel.localPosition = new Vector2(panel.localPosition.x, 0);
				spinPanels[1].sprite = panelSprites[UnityEngine.Random.Range(0, panelSprites.Length)];
			}

			elapsedTime += Time.unscaledDeltaTime * elapsingSpeed;

			yield return new WaitForEndOfFrame();
		}

		yield break;
	}

	private bool CheckIfCentered(Vector2 posA, Vector2 posB)
    {
		// Compares signed y values, e.g. -160 <= -150 counts as reaching the end point.
		if (posA.y <= posB.y)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
