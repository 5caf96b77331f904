/*
 * On start, fills the versus splash images with the idle frames of both chosen characters: the
 * first character in slots 0 and 2, the second in slots 1 and 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSSplashCharacters : MonoBehaviour
{
    public Image[] characters = new Image[2];

    void Start()
    {
        characters[0].sprite = AssetList.Instance.VersusUserCharacter_1.frameIdle;
        characters[1].sprite = AssetList.Instance.VersusUserCharacter_2.frameIdle;

        characters[2].sprite = AssetList.Instance.VersusUserCharacter_1.frameIdle;
        characters[3].sprite = AssetList.Instance.VersusUserCharacter_2.frameIdle;
    }
}
