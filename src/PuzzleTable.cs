/*
 * Connects the table's Animator to the engine. It sets the Open and Close bools, fires the Throw
 * or Happy triggers, shakes the camera with an optional sound and asks the canvas for a new stack.
 */
using UnityEngine;

public class PuzzleTable : MonoBehaviour {

    public PuzzlerEngine engine;
    public Animator animator;
    public GameObject tableCloser;
    public AudioClip shakeSound;

    public void InstantOpen()
    {
        tableCloser.SetActive(false);
    }

    public void OpenTable()
    {
        animator.SetBool("Open", true);
    }

    public void CloseTable()
    {
        // The animator is enabled first so the Close bool is acted on even if it had been switched
        // off.
        animator.enabled = true;
        animator.SetBool("Close", true);
    }

    /// <summary>
    /// When IsScreenFlip is true, Throw fires the Happy trigger and Happy fires the Throw trigger.
    /// </summary>
    public void Throw()
    {
        if(engine.IsScreenFlip ())
            animator.SetTrigger("Happy");
        else
            animator.SetTrigger("Throw");
    }

    public void Happy()
    {
        if (!engine.IsScreenFlip ())
            animator.SetTrigger("Happy");
        else
            animator.SetTrigger("Throw");
    }

    private void ShakeScreen()
    {
        if (shakeSound != null)
            UIAudioLibrary.PlaySound(shakeSound);
        engine.cameraSystem.GameoverShake();
    }

    public void ChangeBread()
    {
        engine.puzzleCanvas.AddNewStack();
    }

}
