/*
 * Creates one BreadSetUI element per bread set in AssetList on each enable. On disable it destroys
 * those elements, unloads unused assets and forces a garbage collection, so repeated enables do
 * not stack copies.
 */
using UnityEngine;

public class BreadSetLoader : MonoBehaviour
{
    public RectTransform container;
	public GameObject container_element;
    public bool initialized;

	void OnEnable ()
	{
		for (int i = 0; i < AssetList.Instance.breadSet.Length; ++i)
		{
			GameObject elementTemp = Instantiate(container_element);
			elementTemp.GetComponent<BreadSetUI>().data = AssetList.Instance.breadSet[i];
			elementTemp.transform.SetParent(container.transform);
			elementTemp.GetComponent<BreadSetUI>().LoadData();
			elementTemp.GetComponent<BreadSetUI>().UpdatePanel();
			// SetParent keeps the world transform, so scale, rotation and position are reset for
			// the container.
			elementTemp.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			elementTemp.gameObject.GetComponent<RectTransform>().rotation = Quaternion.identity;
			elementTemp.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		}
    }

    void OnDisable ()
	{
		foreach (Transform child in container)
		{
			if (child.GetComponent<BreadSetUI>())
			{
				Destroy (child.gameObject);
			}
		}

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
