// Stand-in for the Flurry analytics SDK: the service is not rebuilt, and nothing is sent. An event
// is printed with its parameters.
using System.Collections.Generic;
using UnityEngine;

namespace FlurrySDK
{
	public static class Flurry
	{
		public static void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				pairs.Add(parameter.Key + "=" + parameter.Value);
			}
			Debug.Log("Flurry: event " + eventName + (pairs.Count > 0 ? " (" + string.Join(", ", pairs) + ")" : string.Empty));
		}
	}
}
