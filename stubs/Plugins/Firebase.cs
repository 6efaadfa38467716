// Stand-in for Firebase Analytics: events are recorded in Events, not sent anywhere.
using System.Collections.Generic;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static readonly List<string> Events = new List<string>();

		public static void LogEvent(string name) { Events.Add(name); }
	}
}
