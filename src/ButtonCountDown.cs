/*
 * Locks the button and shows a countdown until about 6.7 seconds of real time have passed, then
 * unlocks it and shows "OK".
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCountDown : MonoBehaviour {

    public Button button;
    public Text text;
    string originalText;
    /// <summary>
    /// Set only once, when the field is initialised, so enabling the component again after the
    /// count has run out does not restart it.
    /// </summary>
    float countDown = 5;

    void OnEnable()
    {
        originalText = text.text;
        originalText = "OK";
        text.text = originalText;
        button.interactable = false;
    }

    void Update()
    {
        // Runs at 0.75 of real time, so 5 units last about 6.7 seconds.
        countDown -= Time.deltaTime * 0.75F;
        if (countDown >= 0)
        {
            // Shows the ceiling of the remaining count; for example 4.3 becomes floor(5.3), which
            // is 5, so the label steps from 5 down to 1.
            text.text = Mathf.FloorToInt(countDown + 1F).ToString();
        }
        else
        {
            button.interactable = true;
            text.text = originalText;
            this.enabled = false;
        }
    }
}
