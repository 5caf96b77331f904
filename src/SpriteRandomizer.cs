/*
 * Puts the current mission customer's picture onto whichever of a UI image, a mesh renderer's
 * material or a sprite renderer is assigned, once when the object awakes. Each target is optional
 * and handled on its own, and a separate helper shows or hides the assigned targets' GameObjects
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteRandomizer : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public Renderer meshRenderer;
	public Image image;

	public MissionSystem missionSystem;
	

	public bool isSecond;
	public bool isPrev;

	public bool removeIfLast;

	public int customerOffet;
	
	public bool withNull;

    public bool dontHide;

    public bool flip = true;
	private int lastCustomerId = -1;

    void SetVisibilty(bool visibility)
    {
        // With dontHide set, visibility requests are ignored and every target keeps whatever
        // active state it already has.
        if (dontHide)
        {
            return;
        }

        if (image != null)
        {
            image.gameObject.SetActive(visibility);
        }

        if (meshRenderer != null)
        {
            meshRenderer.gameObject.SetActive(visibility);
        }

        if (spriteRenderer != null)
        {
            spriteRenderer.gameObject.SetActive(visibility);
        }
    }

	void UpdateTexture()
	{
		// Nothing is assigned until the asset list, the assigned missionSystem reference and the
		// static mission system's current set all exist.
		if (AssetList.Instance == null)
			return;
		if (missionSystem == null)
			return;
		if (MissionSystem.Instance.missionSet == null)
			return;
        

		if (image != null)
        {
            if (AssetList.Instance && AssetList.Instance.CurrentMissionCustomer)
            {
                image.sprite = AssetList.Instance.CurrentMissionCustomer.image;
            }
		}

        // The mesh route also needs a non-null sprite, because it reads that sprite's texture for
        // the material's main texture slot.
        if (meshRenderer != null && AssetList.Instance && AssetList.Instance.CurrentMissionCustomer && AssetList.Instance.CurrentMissionCustomer.image )
        {
            meshRenderer.material.SetTexture("_MainTex", AssetList.Instance.CurrentMissionCustomer.image.texture);

        }

		if (spriteRenderer != null &&AssetList.Instance && AssetList.Instance.CurrentMissionCustomer)
		{
			spriteRenderer.sprite = AssetList.Instance.CurrentMissionCustomer.image;
		}
	}

    void Update()
    {
		transform.localScale = transform.localScale;

    }

    public void Awake()
    {
		UpdateTexture();
        Update();
    }



}
