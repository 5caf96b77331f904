/*
 * Switches the listed objects on in Awake so they run their own startup, then on its first Update
 * switches them off again and destroys itself.
 */
using UnityEngine;

public class PreInitSystem : MonoBehaviour
{
    public GameObject[] preinitObjects;

    bool initted;

    void Awake()
    {
        foreach (GameObject g in preinitObjects)
        {
            g.SetActive(true);
        }
    }

    void Update()
    {
        if (initted) return;

        foreach (GameObject g in preinitObjects)
        {
            g.SetActive(false);
        }

        initted = true;
        Destroy(gameObject);
    }
}
