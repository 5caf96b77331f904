/*
 * Deactivates its object a set number of seconds after each enable, counting down in scaled game
 * time.
 */
using UnityEngine;

public class DisableOnTime : MonoBehaviour {
    public float durationStart = 0.5f;
    private float duration = 0.5f; 

    void OnEnable()
    {
        duration = durationStart;
    }

    void Update()
    {
        duration -= Time.deltaTime;
        if(duration < 0)
        {
            gameObject.SetActive(false);
        }
    }
}
