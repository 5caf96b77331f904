// The host's side of the game's scenes: engine scenes are not written, so this builds in code the objects that
// each scene holds, with the game's real classes, and registers the scenes in build order.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string Launch = "ComicScene";
	public const string Intro = "Intro";

	public static void Register()
	{
		Host.RegisterScene(Launch, BuildLaunch);
		Host.RegisterScene(Intro, BuildIntro);
		RegisterTemplate();
		RegisterCatalogue();
		RegisterMissions();
		RegisterRound();
		RegisterShell();
		RegisterRewards();
		RegisterVersus();
		RegisterTimed();
	}

	// Each part of the game adds its scenes, resources and objects in a file of its own.
	static partial void RegisterMissions();
	static partial void RegisterRound();
	static partial void RegisterShell();
	static partial void RegisterRewards();
	static partial void RegisterTemplate();
	static partial void RegisterVersus();
	static partial void RegisterTimed();
	static partial void LaunchShell(GameObject root);
	static partial void SystemsShell(GameObject root);
	static partial void SystemsRewards(GameObject root);
	static partial void IntroMissions(GameObject menu);
	static partial void IntroShell(GameObject menu);
	static partial void IntroRewards(GameObject menu);
	static partial void RoundShell(PuzzlerEngine engine);
	static partial void VersusShell(PuzzlerEngine[] engines);
	static partial void IntroTimed(GameObject menu);

	// Scene 0: the persistent root, the intro comic's starter and the pre-init objects (the studio logo is in "Intro").
	static void BuildLaunch()
	{
		GameObject root = new GameObject("GameSystem");
		root.AddComponent<GameSystem>();
		BuildSystems(root);
		LaunchShell(root);

		GameObject warmUp = new GameObject("ShaderWarmUp");
		warmUp.SetActive(false);
		new GameObject("PreInit").AddComponent<PreInitSystem>().preinitObjects = new[] { warmUp };
	}

	// As a designer wires a prefab: each engine-typed inspector field left empty gets a child object of its own.
	public static T Wire<T>(T component) where T : Component
	{
		for (System.Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool inspector = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
				if (!inspector)
				{
					continue;
				}
				if (f.FieldType.IsArray && f.GetValue(component) is System.Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (array.GetValue(i) as Object == null)
						{
							array.SetValue(Made(component, f.FieldType.GetElementType(), f.Name + i), i);
						}
					}
				}
				else if (f.GetValue(component) as Object == null)
				{
					Object made = Made(component, f.FieldType, f.Name);
					if (made != null)
					{
						f.SetValue(component, made);
					}
				}
			}
		}
		return component;
	}

	static Object Made(Component owner, System.Type type, string name)
	{
		if (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine"))
		{
			return null;
		}
		if (type == typeof(GameObject))
		{
			return Child(owner.gameObject, name);
		}
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
		{
			return Child(owner.gameObject, name).AddComponent(type);
		}
		return null;
	}

	// An animation event of a clip, as the clip's data holds it: the object's Animator (added if it has none) sends the
	// function once the state has played for the clip's time (state "" is the clip it plays when it is shown); the clip may show
	// an object while its state plays.
	public const float ClipTime = 0.5f;

	public static Animator ClipEvent(GameObject owner, string state, string function, object argument = null, GameObject shows = null)
	{
		Animator animator = owner.GetComponent<Animator>();
		if (animator == null)
		{
			animator = owner.AddComponent<Animator>();
		}
		Host.ClipEvent(animator, state, ClipTime, function, argument, shows);
		return animator;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
