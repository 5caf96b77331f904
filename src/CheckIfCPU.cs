/*
 * Keeps this object active only for a CPU player, decided once in Awake.
 */
using UnityEngine;

public class CheckIfCPU : MonoBehaviour {
    void Awake() 
    {
        if (!PlayerInfo.Instance.isCPUplayer)
        { 
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

}
