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
            int o = 0;
            foreach (Trophy customer in Resources.LoadAll<Trophy>("Customers"))
            {
                GameObject trophyTemp = Instantiate(trophy[o]);
                trophyTemp.transform.SetParent(trophyHolder.transform);
                trophyTemp.GetComponent<TrophyUI>().data = customer;
                trophyTemp.GetComponent<TrophyUI>().trophyInfoPanel = trophyInfoPanel;
                trophyTemp.GetComponent<TrophyUI>().LoadData();
                if (customer.isUnlocked)
                {
                    unlockedNumber++;
                }
                o++;
                if (o >= trophy.Length)
                {
                    o = 0;
                }
            }
            trophyNumber.text = unlockedNumber.ToString();
        }
        initialized = true;
    }

}
