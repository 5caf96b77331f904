// Engine stand-in (not Unity): namespace UnityEngine.Serialization and FormerlySerializedAsAttribute (data only; nothing reads it here).
using System;

namespace UnityEngine.Serialization {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public class FormerlySerializedAsAttribute : Attribute {
		readonly string m_OldName;

		public FormerlySerializedAsAttribute(string oldName) {
			m_OldName = oldName;
		}

		public string oldName {
			get { return m_OldName; }
		}
	}
}
