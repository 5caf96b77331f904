// Engine stand-in (not Unity): Resources returns what the host registered under a path; missing art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object {
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance) {
			if (registered.TryGetValue(path, out Object o)) {
				Object typed = Typed(o, systemTypeInstance);
				if (typed != null) {
					return typed;
				}
			}
			// Unity returns null for anything not found; here only non-art types do, and art gets
			// a cached blank.
			if (!IsArt(systemTypeInstance)) {
				return null;
			}
			string key = systemTypeInstance.Name + ":" + path;
			if (!placeholders.TryGetValue(key, out Object blank)) {
				blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
				blank.name = path.Substring(path.LastIndexOf('/') + 1);
				placeholders[key] = blank;
			}
			return blank;
		}

		public static Object[] LoadAll(string path) {
			return LoadAll(path, typeof(Object));
		}

		public static T[] LoadAll<T>(string path) where T : Object {
			List<T> found = new List<T>();
			foreach (Object o in LoadAll(path, typeof(T))) {
				found.Add((T)o);
			}
			return found.ToArray();
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			string prefix = path.TrimEnd('/') + "/";
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> kv in registered) {
				if (kv.Key == path || path.Length == 0 || kv.Key.StartsWith(prefix)) {
					Object typed = Typed(kv.Value, systemTypeInstance);
					if (typed != null) {
						found.Add(typed);
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Frees nothing and returns an already finished operation; Unity's call unloads
		/// unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation { m_Done = true };
		}

		static Object Typed(Object o, Type type) {
			if (type.IsInstanceOfType(o)) {
				return o;
			}
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) {
				return go.GetComponent(type);
			}
			return null;
		}

		static bool IsArt(Type type) {
			return type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type) || type == typeof(AudioClip);
		}

		internal static void Reset() {
			registered.Clear();
			placeholders.Clear();
		}
	}
}
