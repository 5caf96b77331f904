// Service stand-in (not the real SDK): the local-notification plugin. Nothing reaches the phone's tray: what is scheduled
// now is kept in a public list, and each call is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {
	// One scheduled notification.
	public class Notification {
		public int id;
		public TimeSpan delay;
		public string title;
		public string message;

		public override string ToString() {
			return "#" + id + " in " + delay + ": \"" + title + "\" / \"" + message + "\"";
		}
	}

	// What is scheduled now: one entry per id (sending again with an id replaces it; cancelling removes it).
	public static readonly List<Notification> Scheduled = new List<Notification>();

	public static void SendNotification(int id, TimeSpan delay, string title, string message) {
		Scheduled.RemoveAll(n => n.id == id);
		Notification note = new Notification();
		note.id = id;
		note.delay = delay;
		note.title = title;
		note.message = message;
		Scheduled.Add(note);
		Debug.Log("LocalNotification (stand-in): scheduled " + note);
	}

	public static void CancelNotification(int id) {
		int removed = Scheduled.RemoveAll(n => n.id == id);
		Debug.Log("LocalNotification (stand-in): cancelled #" + id + (removed > 0 ? "" : " (none was scheduled)"));
	}

	// The notification scheduled under that id, or null.
	public static Notification Find(int id) {
		return Scheduled.Find(n => n.id == id);
	}

	// Forgets the records, for the host's reset between tests.
	public static void ClearRecords() {
		Scheduled.Clear();
	}
}
