/*
 * Steps through tutorial phases, each with a board preset string and description text. Init shows
 * phase 0 and returns its preset for the caller to load. ChangePhase resets the score and loads
 * the next preset itself. Both advance currentPhase afterwards, so GetCurrentPhase gives the
 * upcoming phase and GetPreviousPhase the one in play.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TutorialPhase {
    public bool[] allowMove;
    public bool allowHold;
    public string puzzlePreset = ",,,,";
    public string tutorialDescription = "Do this";
}

public class PuzzleTutorial : MonoBehaviour {

    public PuzzlerEngine engine;

    public Text tutorialText;

    private int currentPhase;
    public TutorialPhase[] phase;

    public TutorialPhase GetCurrentPhase() {
        if (currentPhase >= phase.Length)
            return null;

        return phase[currentPhase];
    }

    public TutorialPhase GetPreviousPhase() {
        if ((currentPhase - 1) < 0)
            return null;

        if ((currentPhase - 1) >= phase.Length)
            return null;

        return phase[currentPhase - 1];
    }

    /// <summary>
    /// Needs at least one phase, since GetCurrentPhase returns null past the end.
    /// </summary>
    public string Init() {

        if (tutorialText != null) {
            tutorialText.text = GetCurrentPhase().tutorialDescription;
        }


        string preset = GetCurrentPhase().puzzlePreset;

        currentPhase++;

        return preset;
    }

    public bool ChangePhase() {
        // Returns false once every phase has been used.
        if (currentPhase >= phase.Length)
            return false;

        engine.SetScoreNoAnimation(0);

        engine.puzzleCanvas.puzzleSaveSystem.LoadPreset(GetCurrentPhase().puzzlePreset);

        if (tutorialText != null) {
            tutorialText.text = GetCurrentPhase().tutorialDescription;
        }
        currentPhase++;
        return true;
    }
}
