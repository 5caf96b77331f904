/*
 * Set tells the linked SetPosition to reinitialize itself at position 1.
 */
using UnityEngine;

public class PopupSpecial : MonoBehaviour
{
    public SetPosition setPosition;

    public void Set()
    {
        setPosition.initializePosition = true;
        setPosition.position = 1.0f;
    }
}
