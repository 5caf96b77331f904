/*
 * Scrolls three clouds left at fixed per-frame amounts (1/80, 1/70 and 1/90 units, not scaled by
 * deltaTime). Each cloud that reaches x = -14 wraps to x = 14 with its y and z kept. The clouds
 * array needs at least three entries.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour {
    public GameObject[] clouds = new GameObject[3];

    void Update() {
        UpdateClouds();
    }

    void UpdateClouds() {
        clouds[0].transform.position += Vector3.left / 80;
        clouds[1].transform.position += Vector3.left / 70;
        clouds[2].transform.position += Vector3.left / 90;
        for (int i = 0; i < clouds.Length; ++i) {
            if (clouds[i].transform.position.x <= -14) {
                clouds[i].transform.position = new Vector3(14, clouds[i].transform.position.y, clouds[i].transform.position.z);
            }
        }
    }
}
