/*
 * Plays the tutorial and wave levels with saved squads and checks how units move, fight, level up
 * and die. Touch gestures and taps go through Engine, and the latest label text shows which
 * tutorial step is active. Progress and saved prefs are read back at the end. The other tests
 * reuse the tutorial scene and reposition or edit its single unit and zombie.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial, a wave level and the rules of units and paths they rest on.
public class UnitsTests
{
	/// <summary>
	/// Saves are 'z'-separated fields; after Split('z') the wave test reads field 6, which is "0"
	/// in both strings, as the saved XP.
	/// </summary>
	const string Cop = "zCopz50z7z1z8z0z0z50z0z0", Redneck = "zRedneckz35z9z1.2z10z0z0z35z0z0";

	/// <summary>
	/// The last label drawn is the current prompt, so each step of the tutorial is checked before
	/// the gesture that answers it.
	/// </summary>
	static string Said() => Engine.Gui.Last(i => i.Kind == "label").Text;
	static Character Unit() => GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
	static Zombie TheZombie() => GameObject.FindGameObjectWithTag("Enemy").GetComponent<Zombie>();

	// The tutorial's zombie, woken where it stands.
	static Zombie Wake(Vector3 position, float moveSpeed)
	{
		Zombie z = TheZombie();
		z.transform.position = position;
		z.MoveSpeed = moveSpeed;
		// Enabling the zombie lets it act; its position and speed are set first so it starts where
		// the test wants it.
		z.enabled = true;
		return z;
	}

	[Theory]
	[InlineData(Cop)]
	[InlineData("zRunnerz25z7z0.5z8z0z0z25z0z0")]
	[InlineData(Redneck)]
	public void TheTutorialTeachesEachStartingClassAndLoadsTheBase(string save)
	{
		var log = Play.Start("Tutorial", ("Player0", save), ("CurrentTeam", "0z"));
		Engine.Run(2);
		Assert.StartsWith("Pinch", Said());
		Engine.Pinch(-300);
		Engine.Run(1);
		Assert.StartsWith("Swipe along the bar", Said());
		Engine.Drag(40, 740, 440, 740, 4);
		Engine.Run(1);
		Assert.StartsWith("Swipe with one finger", Said());
		Engine.Drag(40, 150, 440, 650, 4);
		Engine.Run(4);
		Assert.StartsWith("Tap your survivor", Said());
		Engine.Tap(240, 357);
		Engine.Run(0.5f);
		Assert.StartsWith("Tap the marked spot", Said());
		Engine.Tap(347, 209);
		Engine.Run(7);
		// The unit must end exactly on the tapped spot, with no leftover offset from its walk.
		Assert.Equal(new Vector3(12, 0, 14), Unit().transform.position);
		Assert.StartsWith("A zombie!", Said());
		Engine.Run(10);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		// Clearing the tutorial's one zombie pays the unit 20 Experience.
		Assert.Equal(20, Unit().Experience);
		Assert.StartsWith("Well done", Said());
		Engine.Tap(240, 291);
		Engine.Tap(381, 117);
		Engine.Run(6);
		Assert.Equal(1, PlayerPrefs.GetInt("LvlProgress"));
		Assert.Contains("loaded MainBase", log);
	}

	[Fact]
	public void APathAroundAnObstacleStepsOneCellAtATimeToTheTargetCell()
	{
		Play.Start("Tutorial", ("Player0", Cop));
		// The tutorial's wall with two sides: a cup open to the south, the walker inside it, the target beyond it.
		Scenes.Obstacle("Left", new Vector3(8, 0, 10), new Vector3(0.2f, 1, 4));
		Scenes.Obstacle("Right", new Vector3(14, 0, 10), new Vector3(0.2f, 1, 4));
		Engine.Run(1);
		GridCheck grid = (GridCheck)Object.FindObjectOfType(typeof(GridCheck));
		GameObject walker = Scenes.Obj("Walker", new Vector3(11, 0, 9));
		var search = (PathFind)walker.AddComponent(typeof(PathFind));
		search.Target = new Vector3(11.3f, 0, 15.2f);
		// A single frame must be enough for the search to finish.
		Engine.Frame();
		Assert.True(search.Done);
		Vector3[] path = search.path;
		Assert.Equal(new Vector3(11, 0, 9), path[0]);
		// The target (11.3, 0, 15.2) is reached at its cell (11, 0, 15), not at the exact point.
		Assert.Equal(new Vector3(11, 0, 15), path[^1]);
		for (int i = 1; i < path.Length; i++)
		{
			float step = Vector3.Distance(path[i - 1], path[i]);
			// The range 0.9 to 1.5 allows straight steps of 1 and diagonal steps of about 1.41, so
			// no step may skip a cell.
			Assert.InRange(step, 0.9f, 1.5f);
			Assert.False(grid.GridList[grid.GetN(path[i])], "a blocked cell on the path: " + path[i]);
		}
	}

	[Fact]
	public void AUnitHitsOnlyAnEnemyWithinItsRange()
	{
		Play.Start("Tutorial", ("Player0", Cop));
		Engine.Run(2);
		Zombie z = Wake(new Vector3(10, 0, 18.5f), 0);
		Engine.Run(3);
		// At z 18.5 with speed 0 the zombie stays out of reach, and three seconds leave its health
		// at 30.
		Assert.Equal(30, z.health);
		z.transform.position = new Vector3(10, 0, 17.5f);
		Engine.Run(1.5f);
		// Moved one unit closer, it is in range and drops from 30 to 16 within 1.5 seconds.
		Assert.Equal(16, z.health);
	}

	[Fact]
	public void AKillEarnsTheZombiesExpAndTheRankRisesAtTheThreshold()
	{
		Play.Start("Tutorial", ("Player0", Cop));
		Engine.Run(2);
		Character c = Unit();
		c.Experience = 80;
		Zombie z = Wake(new Vector3(10, 0, 14), 0);
		z.health = 7;
		Engine.Run(1);
		Assert.True(z == null);
		// The kill pays 20, taking 80 to 100, which is enough for level 1.
		Assert.Equal(100, c.Experience);
		Assert.Equal(1, c.Level);
		c.Experience = 199;
		c.LevelUp();
		// At 199, one short of 200, LevelUp leaves the level at 1.
		Assert.Equal(1, c.Level);
	}

	[Fact]
	public void ZombiesStandingOnEachOtherArePushedApart()
	{
		Play.Start("Tutorial", ("Player0", Cop));
		Engine.Run(1);
		Zombie z = TheZombie();
		GameObject other = (GameObject)Object.Instantiate(z.gameObject, z.transform.position, z.transform.rotation);
		Engine.Run(1);
		// The clone starts exactly on the original; any separation over 0.01 shows they were
		// pushed apart.
		Assert.True(Vector3.Distance(z.transform.position, other.transform.position) > 0.01f);
	}

	[Fact]
	public void AZombieWhoseTargetsAreAllDownLooksForAnotherWithoutAnError()
	{
		Play.Start("Tutorial", ("Player0", Cop));
		Engine.Run(2);
		Zombie z = Wake(new Vector3(22, 0, 22), 1);
		Engine.Run(1);
		Unit().enabled = false;
		// With its only target disabled, the zombie must look for another over the next second
		// without logging an error.
		z.Timer = 9;
		Engine.Run(1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AWaveLevelIsWonByASquadThatClearsTheWavesAndTheirXPIsSaved()
	{
		var log = Play.Start("Level_Waves", ("Player0", Cop), ("Player1", Redneck), ("CurrentTeam", "0z1z"), ("LvlProgress", 3));
		Engine.Run(6);
		Engine.Tap(48, 728);
		Engine.Run(0.5f);
		Vector3 to = new Vector3(11, 0, 10), p = Camera.main.WorldToScreenPoint(to);
		// WorldToScreenPoint measures y from the bottom of the screen, so it is flipped for Tap.
		Engine.Tap(p.x, Screen.height - p.y);
		Engine.Run(6);
		Assert.Equal(to, Unit().transform.position);
		Assert.Contains(Engine.Gui, i => i.Text == "Wave: 0/1");
		bool won = false;
		// Polls for up to 60 seconds until MainBase loads; won is kept across iterations because
		// the label may be gone before then.
		for (int i = 0; i < 120 && !log.Contains("loaded MainBase"); i++)
		{
			Engine.Run(0.5f);
			won |= Engine.Gui.Any(g => g.Text == "Level Won");
		}
		Assert.True(won);
		Assert.Contains("loaded MainBase", log);
		Assert.True(int.Parse(PlayerPrefs.GetString("Player0").Split('z')[6]) > 0);
		Assert.True(int.Parse(PlayerPrefs.GetString("Player1").Split('z')[6]) > 0);
	}

	[Fact]
	public void ADeadUnitIsSwitchedOffAndTheLevelIsLostWithTheLast()
	{
		// Player1 saved: no survivor waits in the level, so the Cop is the only one alive.
		var log = Play.Start("Level_Waves", ("Player0", Cop), ("Player1", Redneck), ("CurrentTeam", "0z"), ("LvlProgress", 3));
		Engine.Run(6);
		Character c = Unit();
		c.Selected = true;
		c.Health = 0;
		// One frame at zero health must be enough to mark the unit dead, disable it and clear its
		// selection.
		Engine.Frame();
		Assert.True(c.Dead);
		Assert.False(c.enabled);
		Assert.False(c.Selected);
		Engine.Run(2);
		Assert.Contains(Engine.Gui, g => g.Text == "Level Lost");
	}

	[Fact]
	public void TappingAnEmptyPortraitSlotSelectsNobody()
	{
		Play.Start("Level_Waves", ("Player0", Cop), ("Player1", Redneck), ("CurrentTeam", "0z"), ("LvlProgress", 3));
		Engine.Run(6);
		// With CurrentTeam "0z" only the Cop is in the level, so the slot at x 144 holds no
		// survivor.
		Engine.Tap(144, 728);
		Engine.Run(0.5f);
		Assert.False(Unit().Selected);
	}
}
