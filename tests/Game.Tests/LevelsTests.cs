/*
 * Plays each combat level from its scene as a player would, with one seeded unit, 10 supplies, a
 * chosen LvlProgress and a saved Class3 string, then reads the HUD, tagged objects and PlayerPrefs
 * to check the win, the loss and what gets saved. Walk moves the unit through the real input path:
 * a tap on the portrait selects it, W/A/S/D pan the camera until the target sits in a middle box
 * of the screen, and a tap on that point orders the move. RunUntil and Engine.Run step the game at
 * 30 frames a second. Several tests start a level twice in a row, once to win it and once to lose
 * it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The combat levels, played from their scenes: how each kind runs and ends, and what the end saves.
public class LevelsTests
{
	const string Cop = "zCopz50z7z1z8z0z0z50z0z0";

	static System.Collections.Generic.List<string> Start(string level, string unit = Cop, int progress = 1) =>
		Play.Start(level, ("Player0", unit), ("CurrentTeam", "0z"), ("Suplies", 10), ("LvlProgress", progress), ("Class3", "zMechanicz40z5z1.5z6z0z0z40z0z0"));

	static bool Shows(string text) => Engine.Gui.Any(i => i.Text.Contains(text));
	/// <summary>
	/// The HUD objective label is the one drawn at x 360; the result is null when none was drawn,
	/// which callers handle with ?. where needed.
	/// </summary>
	static string Hud() => Engine.Gui.LastOrDefault(i => i.Kind == "label" && i.Rect.x == 360)?.Text;
	/// <summary>
	/// Takes the first Player-tagged object as the unit and throws if none exists.
	/// </summary>
	static Character Unit() => ((GameObject)Engine.Objects("Player")[0]).GetComponent<Character>();
	static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	/// <summary>
	/// Returns the condition instead of asserting it, so each caller decides whether to assert; the
	/// budget is seconds times 30 frames.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Frame();
		return done();
	}

	// As a player: select the unit on its portrait, bring the spot into view with W/A/S/D, tap it, wait until the
	// unit is there.
	static void Walk(Vector3 to)
	{
		Character unit = Unit();
		// The portrait at (48, 728) is tapped only when the unit is not already selected.
		if (!unit.Selected) Engine.Tap(48, 728);
		Vector3 p = Camera.main.WorldToScreenPoint(to);
		// WorldToScreenPoint counts y from the bottom. The point must end up inside x 40..440 and
		// y 200..560; each key pans once before the point is measured again, up to 100 keys.
		for (int i = 0; i < 100 && (p.x < 40 || p.x > 440 || p.y < 200 || p.y > 560); i++, p = Camera.main.WorldToScreenPoint(to))
			Engine.Key(p.x < 40 ? "A" : p.x > 440 ? "D" : p.y < 200 ? "S" : "W");
		// Tap counts y from the top, so the screen point's y is flipped against Screen.height.
		Engine.Tap(p.x, Screen.height - p.y);
		// Being within one unit of the spot counts as arrived; this wait is not asserted, so
		// callers check their own outcome.
		RunUntil(() => Vector3.Distance(unit.transform.position, to) < 1, 30);
	}

	[Fact]
	public void TutorialTextSlowsTimeSlidesInAndATapShowsTheNext()
	{
		Start("Level_Waves", progress: 2);
		Engine.Run(2);
		Assert.True(Shows("Hold out until every wave is cleared."));
		// While the tutorial text shows, time runs at under a tenth of normal speed.
		Assert.True(Time.timeScale < 0.1f);
		Engine.Tap(240, 300);
		Assert.True(RunUntil(() => Shows("Your squad"), 5));
		Assert.False(Shows("Hold out"));
	}

	[Fact]
	public void ASquadMemberReachingTheSurvivorUnlocksHisClass()
	{
		var log = Start("Level_Waves");
		Engine.Run(5);
		Engine.Tap(48, 728);
		// With the unit selected, this tap sends it to the survivor. Reaching him writes the
		// Class3 string into the empty Player1 slot and adds index 1 to CurrentTeam.
		Engine.Tap(353, 275);
		Assert.True(RunUntil(() => PlayerPrefs.GetString("Player1") != "", 10));
		Assert.Equal("zMechanicz40z5z1.5z6z0z0z40z0z0", PlayerPrefs.GetString("Player1"));
		Assert.Equal("0z1z", PlayerPrefs.GetString("CurrentTeam"));
		Engine.Run(5);
		// The level is then reloaded, and the new member comes in as a second clone.
		Assert.Equal("loaded Level_Waves", log[^1]);
		Assert.Equal(new[] { "Cop(Clone)", "Mechanic(Clone)" }, Engine.Objects("Player").Select(g => g.name).OrderBy(n => n));
	}

	[Fact]
	public void SupplyRunDropsSuppliesThatFlyToTheCounterAndIsWonWhenTheTimerRunsOut()
	{
		// A different unit string is seeded here; its single pick-up adds 7 supplies (10 to 17)
		// and 20 XP, as the checks below show.
		var log = Start("Level_SupplyRun", "zRunnerz40z5z1z6z0z0z40z2z0");
		Assert.True(RunUntil(() => Tagged("Supplies").Length > 0, 10));
		Engine.Frame();
		// The HUD reads as text, a colon and the time left; the number is kept to show that it
		// goes down.
		float timer = float.Parse(Hud().Split(':')[1]);
		Walk(Tagged("Supplies")[0].transform.position);
		Assert.True(RunUntil(() => PlayerPrefs.GetInt("Suplies") > 10, 3));
		Engine.Frame();
		Assert.Equal(17, PlayerPrefs.GetInt("Suplies"));
		Assert.Equal(20, Unit().Experience);
		Assert.Contains(" : 17", Engine.Gui.Select(i => i.Text));
		Assert.True(float.Parse(Hud().Split(':')[1]) < timer);
		Assert.True(RunUntil(() => Shows("Level Won"), 50));
		Assert.True(RunUntil(() => log.Contains("loaded MainBase"), 5));
		// The win raises LvlProgress from 1 to 4.
		Assert.Equal(4, PlayerPrefs.GetInt("LvlProgress"));
	}

	[Fact]
	public void FenceFixShowsEachBrokenFenceAndIsWonWhenTheSquadMendsThemAll()
	{
		Start("Level_FenceFix");
		var grid = Find<GridCheck>();
		// Waits for Nfence to reach -1; by then the HUD counts 3 of 3 fences broken.
		Assert.True(RunUntil(() => grid.Nfence == -1, 30));
		Assert.Equal("Fences: 3/3", Hud());
		// A fence under 50 health counts as broken; each one is walked to and must reach 50 within
		// ten seconds.
		foreach (Fence fence in Tagged("Fence").Select(f => f.GetComponent(typeof(Fence))).Cast<Fence>().Where(f => f.Health < 50))
		{
			Walk(fence.transform.position);
			Assert.True(RunUntil(() => fence.Health >= 50, 10));
		}
		Assert.True(RunUntil(() => Shows("Level Won"), 2));
	}

	[Fact]
	public void WhenEveryFenceIsToBreakTheyAllBreakAndTheFightBegins()
	{
		Start("Level_FenceFix");
		var grid = Find<GridCheck>();
		// Setting NumberOfFences to the count of Fence-tagged objects makes every fence break: 8
		// of 8.
		grid.NumberOfFences = Tagged("Fence").Length;
		Assert.True(RunUntil(() => grid.Nfence == -1, 90));
		Assert.Equal("Fences: 8/8", Hud());
	}

	[Fact]
	public void FenceCountsAsMendedAt50()
	{
		Start("Level_FenceFix");
		var grid = Find<GridCheck>();
		Assert.True(RunUntil(() => grid.Nfence == -1, 30));
		Fence[] broken = Tagged("Fence").Select(f => (Fence)f.GetComponent(typeof(Fence))).Where(f => f.Health < 50).ToArray();
		foreach (Fence f in broken) f.Health = 50;
		// 49.9 is just under the mark, so one fence of three still counts as broken and the level
		// is not won; at exactly 50 the win follows.
		broken[0].Health = 49.9f;
		Engine.Run(1);
		Assert.Equal("Fences: 1/3", Hud());
		Assert.False(Shows("Level Won"));
		broken[0].Health = 50;
		Engine.Run(0.5f);
		Assert.True(Shows("Level Won"));
	}

	[Fact]
	public void RescueIsWonWhenCiviliansReachTheHelicopterAndLostWhenNoneDo()
	{
		var log = Start("Level_Rescue");
		Assert.True(RunUntil(() => Tagged("PriorityTarget").Length == 2, 5));
		Engine.Run(2);
		// Takes the civilian with the greatest z; walking the unit to it must lead to a Rope
		// appearing.
		GameObject civilian = Tagged("PriorityTarget").OrderByDescending(c => c.transform.position.z).First();
		Walk(civilian.transform.position);
		Assert.True(RunUntil(() => Object.FindObjectsOfType(typeof(Rope)).Length > 0, 30));
		Assert.True(RunUntil(() => Shows("Level Won"), 60));
		Assert.True(RunUntil(() => log.Contains("loaded MainBase"), 5));
		// The won rescue raises LvlProgress from 1 to 6 and stores the Class3 string as Player1.
		Assert.Equal(6, PlayerPrefs.GetInt("LvlProgress"));
		Assert.Equal("zMechanicz40z5z1.5z6z0z0z40z0z0", PlayerPrefs.GetString("Player1"));

		// Second run: the unit is sent to (3, 0, 3) instead of a civilian, the level must be lost
		// within 90 seconds, and LvlProgress keeps the seeded 1.
		Start("Level_Rescue");
		Assert.True(RunUntil(() => Tagged("PriorityTarget").Length == 2, 5));
		Walk(new Vector3(3, 0, 3));
		Assert.True(RunUntil(() => Shows("Level Lost"), 90));
		Assert.Equal(1, PlayerPrefs.GetInt("LvlProgress"));
	}

	[Fact]
	public void DefendIsWonWhenTheWavesAreSurvivedAndLostWhenTheCratesFall()
	{
		Start("Level_Defend");
		// The HUD has two lines: targets left out of three, then the wave out of one.
		Assert.True(RunUntil(() => Hud() == "Targets: 3/3\nWave: 1/1", 10));
		Assert.True(RunUntil(() => Shows("Level Won"), 120));
		Assert.NotEmpty(Tagged("PriorityTarget"));

		Start("Level_Defend");
		Assert.True(RunUntil(() => Find<GridCheck>().done, 10));
		// Second run: the unit is sent to (2, 0, 2); the HUD must first drop to 2 of 3 targets,
		// and then the level must be lost.
		Walk(new Vector3(2, 0, 2));
		Assert.True(RunUntil(() => Hud()?.StartsWith("Targets: 2/3") == true, 120));
		Assert.True(RunUntil(() => Shows("Level Lost"), 120));
	}

	[Fact]
	public void CameraZoomsPansRotatesAndMovesWithKeysAndWheelInsideTheMap()
	{
		Start("Level_Waves");
		Engine.Run(2);
		Transform cam = Camera.main.transform;
		Vector3 p = cam.position;
		// A pinch of 200 zooms in, which lowers the camera.
		Engine.Pinch(200);
		Engine.Run(1);
		Assert.True(cam.position.y < p.y);
		p = cam.position;
		// A diagonal drag and then a vertical drag each pan the camera; a level drag across the
		// top at y 100 turns it about y.
		Engine.Drag(240, 400, 100, 300);
		Engine.Run(1);
		Assert.NotEqual(p, cam.position);
		p = cam.position;
		Engine.Drag(240, 400, 240, 300);
		Engine.Run(1);
		Assert.NotEqual(p, cam.position);
		Quaternion r = cam.rotation;
		Engine.Drag(100, 100, 300, 100);
		Engine.Run(1);
		Assert.NotEqual(r.eulerAngles.y, cam.rotation.eulerAngles.y);
		float y = cam.position.y;
		Engine.Scroll(1);
		// One scroll step raises the camera by exactly 5.
		Assert.Equal(y + 5, cam.position.y, 3);
		for (int i = 0; i < 100; i++) { Engine.Key("D"); Engine.Key("W"); }
		// A hundred presses each of D and W push towards +x and +z; the camera is held at x 32 and
		// z 28 at most.
		Assert.True(cam.position.x <= 32 && cam.position.z <= 28);
		for (int i = 0; i < 200; i++) { Engine.Key("A"); Engine.Key("S"); }
		// Two hundred presses each of A and S bring it to the lower bounds, x 0 and z -8.
		Assert.Equal(0, cam.position.x, 2);
		Assert.Equal(-8, cam.position.z, 2);
	}

	[Fact]
	public void EveryScenePlaysAMinuteWithoutAnException()
	{
		// The five menu scenes come first, followed by every level in Scenes.Levels.
		foreach (string scene in new[] { "MainMenu", "Alamanac", "Tutorial", "MainBase", "Map" }.Concat(Scenes.Levels))
		{
			// Two in the squad, Player1 saved: in the base PlayerStats.Talk has another unit to meet, and no survivor
			// waits in Level_Waves (he stands there only while Player1 is empty).
			var log = Play.Start(scene, ("Player0", Cop), ("Player1", Cop), ("CurrentTeam", "0z1z"));
			Engine.Run(60);
			// The failure message names the scene and lists its errors, so it shows which scene
			// broke.
			Assert.True(Engine.Errors.Count == 0, scene + ": " + string.Join("\n", Engine.Errors));
			// A "no scene named" line for this name would mean the scene never loaded, so a minute
			// without errors would prove nothing.
			Assert.DoesNotContain("no scene named " + scene, log);
		}
	}

	[Fact]
	public void ProfilingTestScriptsRun()
	{
		Start("Level_Waves");
		Transform test = Find<USTest>().transform;
		Vector3 p = test.position;
		Engine.Run(1);
		Assert.NotEqual(p, test.position);
		Assert.NotNull(Find<TestUnityScript>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEndSavesEachUnitInThePlayerStringAndLvlProgressOnlyRises()
	{
		// The first run starts at LvlProgress 5; winning this level must not lower it.
		Start("Level_Timed", progress: 5);
		Assert.True(RunUntil(() => Find<GridCheck>().done, 5));
		// An XP of 30 must show up in the save: the field that was 0 reads 30.
		Unit().Experience = 30;
		// Cutting the timer to half a second makes the timed level end quickly, and end as a win.
		Find<RandomLevel>().TimeBasedTimer = 0.5f;
		Assert.True(RunUntil(() => Shows("Level Won"), 3));
		// The save is read one frame after the win appears.
		Engine.Frame();
		Assert.Equal("zCopz50z7z1z8z30z0z50z0z0", PlayerPrefs.GetString("Player0"));
		Assert.Equal(5, PlayerPrefs.GetInt("LvlProgress"));

		Start("Level_Timed", progress: 2);
		Assert.True(RunUntil(() => Find<GridCheck>().done, 5));
		// Killing the only unit loses the level, and LvlProgress keeps the seeded 2.
		Unit().Health = 0;
		Assert.True(RunUntil(() => Shows("Level Lost"), 3));
		Assert.Equal(2, PlayerPrefs.GetInt("LvlProgress"));
	}

	[Fact]
	public void SuppliesAreAddedOncePerPickUp()
	{
		Start("Level_SupplyRun");
		Assert.True(RunUntil(() => Find<GridCheck>().done, 5));
		Engine.Run(2);
		var drop = Find<SpawnSuplies>();
		// With the spawner off and every existing drop destroyed, one pick-up is left, made on the
		// unit's position so it is collected at once.
		drop.enabled = false;
		foreach (GameObject s in Tagged("Supplies")) Object.Destroy(s);
		Object.Instantiate(drop.Suplies, Unit().transform.position, Quaternion.Euler(0, 0, 0));
		Engine.Run(3);
		// 10 plus the one pick-up's 5 makes 15; three more seconds must not add it again.
		Assert.Equal(15, PlayerPrefs.GetInt("Suplies"));
		Engine.Run(3);
		Assert.Equal(15, PlayerPrefs.GetInt("Suplies"));
	}
}
