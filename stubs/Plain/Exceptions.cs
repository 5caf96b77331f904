// Engine stand-in (not Unity): the engine's exception types.
using System;

namespace UnityEngine {
	public class MissingComponentException : SystemException {
		public MissingComponentException() : base("A component is missing.") {
		}
	}

	public class MissingReferenceException : SystemException {
		public MissingReferenceException() : base("The object has been destroyed but you are still trying to access it.") {
		}
	}
}
