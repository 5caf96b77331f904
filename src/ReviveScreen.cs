/*
 * Points the static current at the most recently constructed instance and holds a link to an
 * EndScreen.
 */
using UnityEngine;

public class ReviveScreen : MonoBehaviour {
	public static ReviveScreen current;
	public EndScreen endScreen;

	public ReviveScreen() {
		current = this;
	}
}
