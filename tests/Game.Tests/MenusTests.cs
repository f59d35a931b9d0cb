/*
 * Drives the main menu, new game, continue, almanac, base, map and link buttons through taps,
 * drags, keys and button presses. Each check covers what the scene shows, what it logs and what it
 * saves to PlayerPrefs. Each test starts one scene with Play.Start and seeds only the prefs it
 * needs; OpenMenu waits out the title screen and presses Start first. Base and Map build squads
 * from the Cop and Mechanic strings, and the rank and ability tests compare whole save strings to
 * see which fields change and how many supplies are paid.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The menu, new game, continue, almanac, base, unlock, map and links, and the rules they rest on.
public class MenusTests
{
	const string Cop = "zCopz50z7z1z8z0z0z50z0z0", Mechanic = "zMechanicz15z5z1z6z0z0z15z0z0";

	static bool Shows(string text) => Engine.Gui.Exists(i => i.Text == text);
	static int Count(string name) => Engine.Objects().FindAll(g => g.name == name).Count;

	static void OpenMenu()
	{
		Engine.Run(2);
		Assert.True(Engine.Press("Start"));
		// Each stage change is given a second and a half before the GUI is read.
		Engine.Run(1.5f);
	}

	[Fact]
	public void MainMenuShowsItsStagesSavesTheVolumeBarsAndEscapeQuits()
	{
		Play.Start("MainMenu");
		OpenMenu();
		Engine.Press("Options");
		Engine.Run(1.5f);
		Assert.True(Shows("Music Volume") && Shows("SFX Volume"));
		// Dragging the two bars to the left lowers both volumes; the saved values must fall in the
		// ranges below.
		Engine.Drag(360, 240, 180, 240);
		Engine.Drag(360, 400, 300, 400);
		Assert.InRange(PlayerPrefs.GetFloat("MusicVolume"), 0.2f, 0.35f);
		Assert.InRange(PlayerPrefs.GetFloat("SFXVolume"), 0.7f, 0.8f);
		Engine.Press("Back");
		Engine.Run(1.5f);
		Engine.Press("Credits");
		Engine.Run(1.5f);
		Assert.Contains(Engine.Gui, i => i.Text.StartsWith("A BriroDor Games Creation"));
		Engine.Press("Back");
		Engine.Run(1.5f);
		Assert.True(Shows("New Game"));
		// On the main menu Escape asks to quit, unlike in the almanac below.
		Engine.Key("Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void NewGameBrowsesTheClassesAndBeginsAFreshSaveAndTheTutorial()
	{
		// A Player1 and 99 supplies are seeded to show that New Game clears them, while Class3 is
		// kept.
		var log = Play.Start("MainMenu", ("Player1", Mechanic), ("Suplies", 99));
		OpenMenu();
		Engine.Press("New Game");
		Engine.Run(1.5f);
		Assert.True(Shows("Cop") && Shows("Health: 50"));
		// RightArrow and a leftward drag each step to the next class: Cop, then Runner, then
		// Redneck.
		Engine.Key("RightArrow");
		Assert.True(Shows("Runner") && Shows("Attack Speed: 0.5"));
		Engine.Drag(400, 300, 100, 300);
		Assert.True(Shows("Redneck") && Shows("Range: 10"));
		Engine.Press("Begin");
		Engine.Run(2);
		Assert.Contains("loaded Tutorial", log);
		// Begin saves the shown class as Player0, with a one-unit team, 0 supplies and LvlProgress
		// 1.
		Assert.Equal("zRedneckz35z9z1.2z10z0z0z35z0z0", PlayerPrefs.GetString("Player0"));
		Assert.Equal("", PlayerPrefs.GetString("Player1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Suplies"));
		Assert.Equal(1, PlayerPrefs.GetInt("LvlProgress"));
		Assert.Equal("0z", PlayerPrefs.GetString("CurrentTeam"));
		Assert.Equal(Mechanic, PlayerPrefs.GetString("Class3"));
	}

	[Fact]
	public void ContinueLoadsTheBaseOnlyWithASave()
	{
		var log = Play.Start("MainMenu");
		OpenMenu();
		Engine.Press("Continue");
		Engine.Run(1.5f);
		// With no Player0 saved, Continue does not load the base.
		Assert.DoesNotContain("loaded MainBase", log);
		PlayerPrefs.SetString("Player0", Cop);
		Engine.Press("Continue");
		Engine.Run(1);
		Assert.Equal("loaded MainBase", log[^1]);
		Engine.Press("Go To Menu");
		Engine.Run(1);
		Assert.Equal("loaded MainMenu", log[^1]);
	}

	[Fact]
	public void TheAlmanacBrowsesCharactersAndZombiesAndGoesBack()
	{
		var log = Play.Start("MainMenu");
		OpenMenu();
		Engine.Press("Store");
		Engine.Run(1.5f);
		Assert.Equal("loaded Alamanac", log[^1]);
		Assert.True(Shows("Cop"));
		// A rightward drag moves to the Runner page and its description.
		Engine.Drag(100, 300, 400, 300);
		Assert.True(Shows("Runner") && Shows("Quick on his feet; finds more supplies on a run."));
		Engine.Press("Zombies");
		Engine.Run(1);
		Assert.True(Shows("Walker"));
		Engine.Press("Players");
		Engine.Run(1);
		Assert.True(Shows("Cop"));
		Engine.Press("Back");
		Engine.Run(1);
		Assert.Equal("loaded MainMenu", log[^1]);
	}

	[Fact]
	public void EscapeInTheAlmanacGoesToTheMenu()
	{
		var log = Play.Start("Alamanac");
		Engine.Run(1);
		Engine.Key("Escape");
		Engine.Run(0.5f);
		Assert.Equal("loaded MainMenu", log[^1]);
		// Escape here only goes back to the menu and never requests a quit.
		Assert.False(Engine.QuitRequested);
	}

	static List<string> Base(int supplies, string player0 = Cop) =>
		Play.Start("MainBase", ("Player0", player0), ("Player1", Mechanic), ("CurrentTeam", "0z1z"), ("Suplies", supplies));

	static void TapAbility(string texture)
	{
		// Uses the last item drawn with that texture name. x is held at 0 when the sheet is partly
		// off screen, and the tap lands 10 to the right of its corner and 60 below it.
		Rect b = Engine.Gui.FindLast(i => i.Text == texture).Rect;
		Engine.Tap(Mathf.Max(b.x, 0) + 10, b.y + 60);
	}

	[Fact]
	public void TheBaseShowsTheSquadAndTheSheetWhereRanksAndAbilitiesAreSaved()
	{
		var log = Base(60);
		Engine.Run(1);
		Assert.True(Shows("Rank 0") && Shows(" : 60"));
		// One supply model is spawned per supply: 60 supplies give 60 models.
		Assert.Equal(60, Count("SupliesModel(Clone)"));
		Engine.Tap(432, 728);
		Engine.Run(0.5f);
		Assert.True(Shows("Rank 0"));
		Vector3 start = GameObject.FindGameObjectsWithTag("Player")[0].transform.position;
		Engine.Tap(240, 728);
		Engine.Run(0.5f);
		Assert.True(Shows("Cop") && Shows("Rank:0") && Shows("XP: 0/100") && Shows("Health: 50.0"));
		// Buying a rank costs 50 supplies: 60 leaves 10, and the rank goes from 0 to 1.
		Engine.Tap(360, 740);
		Engine.Run(0.5f);
		Assert.True(Shows("Rank:1"));
		Assert.Equal(10, PlayerPrefs.GetInt("Suplies"));
		// A leftward drag lasting one second slides the sheet over to the abilities.
		Engine.Drag(420, 300, 60, 300, 1);
		Engine.Run(3);
		TapAbility("ability1-0");
		// After the rank and the ability, two fields of the Cop string change from 0 to 1.
		Assert.Equal("zCopz50z7z1z8z0z1z50z1z0", PlayerPrefs.GetString("Player0"));
		Engine.Press("Back");
		Engine.Run(4);
		Assert.True(Shows("Rank 1"));
		// The unit has walked away from where it first stood.
		Assert.NotEqual(start, GameObject.FindGameObjectsWithTag("Player")[0].transform.position);
		// A tap at the top centre loads the map.
		Engine.Tap(240, 72);
		Engine.Run(0.5f);
		Assert.Equal("loaded Map", log[^1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARankCostsFiftySuppliesAndTheNextAbilityWaitsForRankFive()
	{
		// Rank 4 with one ability, and 49 supplies, one short of the next rank.
		Base(49, "zCopz50z7z1z8z0z4z50z1z0");
		Engine.Run(1);
		Engine.Tap(240, 728);
		Engine.Run(0.5f);
		Engine.Tap(360, 740);
		Engine.Drag(420, 300, 60, 300, 1);
		Engine.Run(3);
		TapAbility("ability1-1");
		// Nothing is bought: the string and the supplies are unchanged, and ability 1-1 stays
		// locked below rank 5.
		Assert.Equal("zCopz50z7z1z8z0z4z50z1z0", PlayerPrefs.GetString("Player0"));
		Assert.Equal(49, PlayerPrefs.GetInt("Suplies"));
		PlayerPrefs.SetInt("Suplies", 50);
		Engine.Drag(60, 300, 420, 300, 1);
		Engine.Run(3);
		Engine.Tap(360, 740);
		Engine.Drag(420, 300, 60, 300, 1);
		Engine.Run(3);
		TapAbility("ability1-1");
		// With 50 supplies, rank 5 is bought (50 to 0) and then the next ability: the rank field
		// goes from 4 to 5 and the ability field from 1 to 2.
		Assert.Equal("zCopz50z7z1z8z0z5z50z2z0", PlayerPrefs.GetString("Player0"));
		Assert.Equal(0, PlayerPrefs.GetInt("Suplies"));
	}

	[Fact]
	public void ABaseUnitWhoseNextAItargetIsTheCellItStandsOnIdlesThenWalksOnToAnother()
	{
		Play.Start("MainBase", ("Player0", Cop), ("CurrentTeam", "0z"));
		Engine.Run(1);
		var unit = (PlayerStats)Object.FindObjectOfType(typeof(PlayerStats));
		GameObject[] targets = GameObject.FindGameObjectsWithTag("AItarget");
		// Standing on its only target makes the unit's next target the cell it already stands on.
		unit.transform.position = targets[0].transform.position;
		unit.TargetList = new[] { targets[0] };
		// Runs for at least 5 seconds after the load and stops once Target is cleared, six seconds
		// at most.
		for (int i = 0; i < 30 * 6 && (Time.timeSinceLevelLoad < 5 || unit.Target != null); i++) Engine.Frame();
		Assert.True(unit.Target == null);
		unit.TargetList = new[] { targets[1] };
		// Given a new list, the unit must get within 0.5 of the other target inside 40 seconds.
		for (int i = 0; i < 30 * 40 && Vector3.Distance(unit.transform.position, targets[1].transform.position) > 0.5f; i++) Engine.Frame();
		Assert.InRange(Vector3.Distance(unit.transform.position, targets[1].transform.position), 0, 0.5f);
	}

	static List<string> Map(int supplies, int squad, string team, params (string, object)[] more)
	{
		var prefs = new List<(string, object)>(more) { ("Suplies", supplies), ("CurrentTeam", team) };
		// Even indexes get Cop and odd ones Mechanic: a squad of 3 is Cop, Mechanic, Cop.
		for (int i = 0; i < squad; i++) prefs.Add(("Player" + i, i % 2 == 0 ? Cop : Mechanic));
		var log = Play.Start("Map", prefs.ToArray());
		Engine.Run(1);
		return log;
	}

	static void PickLevel(float x, float y)
	{
		Engine.Tap(x, y);
		Engine.Run(1.5f);
	}

	[Fact]
	public void TheMapShowsALevelThenTheSquadSelectAndPaysToGo()
	{
		var log = Map(25, 3, "0z");
		PickLevel(240, 546);
		Assert.True(Shows("The Crossroads") && Shows("Supply Cost:10\nStay alive until the clock runs out."));
		Engine.Press("Go");
		Engine.Run(2);
		// Three items are drawn along the top, as many as the saved units.
		Assert.Equal(3, Engine.Gui.FindAll(i => i.Kind == "repeat" && i.Rect.y < 10).Count);
		Engine.Drag(144, 40, 144, 300);
		Engine.Drag(144, 560, 60, 40);
		Engine.Press("Go");
		Engine.Run(0.5f);
		// The level costs 10, so 25 supplies leave 15.
		Assert.Equal(15, PlayerPrefs.GetInt("Suplies"));
		// After the two drags the team holds 0, 2 and 1, in that order.
		Assert.Equal("0z2z1z", PlayerPrefs.GetString("CurrentTeam"));
		Assert.EndsWith("Level_Timed", log.FindLast(l => l.Contains("Level_")));
	}

	[Fact]
	public void ALevelIsPaidForOnceAndShortSuppliesShowWhatItNeedsUntilBack()
	{
		var log = Map(5, 1, "0z");
		PickLevel(131, 235);
		// 5 supplies are short of this level's 30, so no Go button is drawn.
		Assert.True(Shows("Need 30 Supplies"));
		Assert.False(Shows("Go"));
		Engine.Press("Back");
		Engine.Run(1.5f);
		Assert.False(Shows("Need 30 Supplies"));
		Engine.Press("Back");
		Engine.Run(0.5f);
		Assert.Equal("loaded MainBase", log[^1]);
		// A Level_Timed pref of 1 marks the level as paid, so going again costs nothing and
		// supplies stay at 5.
		Map(5, 1, "0z", ("Level_Timed", 1));
		PickLevel(240, 546);
		Engine.Press("Go");
		Engine.Run(2);
		Engine.Press("Go");
		Engine.Run(0.5f);
		Assert.Equal(5, PlayerPrefs.GetInt("Suplies"));
	}

	[Fact]
	public void AtMostFiveGoIntoTheTeam()
	{
		// Seven saved units, five of them already in the team.
		Map(0, 7, "0z1z2z3z4z");
		PickLevel(121, 595);
		Engine.Press("Go");
		Engine.Run(2);
		Engine.Drag(48, 650, 48, 40);
		Assert.Equal(5, Engine.Gui.FindAll(i => i.Kind == "repeat" && i.Rect.y < 10).Count);
		Engine.Drag(144, 40, 144, 300);
		Engine.Drag(48, 650, 48, 40);
		Engine.Press("Go");
		Engine.Run(0.5f);
		// The team stays capped at five: unit 1 is out and unit 5 is in.
		Assert.Equal("0z2z3z4z5z", PlayerPrefs.GetString("CurrentTeam"));
	}

	[Fact]
	public void TheMapCameraPansAndStaysInsideTheMap()
	{
		Map(0, 1, "0z");
		Transform cam = Camera.main.transform;
		Engine.Drag(240, 400, 240, 300);
		Engine.Run(2);
		Assert.True(cam.position.z < 5);
		Engine.Drag(240, 400, 100, 300);
		Engine.Run(2);
		Assert.True(cam.position.x > 8 && cam.position.z < 5);
		for (int i = 0; i < 5; i++) Engine.Drag(100, 300, 470, 600, 0.2f);
		Engine.Run(2);
		// Five long diagonal drags push the camera into a corner, where it is held at (-10, 30,
		// 20).
		Assert.Equal((-10f, 30f, 20f), (cam.position.x, cam.position.y, cam.position.z));
	}

	[Fact]
	public void TheAdBannerTheSocialLinkAndATutorialTextsStoreButtonOpenTheirPages()
	{
		// The banner, the social link and the tutorial's store button each log an OpenURL line
		// with their page.
		var log = Play.Start("MainMenu");
		Engine.Tap(240, 444);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.LanvoVo.GGA", log);
		Engine.Run(2);
		Engine.Tap(240, 740);
		Assert.Equal("OpenURL https://social.example/NorthwindPlays", log[^1]);
		log = Play.Start("Level_Timed", ("Player0", Cop), ("CurrentTeam", "0z"), ("LvlProgress", 3));
		Engine.Run(2);
		Assert.True(Engine.Press("Go To The Store"));
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.tutorialgame&hl=en_GB", log[^1]);
	}
}
