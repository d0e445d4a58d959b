// Stand-in for the analytics plug-in: a screen's name is logged.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void LogScreen(string name)
	{
		Debug.Log("Analytics: " + name);
	}
}
