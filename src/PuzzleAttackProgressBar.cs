/*
 * Holds a reference to a UI slider and has no behaviour of its own.
 */
using UnityEngine.UI;
using UnityEngine;

public class PuzzleAttackProgressBar : MonoBehaviour
{
    //References
    public Slider slider;
    
}
