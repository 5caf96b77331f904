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
    }

    public void ActiveSpecial()
    {
    }

    private void ActiveSpecialForce()
    {
    }

    public void UpdateMove()
    {
    }
}
