// The six combat levels, one of each kind PlayerSpawner and GridCheck support: waves, timed, supply run, fence fix,
// civilian rescue and defend. Each holds what every level holds (Level) and the parts its kind uses; between them
// they also hold the decor and effect scripts.
using UnityEngine;

public static partial class Scenes
{
	// The squad comes in here; the camera starts right where it shows the spawner, so its first look ends at once.
	static readonly Vector3 LevelStart = new Vector3(16, 0, 6);

	// Arrays, camera, ground, grid, the level's kind, the level root with the PlayerSpawner, the car with GoToMap,
	// obstacles and the level's tutorial texts (two, the second shown after the first).
	static GridCheck Level(int lvl, RandomLevel kind, string title, string text)
	{
		ArraysObject(lvl);
		// LevelCamera pitches down 63.4 degrees, whose tangent is about 2, so from 20 up and 10
		// back the view's centre meets the ground at LevelStart itself.
		Camera cam = LevelCamera(LevelStart + new Vector3(0, 20, -10));
		Add<CameraTargetPos>(Obj("CameraTarget", cam.transform.position, "Untagged", cam.transform));
		Terrain();
		GameObject g = Obj("Grid", Vector3.zero);
		GridCheck grid = Grid(g);
		Add<GetObjectsAndCombine>(g);

		// The spawner is a child of a "Level" root at the origin, while its own world position is
		// LevelStart.
		PlayerSpawner s = Squad(Obj("PlayerSpawner", LevelStart, "Untagged", Obj("Level", Vector3.zero).transform));
		s.Wave = Tex2s("wave", 8);
		s.SupliesWord = En("Supplies");
		// Hint is set to two strings here rather than through En.
		s.Hint = new[] { "Tap a portrait to select a survivor, then tap the ground to send them there.", "Double tap a portrait to find that survivor." };

		// The car sits at (20, 0, 4) with its box centred at half height; its GoToMap starts
		// disabled.
		GameObject car = Obstacle("Car", LevelStart + new Vector3(4, 0, -2), new Vector3(2, 1.5f, 3));
		Add<PopUpScript>(car).IsCar = true;
		var end = Add<GoToMap>(car);
		end.LoadingAnimation = Loading();
		end.enabled = false;
		Obstacle("Rocks", new Vector3(8, 0, 18), new Vector3(2, 1, 2));
		Obstacle("Wreck", new Vector3(23, 0, 21), new Vector3(3, 1, 1));
		Obstacle("Shed", new Vector3(12, 0, 25), new Vector3(1, 1, 3));

		// The second text is made and switched off before the first, because the first needs its
		// object for NextText and ListOfOBjs.
		TutorialImgAndText next = TutorialText(lvl, "Your squad", "Tap a portrait to select a survivor, tap the ground to move. Survivors fight zombies in range.");
		next.gameObject.SetActive(false);
		TutorialImgAndText first = TutorialText(lvl, title, text);
		first.NextText = next.gameObject;
		first.ListOfOBjs = new[] { next.gameObject };
		return grid;
	}

	static TutorialImgAndText TutorialText(int lvl, string title, string text)
	{
		var t = Add<TutorialImgAndText>(Obj("TutorialText", Vector3.zero));
		t.LevelToShow = lvl;
		t.Background = Tex("tutorial-panel");
		t.Title = En(title);
		t.Text = En(text);
		return t;
	}

	/// <summary>
	/// With only waves given, all three flags are false and the timer is 0, as the rescue level
	/// uses it.
	/// </summary>
	static RandomLevel Kind(bool waves, bool timed = false, float timer = 0, bool fences = false)
	{
		var k = Add<RandomLevel>(Obj("RandomLevel", Vector3.zero));
		k.isWaveBased = waves;
		k.isTimeBased = timed;
		k.TimeBasedTimer = timer;
		k.IsFenceFix = fences;
		return k;
	}

	// A spawn point on the map's edge: NWaves + 1 waves (the first, then the second, ...), or the first over and over.
	static SpawnPoint Spawner(Vector3 pos, int nWaves, bool infinite, params GameObject[][] waves)
	{
		// Every spawn point is tagged "Spawner", releases at rate 3 and has room for 10 zombies in
		// ZombieList.
		var s = Add<SpawnPoint>(Obj("SpawnPoint", pos, "Spawner"));
		s.NWaves = nWaves;
		s.IsInfinite = infinite;
		s.SpawnRate = 3;
		s.ZombieList = new GameObject[10];
		// The first array is wave one and the last array wave two, so with one array both waves
		// are the same; calling with no arrays throws IndexOutOfRangeException.
		s.ZombieWaveONE = waves[0];
		s.ZombieWaveTWO = waves[waves.Length - 1];
		return s;
	}

	/// <summary>
	/// Health 20, damage 5, move speed 1, experience 10; each call makes a new prefab.
	/// </summary>
	static GameObject Walker() => Zombie("Zombie", 20, 5, 1, 10);

	// A particle system that an effect script fills.
	static T Fx<T>(string name) where T : Component
	{
		GameObject g = Obj(name, Vector3.zero);
		Add<ParticleSystem>(g);
		return Add<T>(g);
	}

	static GameObject ShadowPrefab()
	{
		GameObject s = Prefab("Shadow");
		Add<ShadowKillSelf>(s);
		Add<Renderer>(s);
		return s;
	}

	static void Scene_Level_Waves()
	{
		// Level 2, wave based.
		GridCheck grid = Level(2, Kind(true), "Waves", "Hold out until every wave is cleared.");
		GameObject walker = Walker(), crow = CrowEnemy();
		// The same walker prefab goes into both spawners below, so the shadow added here is on
		// every walker they list.
		Add<AddShadow>(walker).Shadow = ShadowPrefab();

		// A Mechanic waits here until a squad member comes by; once Player1 is saved he is gone. He is a standing unit
		// (tagged "Player", with a living Character), as UnlockCharacter and every reader of Arrays.targets take him.
		if (PlayerPrefs.GetString("Player1").Length <= 3)
		{
			// Unit(3) is ClassNames[3], the Mechanic, put in the scene directly with 15 health.
			var survivor = (GameObject)Object.Instantiate(Unit(3), new Vector3(20, 0, 11), Quaternion.Euler(0, 0, 0));
			var character = (Character)survivor.GetComponent(typeof(Character));
			character.MaxHealth = 15;
			character.Health = 15;
			var unlock = Add<UnlockCharacter>(survivor);
			// 3 matches the class index passed to Unit above.
			unlock.WichCharacter = 3;
			// The PlayerSpawner exists by now because Level built it at the top of this method.
			unlock.PlayerSpawn = (PlayerSpawner)Object.FindObjectOfType(typeof(PlayerSpawner));
			unlock.Target = Obj("UnlockMarker", new Vector3(20, 2.5f, 11));
		}
		// One extra wave: walker, walker, ranged first, then healer, walker, walker.
		Spawner(new Vector3(0, 0, 20), 1, false, new[] { walker, walker, RangedZombie() }, new[] { HealerZombie(), walker, walker });
		Spawner(new Vector3(30, 0, 24), 1, false, new[] { walker, crow }, new[] { crow, crow, walker });
		GunTurret(new Vector3(13, 0, 14));
		MissileTurret(new Vector3(20, 0, 15));

		Fx<HealthBars>("ZombieHealthBars");
		Fx<Zombiesminimap>("ZombiesMinimap");
		Fx<StunZombies>("StunnedMarks");
		Fx<ShadowPlayers>("SquadShadows");
		Fx<Shadows>("BarricadeShadows");
		Fx<Shadows2>("CrateShadows");
		GameObject barricade = Obj("Barricade", new Vector3(16, 0, 18), "AtackableTargets");
		Add<AtackableTarget>(barricade).Health = 40;
		Add<AddShadow>(barricade).Shadow = ShadowPrefab();
		Add<Billboard>(Obj("Sign", new Vector3(10, 2, 12)));
		Add<Spin>(Obj("Windmill", new Vector3(26, 3, 6)));
		Add<Shield>(Obj("Crate", new Vector3(6, 0, 8), "NeedsShadow"));
		// Sits below the ground at the same spot as the main menu's character camera.
		GameObject portrait = Obj("PortraitCamera", new Vector3(0, -9, -3));
		Add<Camera>(portrait);
		Add<CamCharacterPortrait>(portrait);
		Add<RotateCamera>(Obj("Clouds", new Vector3(16, 12, 4)));
		Add<AStarPath>(Obj("PathTest", Vector3.zero));
		// Both test objects sit 20 below the ground; TestUnityScript targets the grid's transform.
		Add<USTest>(Obj("USTest", new Vector3(0, -20, 0)));
		Add<TestUnityScript>(Obj("TestUnityScript", new Vector3(0, -20, 0))).target = grid.transform;
	}

	static void Scene_Level_Timed()
	{
		// Level 3, timed, 30 on the timer.
		Level(3, Kind(false, true, 30), "Against the clock", "Stay alive until the timer runs out. More survivors wait in the store.");
		((TutorialImgAndText)Object.FindObjectOfType(typeof(TutorialImgAndText))).TakeToStore = true;
		GameObject crow = CrowEnemy();
		// NWaves 0 and infinite: each point repeats its one array.
		Spawner(new Vector3(0, 0, 12), 0, true, new[] { Walker(), crow, crow });
		Spawner(new Vector3(30, 0, 26), 0, true, new[] { Mouther() });

		GameObject drop = Obj("SupplyDrop", new Vector3(20, 0, 12));
		var chute = Add<Parachute>(drop);
		chute.ParachuteModel = Obj("ParachuteModel", new Vector3(20, 1, 12), "Untagged", drop.transform);
		chute.Shadow = Obj("DropShadow", new Vector3(20, 0, 12), "Untagged", drop.transform).transform;
		GameObject clouds = Prefab("Clouds");
		Add<MoveUp>(clouds);
		Add<AddClouds>(Obj("Sky", Vector3.zero)).Clouds = clouds;
		Add<RandomObject>(Obj("Barrel", new Vector3(9, 0, 9))).Chance = 50;
		// One tree at each back corner, x = 5 and x = 27, at z = 28.
		foreach (int x in new[] { 5, 27 })
		{
			GameObject tree = Obj("Tree", new Vector3(x, 0, 28));
			Add<PopUpScript>(tree).RandomY = true;
			Add<TurnOff>(tree);
		}
		GameObject survivor = Obj("Survivor", new Vector3(18, 0, 8));
		Add<Animator>(survivor);
		Add<RandomIdle>(survivor);
		Add<HeadFollow>(survivor);
		Transform bone = survivor.transform;
		// Each part is the previous one's child, 0.3 higher, so the six parts give the path in the
		// string and the Head ends 1.8 above the survivor.
		foreach (string part in "BaseCharAnimTest/Armature/Bone/Bone_001/Neck/Head".Split('/'))
			bone = Obj(part, bone.position + Vector3.up * 0.3f, "Untagged", bone).transform;
		Add<CopBullet_Behavior>(Obj("CopBullet", new Vector3(15, 1, 12)));
		Add<CopBullet_Behavior>(Obj("CopBulletAoe", new Vector3(17, 1, 12))).IsAoe = true;
		GameObject stun = Obj("StunEffect", new Vector3(16, 0, 14));
		var aoe = Add<Cop_AoeStunEffecty>(stun);
		aoe.Particles = Prefab("StunParticle");
		Add<TargetList>(aoe.Particles);
		aoe.ground = Obj("StunGround", stun.transform.position, "Untagged", stun.transform);
		Add<Renderer>(aoe.ground);
		// The trigger is 3 in front of LevelStart with range 3; the note is 2 in front with range
		// 2.
		Add<Triggers>(Obj("Trigger", LevelStart + new Vector3(0, 0, 3))).Range = 3;
		Add<DestroyOnRange>(Obj("Note", LevelStart + new Vector3(0, 0, 2))).Range = 2;
	}

	static void Scene_Level_SupplyRun()
	{
		// Level 4: neither waves nor timed, with 45 passed as the timer.
		GridCheck grid = Level(4, Kind(false, false, 45), "Supply run", "Supplies drop all over the map. Pick up as many as you can before time runs out.");
		grid.IsSuplyRun = true;
		GameObject supplies = Prefab("Supplies", "Supplies");
		Add<AudioSource>(supplies);
		var s = Add<Suplies>(supplies);
		s.SupliesWorth = 5;
		s.GFX = Obj("Box", Vector3.up * 0.5f, "Untagged", supplies.transform);
		Add<Spin>(s.GFX);
		s.SupplieIcon = Prefab("SuppliesIcon");
		Add<SuppliesGoTop>(s.SupplieIcon).Icon = Tex("supplies-icon");
		// The drop spawner lives on the grid object and starts disabled.
		var drop = Add<SpawnSuplies>(grid.gameObject);
		drop.Suplies = supplies;
		drop.enabled = false;
		Spawner(new Vector3(0, 0, 26), 0, true, new[] { Walker() });
	}

	static void Scene_Level_FenceFix()
	{
		GridCheck grid = Level(5, Kind(false, fences: true), "Fix the fences", "Zombies broke through. Stand a survivor at each broken fence until it is mended.");
		grid.FenceFix = true;
		grid.NumberOfFences = 3;
		// x runs 9, 11, ..., 23, so eight fences 1.8 wide stand in a row at z = 20 with gaps of
		// 0.2.
		for (int x = 9; x <= 23; x += 2)
		{
			GameObject fence = Obstacle("Fence", new Vector3(x, 0, 20), new Vector3(1.8f, 1, 0.4f), "Fence");
			Add<Fence>(fence).Health = 100;
		}
		Fx<HealthBars>("FenceHealthBars").FenceHealth = true;
		Spawner(new Vector3(16, 0, 30), 0, true, new[] { Walker(), Walker() });
	}

	static void Scene_Level_Rescue()
	{
		// Level 6, with no kind flag set.
		GridCheck grid = Level(6, Kind(false), "Rescue", "Reach the civilians: they follow you to the helicopter. Save at least one.");
		// The Arrays object found here is the one Level made through ArraysObject.
		var arrays = (Arrays)Object.FindObjectOfType(typeof(Arrays));
		arrays.UnlockChar = true;
		arrays.WichChar = 3;
		arrays.Saga = "Rescue";
		grid.IsPriority = true;

		GameObject pad = Obj("HeliPad", new Vector3(24, 0, 8), "TargetMove");
		var heli = Add<HeliMovement>(Obj("Helicopter", pad.transform.position + new Vector3(0, 6, 0), "Untagged", pad.transform));
		Add<AudioSource>(heli.gameObject);
		heli.Shadow = Obj("HeliShadow", pad.transform.position, "Untagged", pad.transform).transform;
		heli.Blades = Obj("Blades", heli.transform.position, "Untagged", pad.transform).transform;
		Add<Spin>(heli.Blades.gameObject);

		GameObject civilian = Prefab("Civilian", "PriorityTarget");
		var c = Add<PriorityTargetScript>(civilian);
		c.IsCivilian = true;
		c.health = 30;
		c.MoveSpeed = 1.5f;
		c.HeliRope = Add<Rope>(Prefab("Rope"));
		c.Marker = Obj("Marker", Vector3.up * 2.5f, "Untagged", civilian.transform);
		Add<Billboard>(c.Marker);
		Add<Animation>(Obj("Animation", Vector3.zero, "Untagged", civilian.transform));
		Add<CivilianNPC>(civilian);
		var civilians = Add<SpawnCivilians>(grid.gameObject);
		// The same civilian prefab twice, so two civilians are listed.
		civilians.Targets = new[] { civilian, civilian };
		civilians.enabled = false;
		Fx<BlueTArgetsMinimap>("CiviliansMinimap");

		Spawner(new Vector3(0, 0, 28), 0, true, new[] { Walker() });
	}

	static void Scene_Level_Defend()
	{
		// Level 7, wave based.
		GridCheck grid = Level(7, Kind(true), "Defend", "Zombies go for the supply crates first. Keep at least one standing until the waves are over.");
		grid.IsDefend = true;
		Obj("Truck", new Vector3(22, 0, 4), "TargetMove");
		GameObject crate = Prefab("SupplyCrate", "PriorityTarget");
		var p = Add<PriorityTargetScript>(crate);
		p.health = 60;
		p.Height = 2;
		p.RegularGraphics = Obj("Crate", Vector3.zero, "Untagged", crate.transform);
		p.DestroyedGraphics = Obj("Wreckage", Vector3.zero, "Untagged", crate.transform);
		// The wreckage stays hidden until the crate is destroyed.
		p.DestroyedGraphics.SetActive(false);
		var defend = Add<Defend>(grid.gameObject);
		// The turrets are put down last, when the squad is there for them to find its Mechanic.
		defend.Targets = new[] { Engine.Prefab(GunTurret(Vector3.zero)), Engine.Prefab(MissileTurret(Vector3.zero)), crate, crate, crate };
		// Defend starts disabled, as the drop and civilian spawners do.
		defend.enabled = false;
		Fx<HealthBars>("CrateHealthBars").DefendHealth = true;
		Fx<BlueTArgetsMinimap>("CratesMinimap");

		GameObject walker = Walker();
		// Each point has two waves; the second one holds one walker more than the first.
		Spawner(new Vector3(0, 0, 22), 1, false, new[] { walker, walker }, new[] { walker, walker, walker });
		Spawner(new Vector3(30, 0, 22), 1, false, new[] { walker }, new[] { walker, walker });
	}
}
