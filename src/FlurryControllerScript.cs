/*
 * Passes analytics events, either bare or with one key and value, to the Flurry SDK through a
 * single instance; a later copy destroys its own object on Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands the game's analytics events on to Flurry.
/// </summary>
public class FlurryControllerScript : MonoBehaviour
{
	public static FlurryControllerScript instance { get; private set; }

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	public void LogEvent(string eventName)
	{
		// An event without parameters is still sent with a dictionary, an empty one.
		FlurrySDK.Flurry.LogEvent(eventName, new Dictionary<string, string>());
	}

	public void LogEventWithParameters(string eventName, string key, string value)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(key, value);
		FlurrySDK.Flurry.LogEvent(eventName, parameters);
	}
}
