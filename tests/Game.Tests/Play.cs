using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game at a scene, as the player does, with the given saved prefs; collects what it prints.
public static class Play
{
	/// <summary>
	/// Every test shares the static Engine and PlayerPrefs, so tests may not run in parallel.
	/// </summary>
	public static List<string> Start(string scene, params (string key, object value)[] prefs)
	{
		// With the invariant culture, saves like "1.2" parse and floats print with a dot on any
		// machine.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		var log = new List<string>();
		Engine.Reset();
		Engine.Print = log.Add;
		Engine.BuildScene = Scenes.Build;
		foreach (var (key, value) in prefs)
		{
			// Prefs are set after the reset and before the scene loads, so its start-up code reads
			// them. A value that is not an int, float or string throws InvalidCastException.
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Engine.LoadLevel(scene);
		return log;
	}
}
