// Stand-in for Unity Analytics: an event and its parameters go to the log instead of the service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine ("Analytics " + customEventName + " {" + string.Join (", ", eventData.Select (p => p.Key + ": " + p.Value)) + "}");
		}
	}
}
