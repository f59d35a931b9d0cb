using UnityEngine;
using Xunit;

public class LoadingTests
{
	static LoadingScript LoadFrom(string level)
	{
		var loading = (LoadingScript)Object.Instantiate(Scenes.Loading(), Vector3.zero, Quaternion.Euler(0, 0, 0));
		loading.Level = level;
		return loading;
	}

	[Fact]
	public void EveryFifthLevelLoadAsksTheAdPluginForAVideoFirst()
	{
		// Seeded at 3, so the first load makes 4 and the second load is the one that asks for the
		// ad.
		var log = Play.Start("MainMenu", ("Nloads", 3));
		LoadFrom("CarMission");
		Engine.Frame();
		Assert.Equal(4, PlayerPrefs.GetInt("Nloads"));
		Assert.DoesNotContain(log, l => l.StartsWith("ad:"));
		int loads = log.FindAll(l => l.EndsWith("CarMission")).Count;
		Assert.Equal(1, loads);

		LoadFrom("CarMission");
		Engine.Frame();
		Assert.Contains(log, l => l.StartsWith("ad: a video was asked for"));
		Assert.Equal(0, PlayerPrefs.GetInt("Nloads"));
		Assert.Equal(loads, log.FindAll(l => l.EndsWith("CarMission")).Count);
		Engine.Frame();
		Assert.Equal(loads + 1, log.FindAll(l => l.EndsWith("CarMission")).Count);
	}

	[Fact]
	public void MenuScenesLoadWithoutCountingTowardsTheAd()
	{
		var log = Play.Start("MainMenu", ("Nloads", 4));
		LoadFrom("MainMenu");
		Engine.Frame();
		Assert.Equal("loaded MainMenu", log[^1]);
		Assert.Equal(4, PlayerPrefs.GetInt("Nloads"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
