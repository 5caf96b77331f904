// Engine stand-in (not Unity): the object registry, lifecycle messages, coroutines, Instantiate's copy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	internal static class Engine {
		internal static bool buildingAsset;
		internal static int deferActivation;
		internal static readonly List<Exception> exceptions = new List<Exception>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static string activeScene = "";
		internal static int activeSceneIndex = -1;
		static string pendingScene;
		static AsyncOperation pendingOperation;

		class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				go.m_Destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invocations.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			exceptions.Clear();
			scenes.Clear();
			activeScene = "";
			activeSceneIndex = -1;
			pendingScene = null;
			pendingOperation = null;
			deferActivation = 0;
			buildingAsset = false;
		}

		internal static void Register(GameObject go) {
			if (!go.m_IsAsset) {
				objects.Add(go);
			}
		}

		internal static void Attach(GameObject go, Component c) {
			c.m_GameObject = go;
			go.m_Components.Add(c);
		}

		internal static List<GameObject> AllObjects() {
			return objects.FindAll(go => !go.m_Destroyed);
		}

		internal static List<GameObject> Roots() {
			return objects.FindAll(go => !go.m_Destroyed && go.m_Transform.m_Parent == null);
		}

		internal static IEnumerable<Object> FindActive(Type type) {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					yield return go;
					continue;
				}
				foreach (Component c in go.m_Components.ToArray()) {
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) {
						yield return c;
					}
				}
			}
		}

		// Components

		internal static Component AddComponent(GameObject go, Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (type == typeof(RectTransform)) {
					return MakeRectTransform(go);
				}
				return go.m_Transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
					if (t != null && go.GetComponent(t) == null) {
						AddComponent(go, t);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			InitFields(c, 0);
			Attach(go, c);
			if (deferActivation == 0 && go.activeInHierarchy) {
				Activate(c);
			}
			return c;
		}

		static RectTransform MakeRectTransform(GameObject go) {
			if (go.m_Transform is RectTransform rt) {
				return rt;
			}
			Transform old = go.m_Transform;
			rt = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) {
				old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			}
			foreach (Transform child in old.m_Children) {
				child.m_Parent = rt;
				rt.m_Children.Add(child);
			}
			rt.m_GameObject = go;
			go.m_Components[go.m_Components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
			return rt;
		}

		// Lifecycle

		static void Activate(Component c) {
			if (c is Animator animator && animator.isActiveAndEnabled && !c.m_Destroyed) {
				animator.Activated();
			}
			if (!(c is MonoBehaviour mb) || c.m_Destroyed) {
				return;
			}
			if (!mb.m_Awoken) {
				mb.m_Awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.m_Enabled && !mb.m_EnabledCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) {
				mb.m_EnabledCalled = true;
				Call(mb, "OnEnable", null);
			}
		}

		static void Deactivate(Component c) {
			if (c is Animator animator) {
				animator.Deactivated();
			}
			if (c is MonoBehaviour mb && mb.m_EnabledCalled) {
				mb.m_EnabledCalled = false;
				Call(mb, "OnDisable", null);
			}
		}

		internal static void ActivateHierarchy(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.m_Components.ToArray()) {
				if (go.activeInHierarchy) {
					Activate(c);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
				ActivateHierarchy(child.gameObject);
			}
		}

		static void DeactivateHierarchy(GameObject go) {
			foreach (Component c in go.m_Components.ToArray()) {
				Deactivate(c);
				if (c is MonoBehaviour mb) {
					StopCoroutines(mb, co => true);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
				DeactivateHierarchy(child.gameObject);
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive) {
			bool now = go.activeInHierarchy;
			if (now == wasActive) {
				return;
			}
			if (now) {
				if (deferActivation == 0) {
					ActivateHierarchy(go);
				}
			} else {
				DeactivateHierarchy(go);
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if (b.m_GameObject == null || !b.gameObject.activeInHierarchy || deferActivation > 0) {
				return;
			}
			if (b.m_Enabled) {
				Activate(b);
			} else {
				Deactivate(b);
			}
		}

		internal static void ActivateAll() {
			foreach (GameObject root in Roots()) {
				ActivateHierarchy(root);
			}
		}

		// Messages

		internal static MethodInfo FindMethod(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
				if (found != null) {
					break;
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Call(Component c, string name, object arg) {
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) {
				return false;
			}
			object result = Invoke(c, m, arg);
			if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) {
				StartCoroutine(mb, routine, null);
			}
			return true;
		}

		internal static object CallMethod(Component c, string name, object arg, bool logMissing) {
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) {
				if (logMissing) {
					Debug.LogError("Method " + name + " not found on " + c.GetType().Name);
				}
				return null;
			}
			return Invoke(c, m, arg);
		}

		static object Invoke(Component c, MethodInfo m, object arg) {
			try {
				return m.Invoke(m.IsStatic ? null : c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Report(Exception e) {
			exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static bool SendMessage(GameObject go, string name, object arg) {
			if (!go.activeInHierarchy) {
				return false;
			}
			bool received = false;
			foreach (Component c in go.m_Components.ToArray()) {
				if (c is MonoBehaviour && !c.m_Destroyed && Call(c, name, arg)) {
					received = true;
				}
			}
			return received;
		}

		// Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c) {
			c.lastStep = Time.frameCount;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more || c.done) {
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator nested) {
				y = StartCoroutine(c.owner, nested, null);
			}
			if (y is WaitForSeconds w) {
				c.resumeAt = Time.time + w.m_Seconds;
			}
			c.waitingFor = y;
		}

		static bool Ready(Coroutine c, bool endOfFrame) {
			object w = c.waitingFor;
			if (endOfFrame) {
				// WaitForEndOfFrame resumes here right after LateUpdate with nothing rendered,
				// while Unity resumes it after the frame has been rendered.
				return w is WaitForEndOfFrame;
			}
			if (w is WaitForEndOfFrame || c.lastStep == Time.frameCount) {
				return false;
			}
			if (w is WaitForSeconds) {
				return Time.time >= c.resumeAt;
			}
			if (w is Coroutine nested) {
				return nested.done;
			}
			if (w is AsyncOperation op) {
				return op.isDone;
			}
			return true;
		}

		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && c.owner && Ready(c, endOfFrame)) {
					Step(c);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner == (object)owner && match(c)) {
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) {
			invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method) {
			invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvocations() {
			foreach (Invocation i in invocations.ToArray()) {
				if (!invocations.Contains(i) || Time.time < i.due) {
					continue;
				}
				if (!i.owner) {
					invocations.Remove(i);
					continue;
				}
				invocations.Remove(i);
				CallMethod(i.owner, i.method, null, true);
			}
		}

		// The frame

		internal static void Frame(float dt) {
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled) {
					mb.m_Started = true;
					Call(mb, "Start", null);
				}
			}
			// FixedUpdate and the physics step run exactly once per frame here, whatever dt is,
			// while Unity runs them zero or more times per frame at its fixed timestep.
			Broadcast("FixedUpdate");
			Physics.Step();
			Broadcast("Update");
			Animator.UpdateAll(Time.deltaTime);
			RunInvocations();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			EndOfFrame();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.m_Components) {
						if (c is MonoBehaviour mb) {
							list.Add(mb);
						}
					}
				}
			}
			return list;
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.m_Started && mb.isActiveAndEnabled && FindMethod(mb.GetType(), message) != null) {
					Call(mb, message, null);
				}
			}
		}

		internal static void EndOfFrame() {
			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray()) {
				if (Time.time >= d.Key) {
					delayedDestroys.Remove(d);
					destroyQueue.Add(d.Value);
				}
			}
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				LoadSceneNow(scene);
				// The asynchronous load finishes within this single end of frame here, while Unity
				// spreads it over later frames as the game keeps running.
				op.m_Done = true;
			}
		}

		// Destroy

		internal static void Destroy(Object o, float t) {
			if (t > 0f) {
				delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, o));
			} else if (!o.m_DestroyPending) {
				o.m_DestroyPending = true;
				destroyQueue.Add(o);
			}
		}

		internal static void DestroyNow(Object o) {
			if (o.m_Destroyed) {
				return;
			}
			if (o is GameObject go) {
				if (go.activeInHierarchy) {
					DeactivateHierarchy(go);
				}
				DestroyTree(go);
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null) {
					parent.m_Children.Remove(go.m_Transform);
				}
			} else if (o is Component c && !(o is Transform)) {
				if (c.gameObject.activeInHierarchy) {
					Deactivate(c);
				}
				TearDown(c);
				c.gameObject.m_Components.Remove(c);
			} else if (!(o is Component)) {
				o.m_Destroyed = true;
			}
		}

		static void DestroyTree(GameObject go) {
			foreach (Component c in go.m_Components.ToArray()) {
				TearDown(c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
				DestroyTree(child.gameObject);
			}
			go.m_Destroyed = true;
			objects.Remove(go);
		}

		// A script's end: its coroutines and invokes stop, then OnDestroy if it ever woke.
		static void TearDown(Component c) {
			if (c is MonoBehaviour mb) {
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
				if (mb.m_Awoken) {
					Call(mb, "OnDestroy", null);
				}
			}
			c.m_Destroyed = true;
		}

		// Scenes

		internal static AsyncOperation RequestScene(string name) {
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		internal static string SceneName(int index) {
			return index >= 0 && index < scenes.Count ? scenes[index].Key : "";
		}

		internal static void LoadSceneNow(string name) {
			// A name missing from the scene list still destroys the current roots and builds
			// nothing here, while Unity refuses to load a scene absent from the build settings and
			// keeps the current one.
			foreach (GameObject root in Roots()) {
				if (!root.m_DontDestroyOnLoad) {
					DestroyNow(root);
				}
			}
			activeScene = name;
			activeSceneIndex = scenes.FindIndex(s => s.Key == name);
			Time.LevelLoaded();
			Build(activeSceneIndex >= 0 ? scenes[activeSceneIndex].Value : null);
		}

		internal static void Build(Action builder) {
			deferActivation++;
			try {
				builder?.Invoke();
			} finally {
				deferActivation--;
			}
			if (deferActivation == 0) {
				ActivateAll();
			}
		}

		// Serialized fields: a new component's are filled as Unity's serializer leaves them; Instantiate copies them

		static bool Serialized(FieldInfo f) {
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !f.IsLiteral
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool SerializableClass(Type t) {
			return t.IsClass && !t.IsAbstract && (t.IsDefined(typeof(SerializableAttribute), false) || typeof(Events.UnityEventBase).IsAssignableFrom(t))
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System.");
		}

		static bool IsList(Type t) {
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (Serialized(f)) {
						yield return f;
					}
				}
			}
		}

		internal static void InitFields(object o, int depth) {
			foreach (FieldInfo f in Fields(o.GetType())) {
				if (f.GetValue(o) != null) {
					continue;
				}
				Type t = f.FieldType;
				if (t == typeof(string)) {
					f.SetValue(o, "");
				} else if (t.IsArray && t.GetArrayRank() == 1) {
					f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				} else if (IsList(t)) {
					f.SetValue(o, Activator.CreateInstance(t));
				} else if (depth < 7 && SerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
					object inner = Activator.CreateInstance(t, true);
					InitFields(inner, depth + 1);
					f.SetValue(o, inner);
				}
			}
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (FieldInfo f in Fields(from.GetType())) {
				object v = CloneValue(f.GetValue(from), map, depth);
				if (v != Skip) {
					f.SetValue(to, v);
				}
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null || v is string || v is ValueType) {
				return v;
			}
			if (v is Object o) {
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsArray) {
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = CloneValue(a.GetValue(i), map, depth);
					copy.SetValue(e == Skip ? null : e, i);
				}
				return copy;
			}
			if (IsList(t)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) {
					object c = CloneValue(e, map, depth);
					list.Add(c == Skip ? null : c);
				}
				return list;
			}
			// Past depth 7 the value is skipped, so the copy keeps whatever its constructor gave
			// that field, while Unity copies nested data down to depth 10.
			if (depth < 7 && SerializableClass(t)) {
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) {
					copy = ctor.Invoke(null);
				}
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return Skip;
		}

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Action<Transform> place) {
			if (!original) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, asset, new Dictionary<Object, Object>(), 0);
				asset.m_Name = original.m_Name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			deferActivation++;
			GameObject copy;
			try {
				copy = CloneTree(source, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) {
					CopyFields(p.Key, p.Value, map, 0);
				}
				copy.m_Name = source.m_Name + "(Clone)";
				if (parent != null) {
					copy.m_Transform.SetParent(parent, worldSpace);
				}
				place?.Invoke(copy.m_Transform);
			} finally {
				deferActivation--;
				buildingAsset = wasAsset;
			}
			if (deferActivation == 0) {
				ActivateHierarchy(copy);
			}
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(source.m_Name);
			if (source.m_Transform is RectTransform) {
				MakeRectTransform(go);
			}
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform st = source.m_Transform;
			Transform t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null) {
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[source] = go;
			map[st] = t;
			pairs.Add(new KeyValuePair<Component, Component>(st, t));
			foreach (Component c in source.m_Components) {
				if (c is Transform || c.m_Destroyed) {
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.m_Children) {
				if (!child.m_Destroyed) {
					CloneTree(child.gameObject, t, map, pairs);
				}
			}
			return go;
		}
	}
}
