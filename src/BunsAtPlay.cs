/*
 * Holds references to bun objects, a set checker and a preload script.
 */
using UnityEngine;

public class BunsAtPlay : MonoBehaviour
{
    public GameObject[] buns;
    public BreadSetChecker breadCheck;
    public Preload preloadScript;
}
