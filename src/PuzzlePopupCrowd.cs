/*
 * Holds engine and animator references for a crowd popup, with no behaviour.
 */
using UnityEngine;

public class PuzzlePopupCrowd : MonoBehaviour {
    public PuzzlerEngine engine;
    public Animator animator;
 
}
