using UnityEngine;

public class DisableOnGameEnd : MonoBehaviour {

    // Update is called once per frame
    void Update() {
        if (MiniGameEngine.current.gameEnded) {
            gameObject.SetActive(false);
        }
    }
}
