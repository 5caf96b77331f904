// Service stand-in (not the real SDK): the analytics service behind the game's AnalyticsSystem. Nothing leaves the
// machine: each event is logged with Debug.Log and kept, in order, in a public list.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn.Analytics {
	public static class AnalyticsService {
		public class Event {
			public string name;
			public Dictionary<string, object> parameters;

			public override string ToString() {
				List<string> pairs = new List<string>();
				foreach (KeyValuePair<string, object> p in parameters) {
					pairs.Add(p.Key + "=" + p.Value);
				}
				return name + " {" + string.Join(", ", pairs) + "}";
			}
		}

		// Every event sent, in order.
		public static readonly List<Event> Events = new List<Event>();

		public static void LogEvent(string name, Dictionary<string, object> parameters) {
			Event e = new Event();
			e.name = name;
			e.parameters = parameters;
			Events.Add(e);
			Debug.Log("Analytics (stand-in): " + e);
		}

		// The last event of that name, or null.
		public static Event Last(string name) {
			return Events.FindLast(e => e.name == name);
		}

		// Forgets the records, for the host's reset between tests.
		public static void ClearRecords() {
			Events.Clear();
		}
	}
}
