// Engine stand-in (not Unity): PlayerPrefs kept in a plain text file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		/// <summary>
		/// This stub keeps the prefs in a tab-separated text file under
		/// Application.persistentDataPath. Unity keeps them in a platform store instead, such as
		/// the registry on Windows, a plist on macOS or a prefs file under the user's config folder
		/// on Linux.
		/// </summary>
		internal static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					Load();
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value ?? "";
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue) {
			return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key) {
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue) {
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			Values.Remove(key);
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		// One line a key: type, key and value, tab-separated; key and string values escaped.
		public static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Load() {
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) {
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0]) {
				case "i":
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
					break;
				case "f":
					values[key] = float.Parse(value, CultureInfo.InvariantCulture);
					break;
				default:
					values[key] = value;
					break;
				}
			}
		}

		internal static void Forget() {
			values = null;
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
	}
}
