// Stands in for the Google Analytics plug-in (GoogleAnalytics): it writes what it is given to the log.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics Instance;
	public static readonly List<string> Logged = new List<string>();

	void Awake() { Instance = this; }

	public void LogScreen(string title) { Write("Screen: " + title); }

	public void LogEvent(string category, string action, string label, long value)
	{
		Write("Event: " + category + " | " + action + " | " + label + " | " + value);
	}

	static void Write(string line)
	{
		Logged.Add(line);
		Debug.Log("GoogleAnalytics " + line);
	}
}
