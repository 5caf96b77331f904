using UnityEngine;
using UnityEngine.UI;

public class CinematicSystem : MonoBehaviour {
    public string NextScene = "Lift";
    public void Skip() 
    {//to avoid error when entering scene from console on ingamehud, added if check if sceneswitchanimation instance doesnt exist, then just change directly to nextScene.
        if (SceneSwitchAnimation.Instance == null)
        {
            Application.LoadLevel(NextScene);
        }
        else
        {
            SceneSwitchAnimation.Instance.animate = false;
            SceneSwitchAnimation.Instance.ChangeScene(NextScene, 1);
    }
}
}
