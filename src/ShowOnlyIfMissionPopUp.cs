/*
 * Hides a particle effect on enable and shows it once the engine has ended or the mission system
 * reports a queued mission award, a queued order award or an updated sell count. After the first
 * match it stops checking until enabled again.
 */
using UnityEngine;

public class ShowOnlyIfMissionPopUp : MonoBehaviour
{
	
    public PuzzlerEngine engine;
    public ParticleSystem particleSystem;
    private bool checkFinished;

    void OnEnable()
    {
        checkFinished = false;
        particleSystem.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update ()
    {
        // Latched after the first match, so the effect stays shown.
        if (checkFinished) return;
        // With no engine assigned, the effect stays hidden.
        if (engine == null) return;
        if (engine.HasEnded() || engine.mapMissionSystem.queueAwardMission || engine.mapMissionSystem.queueAwardOrder || engine.mapMissionSystem.sellManyUpdated)
        {
            particleSystem.gameObject.SetActive(true);
            checkFinished = true;
        }
    }
}
