/*
 * Drives the attached Animator's OnPress bool, for example from UI button events.
 */
using UnityEngine;

public class StatsPanel : MonoBehaviour
{
    public void Animate(bool value)
    {
        gameObject.GetComponent<Animator>().SetBool("OnPress", value);
    }
}
