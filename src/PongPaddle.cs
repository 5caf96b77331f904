using UnityEngine;

public class PongPaddle : MonoBehaviour {
    // The far paddle: a ball that hits it is sent back toward -z (BounceAtCollideTemplate).
    public bool secondPaddle;
}
