using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for the analytics service: records the game's events and screens in the log.
/// </summary>
public static class AnalyticsManager
{
	public static void LogEvent(string name, Dictionary<string, object> parameters = null)
	{
		string line = "[Analytics] " + name;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, object> parameter in parameters)
				line += " " + parameter.Key + "=" + parameter.Value;
		}
		Debug.Log(line);
	}

	public static void LogScreen(string name)
	{
		Debug.Log("[Analytics] screen " + name);
	}
}
