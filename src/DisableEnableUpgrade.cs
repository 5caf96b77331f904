/*
 * Shows objects by upgrade level; the second list must be at least as long as the first.
 */
using UnityEngine;

public class DisableEnableUpgrade : MonoBehaviour {
    public GameObject[] objectEnabled;
    public GameObject[] objectDisabled;

    public void Upgrade(int upgradeLevel)
    {
        // For example, level 0 becomes 1, which shows enabled entries 0 and 1 and shows disabled
        // entries from index 2 on.
        upgradeLevel++;

        for (int i = 0; i < objectEnabled.Length; i++)
        {
            if(objectEnabled[i] != null)
                objectEnabled[i].gameObject.SetActive(upgradeLevel >= i);

            if (objectDisabled[i] != null)
            objectDisabled[i].gameObject.SetActive(upgradeLevel < i);
        }
    }

}
