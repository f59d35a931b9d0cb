/*
 * Drives the car mission from its scene as a player would, and checks what the end menus show and
 * what PlayerPrefs keeps. Start seeds a one-unit squad, LvlProgress 3 and 5 supplies, and any
 * extra prefs are appended to those. Drive and Dodge steer for the player: each frame Dodge reads
 * where the hit boxes are and picks a lane key, so a trip can last long enough to reach the end
 * menu or the special mission. Until caps every wait at 1800 frames, a minute at 30 frames a
 * second, and fails the test if the condition never holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The car mission and its special mission, played from the player's scene with seed 1, as a user steers it.
public class CarTests
{
	/// <summary>
	/// Save string of the only seeded unit; the retry test expects it back unchanged after a bad
	/// end.
	/// </summary>
	const string Cop = "zCopz50z7z1z8z0z0z50z0z0";

	static List<string> Start(params (string, object)[] more) =>
		Play.Start("CarMission", new (string, object)[] { ("Player0", Cop), ("CurrentTeam", "0z"), ("LvlProgress", 3), ("Suplies", 5) }.Concat(more).ToArray());

	/// <summary>
	/// Looked up again on each use, so after a scene reload it finds the controller of the new
	/// scene.
	/// </summary>
	static CarMission_GameController Game => (CarMission_GameController)UnityEngine.Object.FindObjectOfType(typeof(CarMission_GameController));
	static float CarX => Game.Player.transform.position.x;
	/// <summary>
	/// Takes the most recent label whose text starts with the prefix; Last throws if no such label
	/// was drawn.
	/// </summary>
	static string Label(string start) => Engine.Gui.Last(i => i.Kind == "label" && i.Text.StartsWith(start)).Text;

	// Plays on until the condition holds (a minute at most).
	static void Until(Func<bool> done)
	{
		for (int f = 0; f < 1800 && !done(); f++) Engine.Frame();
		Assert.True(done());
	}

	// Drives for a while; when dodging, a hit box coming up in the car's lane sends it to a clear lane (A / D).
	static void Drive(float seconds, bool dodge)
	{
		// Thirty frames stand for a second; a key press also takes one step of this budget,
		// through the extra f++.
		for (int f = 0; f < seconds * 30; f++)
		{
			string key = dodge ? Dodge() : null;
			if (key == null) Engine.Frame();
			else { Engine.Key(key); f++; }
		}
	}

	static string Dodge()
	{
		CarMission_GameController g = Game;
		// Returns no key while the game is over, while MoveTimer is not zero, or before the
		// camera's start animation check is set; the caller then just steps a frame.
		if (g.GameOver || g.MoveTimer != 0 || g.CameraScript == null || !g.CameraScript.StartAnimationCheck) return null;
		var boxes = Engine.Objects().Where(o => o.name == "HitBox").Select(o => o.transform.position).ToList();
		// Lanes sit at x -1, 0 and 1, so rounding gives the car's lane even in the middle of a
		// move: x 0.4 gives lane 0.
		int lane = Mathf.RoundToInt(CarX);
		// A box blocks a lane when its x is within 0.6 of the lane's centre and its z lies
		// strictly between near and far.
		bool Blocked(int l, float near, float far) => boxes.Any(p => Math.Abs(p.x - l) < 0.6f && p.z > near && p.z < far);
		// Only a box 0.3 to 4.5 ahead in z sets off a dodge, but the lane moved into must be clear
		// over the wider band -1 to 6, so the car never cuts in beside or just behind a box.
		if (!Blocked(lane, 0.3f, 4.5f)) return null;
		// The left lane is tried first, and a lane outside -1..1 is skipped. Example: from lane -1
		// only lane 0 is tried, and "d" is returned if it is clear.
		foreach (int l in new[] { lane - 1, lane + 1 })
			if (l >= -1 && l <= 1 && !Blocked(l, -1, 6)) return l < lane ? "a" : "d";
		// With both neighbours blocked no key is sent and the car stays in its lane.
		return null;
	}

	[Fact]
	public void TheTripsEndAddsTheBonusXpToEverySavedUnitRaisesLvlProgressAndLoadsTheBase()
	{
		// A second unit is seeded so the test can see the bonus reach a unit other than the first.
		var log = Start(("Player1", "zRunnerz40z5z1z7z30z1z40z0z0z"));
		// 41 seconds of dodging must be enough to reach the trip's end and bring up the end menu.
		Drive(41, dodge: true);
		Assert.True(Game.EndGameMenu);
		Assert.Equal("Bonus XP: 25", Label("Bonus XP: "));
		Assert.Equal(" : 9", Label(" : "));
		// The end menu loads the base on its own; the test only waits.
		Engine.Run(14);
		Assert.Equal("loaded MainBase", log[^1]);
		// Each save string changes in a single field, raised by the 25 bonus: 0 becomes 25 for the
		// first unit and 30 becomes 55 for the second.
		Assert.Equal("zCopz50z7z1z8z25z0z50z0z0z", PlayerPrefs.GetString("Player0"));
		Assert.Equal("zRunnerz40z5z1z7z55z1z40z0z0z", PlayerPrefs.GetString("Player1"));
		// LvlProgress goes from the seeded 3 to 8.
		Assert.Equal(8, PlayerPrefs.GetInt("LvlProgress"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACrashWithoutTheSpecialMissionIsTheBadEndAndRetryDrivesAgain()
	{
		// No lane is ever changed here, so the car crashes within 12 seconds and this crash must
		// bring up the bad-end menu.
		var log = Start();
		Engine.Run(12);
		Assert.True(Game.BadEndGameMenu);
		Engine.Run(11);
		Assert.Contains(Engine.Gui, i => i.Kind == "button" && i.Text == "Main Base");
		Assert.True(Engine.Press("Retry"));
		Engine.Frame();
		// Retry reloads the same scene, so CarMission is logged as loaded twice: once from Start
		// and once now.
		Assert.Equal(2, log.Count(l => l == "loaded CarMission"));
		Assert.False(Game.GameOver);
		// A bad end writes nothing back: the unit string is still the seeded one.
		Assert.Equal(Cop, PlayerPrefs.GetString("Player0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASwipeOrTheArrowKeysChangeLaneButNeverOffTheRoad()
	{
		Start();
		Engine.Run(6);
		// A swipe from x 300 to x 100 goes left and moves the car from the middle lane to -1.
		Engine.Drag(300, 400, 100, 400);
		Engine.Run(0.5f);
		Assert.Equal(-1, CarX);
		// Left arrow from the leftmost lane leaves the car at -1, so the lane is held on the road.
		Engine.Key("LeftArrow");
		Engine.Run(0.5f);
		Assert.Equal(-1, CarX);
		Engine.Key("d");
		Engine.Run(0.5f);
		Assert.Equal(0, CarX);
	}

	[Fact]
	public void TheSpecialMissionHoldsOutThirtySecondsThenTheDriveGoesOnAndItComesOnlyOnceATrip()
	{
		Start();
		// After ten seconds of dodging the car is left to crash; the checks below need that crash
		// to start the special mission.
		Drive(10, dodge: true);
		Until(() => Game.GameOver);
		Engine.Run(6);
		Assert.True(Game.SpecialMission);
		// The squad appears as clones: one saved unit gives exactly one Cop clone.
		Assert.Single(Engine.Objects("Player"), g => g.name == "Cop(Clone)");
		Engine.Run(3);
		Assert.Single(Engine.Objects("Turret"));
		Assert.Single(Engine.Objects("AtackableTargets"));
		// The label reads "Timer:" followed by the number, and Substring(6) drops those six
		// characters.
		int before = int.Parse(Label("Timer:").Substring(6));
		Engine.Run(10);
		// Ten seconds should take about ten off the timer; the range 9 to 11 allows for frame
		// rounding.
		Assert.InRange(before - int.Parse(Label("Timer:").Substring(6)), 9, 11);
		Assert.Empty(Engine.Errors);

		// The frames after the squad is removed throw in Zombie.getTarget (first-commit code, as in Unity).
		Until(() => !Game.GameOver);
		// Once the special mission is over the drive resumes: the turret and the squad are gone,
		// Speed is back at 10 and the car camera script is on the main camera again.
		Assert.Empty(Engine.Objects("Turret"));
		Assert.Equal(10, Game.Speed);
		Assert.NotNull(Camera.main.GetComponent<CarMission_Camera>());
		Assert.Empty(Engine.Objects("Player"));

		// With seed 1 this next crash draws over 70: only PlayedSpecialMission keeps it a bad end.
		Drive(10, dodge: true);
		Until(() => Game.GameOver);
		Engine.Frame();
		// The trip has had its one special mission, so this crash ends in the bad-end menu
		// instead.
		Assert.True(Game.BadEndGameMenu);
		Assert.False(Game.SpecialMission);
	}

	[Fact]
	public void ASquadWipedOutInTheSpecialMissionLosesTheTripAndTheBaseLoads()
	{
		var log = Start();
		Drive(10, dodge: true);
		Until(() => Game.GameOver);
		// Waits until the special mission has spawned the squad; before that there is no
		// Player-tagged unit to kill.
		Until(() => ((Car_SpecialMissionControl)UnityEngine.Object.FindObjectOfType(typeof(Car_SpecialMissionControl))).SpawnDone);
		// Setting the only unit's health to zero wipes out the squad.
		Engine.Objects("Player")[0].GetComponent<Character>().Health = 0;
		Until(() => Engine.Gui.Any(i => i.Text == "Level Lost"));
		Until(() => log[^1] == "loaded MainBase");
		// A lost trip leaves LvlProgress at the seeded 3.
		Assert.Equal(3, PlayerPrefs.GetInt("LvlProgress"));
		Assert.Empty(Engine.Errors);
	}
}
