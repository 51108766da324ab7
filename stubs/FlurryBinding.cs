// Stand-in for the Flurry analytics plug-in's binding: each event is kept with its parameters and
// printed, in place of being sent to the analytics service.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryBinding
{
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		Debug.Log("Flurry: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
