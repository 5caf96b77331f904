/*
 * Keeps one notification object alive across scene loads, and holds a static flag for showing the
 * daily bonus. When no instance is set, the Instance getter and Awake both adopt the first copy
 * found in the scene, rename it and mark it DontDestroyOnLoad. When an instance is already set,
 * they destroy the game objects of every other copy, so a copy brought in by a newly loaded scene
 * removes itself.
 */
using UnityEngine;

public class NotificationBridgeApple : MonoBehaviour
{
    public static bool displayDailyBonusFromNotification = false;
    #region Singleton
    protected static NotificationBridgeApple instance = null;
    /// <summary>
    /// The constructor is protected because Unity creates the component itself.
    /// </summary>
    protected NotificationBridgeApple()
    {
    }
    public static NotificationBridgeApple Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<NotificationBridgeApple>();
                instance.gameObject.name = "[Notification System]";
                DontDestroyOnLoad(instance.gameObject);
            }
            else
            {
                // Each access scans the whole scene for copies and destroys their entire game
                // objects, not just the component.
                NotificationBridgeApple[] otherInstance = Object.FindObjectsOfType<NotificationBridgeApple>();
                foreach (var e in otherInstance)
                {
                    if (instance != e)
                    {
                        Destroy(e.gameObject);
                    }
                }
            }
            return instance;
        }
    }
    #endregion
    void Awake()
    {
        if (instance == null)
        {
            instance = Object.FindObjectOfType<NotificationBridgeApple>();
            instance.gameObject.name = "[Notification System]";
            DontDestroyOnLoad(instance.gameObject);
        }
        else
        {
            NotificationBridgeApple[] otherInstance = Object.FindObjectsOfType<NotificationBridgeApple>();
            foreach (var e in otherInstance)
            {
                if (instance != e)
                {
                    Destroy(e.gameObject);
                }
            }
        }
    }
    void Update()
    {

    }
}
