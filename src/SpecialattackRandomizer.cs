/*
 * Holds the data for one special attack and a component that picks one at random. The component
 * shows the picked attack's description and attack sprite and copies its bounce flag. OnDisable
 * clears the sprite and calls SceneSwitchAnimation.CleanUp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SpecialAttack{
	public string description;
	public Sprite start;
	public Sprite attack;
	public Sprite panel;
	public bool withBounce;
}

public class SpecialAttackRandomizer : MonoBehaviour
{

	private int specialId = -1;
	public SpecialAttack[] specials;

	public Text descriptionDialog;
	public SpriteRenderer attackSprite;
	public bool withBounce = false;

	public int debugRandomize = -1;

	public void Randomize()
	{
		// With an empty list nothing changes, and withBounce keeps its previous value.
		if (specials.Length > 0)
		{

			// The integer Range excludes the maximum, so ids run from 0 to Length - 1.
			specialId = Random.Range (0, specials.Length);

			// A non-negative debugRandomize replaces the draw and must be below specials.Length.
			if (debugRandomize >= 0) {
				specialId = debugRandomize;
			}
			SpecialAttack special = specials[specialId];

			descriptionDialog.text = special.description;
			attackSprite.sprite = special.attack;
			withBounce = special.withBounce;
		}
	}

	void OnDisable()
	{
		attackSprite.sprite = null;
		SceneSwitchAnimation.CleanUp();
	}
}
