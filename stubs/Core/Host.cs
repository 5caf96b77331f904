// Engine stand-in (not Unity): the host, doing what the Unity player does around the scripts. The example and
// the tests use it; the game's own code never calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Host {
		public const float FrameTime = 1f / 30f;

		// Exceptions thrown by the scripts during messages, coroutines and invokes (logged, as Unity does).
		public static List<Exception> Exceptions {
			get { return Engine.exceptions; }
		}

		public static string ActiveScene {
			get { return Engine.activeScene; }
		}

		// The device the game runs on (Application.platform): a Linux player unless a test or the example chooses
		// another; a reset goes back to Linux.
		public static RuntimePlatform Platform {
			get { return Application.hostPlatform; }
			set { Application.hostPlatform = value; }
		}

		// A fresh install: an empty world, no saved data, the game's static state as at a first launch.
		public static void Reset() {
			Engine.Reset();
			ResetGameStatics();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Application.quitRequested = false;
			Application.hostPlatform = RuntimePlatform.LinuxPlayer;
			EventSystem.ResetAll();
			StandInRecords.Clear();
			StandIn.Ads.AdNetwork.ClearRecords();
			StandIn.Analytics.AnalyticsService.ClearRecords();
			UnityEngine.Purchasing.Billing.ClearRecords();
			if (File.Exists(PlayerPrefs.FilePath)) {
				File.Delete(PlayerPrefs.FilePath);
			}
			PlayerPrefs.Forget();
		}

		// The app is closed and launched again: saved data stays, the world, the game's static state and its banner go.
		public static void Restart() {
			Quit();
			List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>(Engine.scenes);
			Dictionary<string, Object> resources = new Dictionary<string, Object>(Resources.registered);
			Engine.Reset();
			ResetGameStatics();
			Engine.scenes.AddRange(scenes);
			foreach (KeyValuePair<string, Object> kv in resources) {
				Resources.registered[kv.Key] = kv.Value;
			}
			Time.Reset();
			Input.Reset();
			StandIn.Ads.AdNetwork.bannerVisible = false;
			PlayerPrefs.Forget();
		}

		// As the player quits: OnApplicationQuit to every object, then each is disabled and destroyed, then PlayerPrefs are saved.
		public static void Quit() {
			foreach (GameObject go in Engine.AllObjects()) {
				Engine.SendMessage(go, "OnApplicationQuit", null);
			}
			foreach (GameObject root in Engine.Roots()) {
				Engine.DestroyNow(root);
			}
			PlayerPrefs.Save();
		}

		public static void Pause(bool paused) {
			foreach (GameObject go in Engine.AllObjects()) {
				Engine.SendMessage(go, "OnApplicationPause", paused);
			}
		}

		static void ResetGameStatics() {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				if (assembly.GetName().Name != "Assembly-CSharp") {
					continue;
				}
				foreach (Type type in assembly.GetTypes()) {
					if (type.ContainsGenericParameters || type.Name.StartsWith("<")) {
						continue;
					}
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly) {
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
						}
					}
					RerunTypeInitializer(type);
				}
			}
		}

		// Reflection's TypeInitializer.Invoke does not run a static constructor again; a direct call does.
		static void RerunTypeInitializer(Type type) {
			if (type.TypeInitializer == null) {
				return;
			}
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}

		// Scenes, in build order (index 0 first), and resources. A scene's builder makes its objects in code.
		public static void RegisterScene(string name, Action builder) {
			Engine.scenes.RemoveAll(s => s.Key == name);
			Engine.scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		public static void RegisterResource(string path, Object asset) {
			Resources.registered[path] = asset;
		}

		// A prefab: objects made inside build are assets (not in the scene, no messages) until instantiated.
		public static GameObject Prefab(Func<GameObject> build) {
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try {
				return build();
			} finally {
				Engine.buildingAsset = was;
			}
		}

		// An event wired in the inspector: the call is part of the object's data, so Instantiate copies it. An argument is
		// the inspector's constant for a method with one parameter.
		public static void Persist(UnityEngine.Events.UnityEventBase unityEvent, Object target, string methodName, object argument = null) {
			unityEvent.AddPersistentCall(target, methodName, argument);
		}

		// An animation event on a clip of the animator's state ("" is the state it enters when it becomes active): once the
		// state has played for time seconds, the function is sent to the animator's object, as a clip's event is. The clip shows
		// the object shows (if any) while the state plays.
		public static void ClipEvent(Animator animator, string state, float time, string function, object argument = null, GameObject shows = null) {
			animator.AddClipEvent(new ClipEvent { state = state, time = time, function = function, argument = argument, shows = shows });
		}

		public static void LoadScene(string name) {
			Engine.LoadSceneNow(name);
		}

		public static void Frame() {
			Engine.Frame(FrameTime);
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Engine.Frame(FrameTime);
			}
		}

		public static void Run(float seconds) {
			Frames(Mathf.CeilToInt(seconds / FrameTime));
		}

		// Input for the next frame(s).
		public static void Key(KeyCode key, bool pressed) {
			Input.SetKey(key, pressed);
		}

		// A press of the left button sends OnMouseDown to the object of the collider under the pointer (the nearest that a ray
		// from a camera through the pointer hits), as Unity does.
		public static void Mouse(bool pressed, Vector3 position, int button = 0) {
			bool press = pressed && button == 0 && !Input.GetMouseButton(0);
			Input.SetMouse(button, pressed, position);
			if (!press) {
				return;
			}
			foreach (Camera camera in Camera.allCameras) {
				if (Physics.Raycast(camera.ScreenPointToRay(position), out RaycastHit hit)) {
					Engine.SendMessage(hit.collider.gameObject, "OnMouseDown", null);
					return;
				}
			}
		}

		public static void Touches(params Touch[] touches) {
			Input.touchList = new List<Touch>(touches);
		}

		// Pointer events as the event system delivers them: to the nearest object up the hierarchy that handles them.
		public static void PointerDown(GameObject target) {
			Execute<IPointerDownHandler>(target, h => h.OnPointerDown(Pointer()));
			Engine.SendMessage(target, "OnMouseDown", null);
		}

		public static void PointerUp(GameObject target) {
			Execute<IPointerUpHandler>(target, h => h.OnPointerUp(Pointer()));
			Engine.SendMessage(target, "OnMouseUp", null);
		}

		public static void Click(GameObject target) {
			PointerDown(target);
			PointerUp(target);
			Execute<IPointerClickHandler>(target, h => h.OnPointerClick(Pointer()));
			Selectable s = Nearest<Selectable>(target);
			if (s is Button b) {
				b.InternalClick();
			} else if (s is Toggle t) {
				t.InternalClick();
			}
			Engine.SendMessage(target, "OnMouseUpAsButton", null);
		}

		// A drag of target, from where it stands, onto dropOn (or, with no dropOn, to position): begin, drag, a frame with the
		// pointer held there, drop, end.
		public static void Drag(GameObject target, GameObject dropOn, Vector2 position = default(Vector2)) {
			PointerEventData data = Pointer();
			data.pressPosition = target.transform.position;
			data.position = dropOn != null ? (Vector2)dropOn.transform.position : position;
			data.delta = data.position - data.pressPosition;
			Input.SetMouse(0, true, data.position);
			Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
			Execute<IDragHandler>(target, h => h.OnDrag(data));
			Frame();
			if (dropOn != null) {
				Execute<IDropHandler>(dropOn, h => h.OnDrop(data));
			}
			Input.SetMouse(0, false, data.position);
			Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
		}

		static PointerEventData Pointer() {
			return new PointerEventData(EventSystem.current);
		}

		static T Nearest<T>(GameObject target) where T : class {
			for (Transform t = target.transform; t != null; t = t.parent) {
				foreach (Component c in t.gameObject.m_Components.ToArray()) {
					if (c is T found && (!(c is Behaviour b) || b.isActiveAndEnabled)) {
						return found;
					}
				}
			}
			return null;
		}

		static void Execute<T>(GameObject target, Action<T> call) where T : class {
			for (Transform t = target.transform; t != null; t = t.parent) {
				bool handled = false;
				foreach (Component c in t.gameObject.m_Components.ToArray()) {
					if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) {
						handled = true;
						try {
							call(handler);
						} catch (Exception e) {
							Engine.Report(e);
						}
					}
				}
				if (handled) {
					return;
				}
			}
		}
	}
}
