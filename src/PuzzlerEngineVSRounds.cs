/*
 * Marks round wins: the first amount images get the won sprite, and images are never set back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlerEngineVSRounds : MonoBehaviour {

    public Image[] roundImages;

    public Sprite roundWonImage;

    public void SetRounds(int amount) {
        for (int i = 0; i < roundImages.Length; i++) {
            if (roundImages[i] != null && i < amount) {
                roundImages[i].sprite = roundWonImage;
            }
        }
    }
}
