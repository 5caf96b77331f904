/*
 * Writes a fixed version string into the assigned Text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionTextOnly : MonoBehaviour
{
    public Text versionText;
    private static string version = "VERSION 1.1.2";

    void OnEnable()
    {
        versionText.text = version;
    }
}
