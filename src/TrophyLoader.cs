/*
 * Builds the trophy list on the first enable: one entry per Trophy asset in the Customers
 * resources folder, each filled by its TrophyUI, and shows how many are unlocked. Later enables do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyLoader : MonoBehaviour {

    public RectTransform trophyHolder;
    public GameObject[] trophy;
    public bool initialized;

    public TrophyInfoPanel trophyInfoPanel;

    public Text trophyNumber;
    int unlockedNumber = 0;

    void OnEnable()
    {
        if (!initialized)
        {
            int prefabIndex = 0;
            foreach (Trophy customer in Resources.LoadAll<Trophy>("Customers"))
            {
                GameObject trophyTemp = Instantiate(trophy[prefabIndex]);
                trophyTemp.transform.SetParent(trophyHolder.transform);
                trophyTemp.GetComponent<TrophyUI>().data = customer;
                trophyTemp.GetComponent<TrophyUI>().trophyInfoPanel = trophyInfoPanel;
                trophyTemp.GetComponent<TrophyUI>().LoadData();
                if (customer.isUnlocked)
                {
                    unlockedNumber++;
                }
                prefabIndex++;
                // Prefabs are used in turn and wrap around, e.g. 3 prefabs and 5 trophies use 0,
                // 1, 2, 0, 1.
                if (prefabIndex >= trophy.Length)
                {
                    prefabIndex = 0;
                }
            }
            trophyNumber.text = unlockedNumber.ToString();
        }
        initialized = true;
    }

}
