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
       
    }

}
