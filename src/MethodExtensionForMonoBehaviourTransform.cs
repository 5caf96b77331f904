/*
 * Extension that returns the component's existing T and adds one to its GameObject only when none
 * is found, so repeated calls add no duplicates.
 */
using UnityEngine;

public static class MethodExtensionForMonoBehaviourTransform {
	/// <summary>
	/// Gets or add a component. Usage example:
	/// BoxCollider box = transform.GetOrAddComponent<BoxCollider>();
	/// </summary>
	public static T GetOrAddComponent<T>(this Component child) where T : Component {
		T result = child.GetComponent<T>();
		if (result == null) 
		{
			result = child.gameObject.AddComponent<T>();
		}
		return result;
	}
}
