/*
 * Sets the shared play status, except once it equals 2, after which it never changes here.
 */
using UnityEngine;

public class ChangePlayerStatus : MonoBehaviour
{
    public void ChangeStatus(int status)
    {
        if (PlayerInfo.PlayerPlayStatus == 2)
        {
            return;
        }
        PlayerInfo.PlayerPlayStatus = status;
    }
}
