using UnityEngine;
using UnityEngine.UI;

public class CustomerAttackSystem : MonoBehaviour {

    public PuzzlerEngine engine;
    public Text text;

    private bool activateASpecial;
    private bool disable = true;
    private int countDownTillSpecialAdd = 10;

    public PuzzleSpecialMove customerAttack;

    void Update()
    {
        disable = engine.HasEnded();
        if (disable || !activateASpecial)
            return;

        // WAIT until every combo, popup and super is over
        if (engine.puzzleCanvas.runningCombo > 0 || engine.comboPopupSystem.IsPopupVisible() || engine.puzzleCanvas.IsSpecialActivated())
            return;

        ActiveSpecialForce();
    }

    public void ActiveSpecial()
    {
        activateASpecial = true;
    }

    private void ActiveSpecialForce()
    {
        activateASpecial = false;
        customerAttack.Activate();
    }

    // One move less till the customer attacks; at 0 the attack is queued and the count starts over.
    public void UpdateMove()
    {
        if (disable)
            return;

        countDownTillSpecialAdd--;
        if (countDownTillSpecialAdd <= 0)
        {
            countDownTillSpecialAdd = 10;
            ActiveSpecial();
        }
        text.text = countDownTillSpecialAdd.ToString();
    }
}
