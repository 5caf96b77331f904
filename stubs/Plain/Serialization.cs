// Engine stand-in (not Unity): namespace UnityEngine.Serialization, which src imports, with FormerlySerializedAsAttribute
// (data only; nothing reads it here).
using System;

namespace UnityEngine.Serialization {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public class FormerlySerializedAsAttribute : Attribute {
	}
}
