/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
