// Engine stand-in (not Unity): the engine's exception types.
using System;

namespace UnityEngine {
	public class MissingComponentException : SystemException {
	}

	public class MissingReferenceException : SystemException {
	}
}
