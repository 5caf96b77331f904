// The host's side of the game's scenes: engine scenes are not written, so this builds in code the objects that
// each scene holds, with the game's real classes, and registers the scenes in build order.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Launch = "Launch";

	public static void Register()
	{
		Host.RegisterScene(Launch, BuildLaunch);
	}

	// Scene 0: the persistent root, the studio logo and the pre-init objects.
	static void BuildLaunch()
	{
		GameObject root = new GameObject("GameSystem");
		root.AddComponent<GameSystem>();
		Child(root, "Systems").SetActive(false);

		GameObject splash = new GameObject("Splash");
		GameObject logo = Child(splash, "Logo");
		logo.AddComponent<CanvasGroup>();
		logo.AddComponent<Image>();
		splash.AddComponent<ValdeVelSplashScreenLogo>().logo = logo;

		GameObject warmUp = new GameObject("ShaderWarmUp");
		warmUp.SetActive(false);
		new GameObject("PreInit").AddComponent<PreInitSystem>().preinitObjects = new[] { warmUp };
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
