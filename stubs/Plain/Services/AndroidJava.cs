// Service stand-in (not the real SDK): Unity's bridge to Android Java (AndroidJavaObject, AndroidJavaClass). There is no
// Java VM here: each call is recorded in AndroidJavaObject.Calls and logged, and answers with a placeholder.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	// One recorded call (stand-in record, not the SDK).
	public class AndroidJavaCall {
		// "new" (an object), "class" (an AndroidJavaClass), "Call", "CallStatic", "GetStatic", "Get", "SetStatic", "Set".
		public string kind;
		public string className;
		public string member;
		public object[] args;

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append(kind).Append(' ').Append(className);
			if (member != null) {
				sb.Append('.').Append(member);
			}
			if (kind != "GetStatic" && kind != "Get" && kind != "class") {
				sb.Append('(');
				for (int i = 0; i < args.Length; i++) {
					if (i > 0) {
						sb.Append(", ");
					}
					sb.Append(AndroidJavaObject.Describe(args[i]));
				}
				sb.Append(')');
			}
			return sb.ToString();
		}
	}

	public class AndroidJavaObject {
		// Every call made through any AndroidJavaObject or AndroidJavaClass, in order.
		public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

		readonly string m_ClassName;
		// What this object stands for: "new android.content.Intent()", or the call that returned it.
		readonly string m_Description;

		public AndroidJavaObject(string className, params object[] args) {
			m_ClassName = className ?? "";
			AndroidJavaCall call = Record("new", m_ClassName, null, args);
			m_Description = call.ToString();
		}

		// An object that stands for what a call returned; records nothing itself.
		internal AndroidJavaObject(string className, string description, bool placeholder) {
			m_ClassName = className ?? "";
			m_Description = description;
		}

		public override string ToString() {
			return "AndroidJavaObject<" + m_Description + ">";
		}

		internal static string Describe(object arg) {
			if (arg == null) {
				return "null";
			}
			if (arg is string s) {
				return "\"" + s + "\"";
			}
			if (arg is AndroidJavaObject o) {
				return "<" + o.m_Description + ">";
			}
			return Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static AndroidJavaCall Record(string kind, string className, string member, object[] args) {
			AndroidJavaCall call = new AndroidJavaCall();
			call.kind = kind;
			call.className = className;
			call.member = member;
			call.args = args != null ? (object[])args.Clone() : new object[0];
			Calls.Add(call);
			Debug.Log("AndroidJava (stand-in): " + call);
			return call;
		}

		// What a call answers: a placeholder object describing the call for an AndroidJavaObject/AndroidJavaClass,
		// the member's name for a string, the default value otherwise.
		static T Answer<T>(AndroidJavaCall call) {
			if (typeof(T) == typeof(AndroidJavaClass)) {
				return (T)(object)new AndroidJavaClass(call.className + "." + call.member, call.ToString(), true);
			}
			if (typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject(call.className + "." + call.member, call.ToString(), true);
			}
			if (typeof(T) == typeof(string)) {
				return (T)(object)call.member;
			}
			return default(T);
		}

		public void Call(string methodName, params object[] args) {
			Record("Call", m_ClassName, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return Answer<ReturnType>(Record("Call", m_ClassName, methodName, args));
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			return Answer<ReturnType>(Record("CallStatic", m_ClassName, methodName, args));
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return Answer<FieldType>(Record("GetStatic", m_ClassName, fieldName, null));
		}

		// Stand-in (not the SDK): forgets the records, for the host's reset between tests.
		public static void ClearRecords() {
			Calls.Clear();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, "class " + className, true) {
			Record("class", className ?? "", null, null);
		}

		internal AndroidJavaClass(string className, string description, bool placeholder) : base(className, description, placeholder) {
		}
	}
}
