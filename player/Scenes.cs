// The game's scenes and prefabs, built in code: Unity's scene files cannot be had here, so each scene is one
// method that makes the objects, components and field values the scripts read. Art is blank (named textures),
// text is plain English (language 0). Values Unity animation clips would set are set here as scene data.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>
	/// Scene names that Build can turn into "Scene_" methods.
	/// </summary>
	public static readonly string[] Levels = { "Level_Waves", "Level_Timed", "Level_SupplyRun", "Level_FenceFix", "Level_Rescue", "Level_Defend", "CarMission" };
	/// <summary>
	/// Unit's class index reads this list, so index 1 is the Runner and index 3 the Mechanic.
	/// </summary>
	public static readonly string[] ClassNames = { "Cop", "Runner", "Redneck", "Mechanic", "Farmer", "Medic", "Chemical", "Army" };

	// Each scene is the method named Scene_ and the scene's name.
	public static bool Build(string name)
	{
		// The method may be private, hence NonPublic; a name with no matching method returns
		// false, and an exception thrown inside the scene comes out of Invoke wrapped in a
		// TargetInvocationException.
		var build = typeof(Scenes).GetMethod("Scene_" + name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
		if (build == null) return false;
		build.Invoke(null, null);
		return true;
	}

	// Helpers
	public static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
	/// <summary>
	/// The names are numbered from 0: Texs("menu", 22) gives menu0 to menu21.
	/// </summary>
	public static Texture[] Texs(string name, int n) => Enumerable.Range(0, n).Select(i => (Texture)Tex(name + i)).ToArray();
	public static Texture2D[] Tex2s(string name, int n) => Enumerable.Range(0, n).Select(i => Tex(name + i)).ToArray();
	public static AudioClip Clip(string name) => new AudioClip { name = name };
	public static AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Clip(name + i)).ToArray();
	/// <summary>
	/// One entry, for language 0.
	/// </summary>
	public static string[] En(string text) => new[] { text };
	public static T Add<T>(GameObject g) where T : Component => (T)g.AddComponent(typeof(T));

	public static GameObject Obj(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		// The parent is set before the position, so the position given is a world position even
		// for a child.
		if (parent != null) g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// Returns what Engine.Prefab gives back for the new object, with the tag already set.
	/// </summary>
	public static GameObject Prefab(string name, string tag = "Untagged") => Engine.Prefab(new GameObject(name) { tag = tag });

	public static BoxCollider Box(GameObject g, Vector3 size, Vector3 center)
	{
		var b = Add<BoxCollider>(g);
		b.size = size;
		b.center = center;
		return b;
	}

	public static Camera MainCamera(Vector3 position, Vector3 euler)
	{
		// Tagged MainCamera, with an AudioSource beside the camera.
		GameObject g = Obj("Main Camera", position, "MainCamera");
		g.transform.rotation = Quaternion.Euler(euler);
		Add<AudioSource>(g);
		return Add<Camera>(g);
	}

	// The loading screen prefab every scene change goes through; its animation sets `load`, and the ad plug-in sits on it.
	public static LoadingScript Loading()
	{
		GameObject g = Prefab("Loading");
		var l = Add<LoadingScript>(g);
		// Set here because no animation runs to set it.
		l.load = true;
		Add<VideoAd>(g);
		return l;
	}

	static void Scene_MainMenu()
	{
		Camera cam = MainCamera(new Vector3(0, 8, -12), new Vector3(20, 0, 0));
		var menuCam = Add<MainMenuCamera>(cam.gameObject);
		menuCam.TargetCenterRotation = new Vector3(0, 0, 0);
		// Three tile sets, all made inactive.
		menuCam.TileSets = Enumerable.Range(0, 3).Select(i => { GameObject t = Obj("TileSet" + i, Vector3.zero); t.SetActive(false); return t; }).ToArray();

		GameObject charCam = Obj("CharCamera", new Vector3(0, -9, -3));
		var menu = Add<MainMenu>(Obj("MainMenu", Vector3.zero));
		Add<AudioSource>(menu.gameObject);
		menu.CharCamera = Add<Camera>(charCam);
		menu.LoadingAnimation = Loading();
		menu.ButtonSound = Clip("button");
		menu.SplashScreen = Tex("splash");
		menu.Button = Texs("menu", 22);
		menu.Flag = Texs("flag", 1);
		menu.ClassPic = Texs("class", 3);
		menu.Language = En("English");
		menu.StartWord = En("Start");
		menu.Continue = En("Continue");
		menu.NewGame = En("New Game");
		menu.Options = En("Options");
		menu.Store = En("Store");
		menu.Credits = En("Credits");
		menu.Back = En("Back");
		menu.Begin = En("Begin");
		// The three names are the first three ClassNames, matching Nclasses, the three bios and
		// the three class pictures.
		menu.ClassName = En("Cop");
		menu.ClassName2 = En("Runner");
		menu.ClassName3 = En("Redneck");
		menu.Stats = En("Stats");
		menu.Health = En("Health");
		menu.Damage = En("Damage");
		menu.AtackSpeed = En("Attack Speed");
		menu.Range = En("Range");
		menu.Bio = new[]
		{
			"The Cop: steady with a pistol, hard to put down.",
			"The Runner: quick on his feet, finds more supplies.",
			"The Redneck: a shotgun that hits hard and far.",
		};
		menu.Nclasses = 3;
		menu.TextPanels = new[] { "The dead walk.", "A few hold out.", "Find them." };
		menu.BriroDor = Add<Animator>(Obj("SplashAnimation", Vector3.zero));
		GameObject story = Obj("StoryAnimation", Vector3.zero);
		menu.endStory = Add<Animator>(story);
		// The story animator is made before its object is switched off.
		story.SetActive(false);

		GameObject ad = Obj("AdBanner", new Vector3(0, 4.5f, -4), "Ad");
		// The banner gets a flat 4 by 1 box, 0.2 deep.
		Box(ad, new Vector3(4, 1, 0.2f), Vector3.zero);
		Add<AdGGA>(ad);
	}

	// The world of a level: a 32 x 32 ground on the grid's cells, seen from above and behind.
	public static Arrays ArraysObject(int lvl)
	{
		var a = Add<Arrays>(Obj("Arrays", Vector3.zero, "Arrays"));
		a.LoadingAnimation = Loading();
		a.lvl = lvl;
		Add<Light>(Obj("Light", new Vector3(0, 10, 0)));
		return a;
	}

	public static Camera LevelCamera(Vector3 position)
	{
		// A pitch of 63.4 degrees drops about 2 units for each unit forward.
		Camera cam = MainCamera(position, new Vector3(63.4f, 0, 0));
		var behavior = Add<CameraBehavior>(cam.gameObject);
		// (16, 0, 16) is the middle of the 32 by 32 ground.
		behavior.TargetCenterRotation = Obj("CameraCenter", new Vector3(16, 0, 16));
		return cam;
	}

	// The ground. Its collider is off while GridCheck reads the obstacles, and flat once the grid is done.
	public static GameObject Terrain()
	{
		GameObject t = Obj("Terrain", new Vector3(16, 0, 16), "Terrain");
		// Turned 90 degrees about x so its local XY plane lies flat; scale 8 times the 4 by 4 box
		// spans 32 units, from 0 to 32 on x and z around its centre at 16.
		t.transform.rotation = Quaternion.Euler(90, 0, 0);
		t.transform.localScale = new Vector3(8, 8, 1);
		// The box is made disabled.
		Box(t, new Vector3(4, 4, 1), Vector3.zero).enabled = false;
		return t;
	}

	// The grid GridCheck reads the level into: 32 x 32 cells of 1.
	public static GridCheck Grid(GameObject g)
	{
		var grid = Add<GridCheck>(g);
		grid.GridSquareSize = 1;
		grid.GridSize = 32;
		// One flag per cell: 32 x 32 is 1024 entries.
		grid.GridList = new bool[32 * 32];
		return grid;
	}

	// The squad's spawner and HUD, as the levels and the base have them.
	public static PlayerSpawner Squad(GameObject g)
	{
		Add<AudioSource>(g);
		var s = Add<PlayerSpawner>(g);
		s.LoadingAnimation = Loading();
		s.SelectSounds = Clips("select", 4);
		s.Classes = Units();
		s.CharTextures = Portraits();
		// Room for 100 squad portraits and 100 players.
		s.CharPortraits = new Texture[100];
		s.Players = new GameObject[100];
		s.TexturesExtra = Texs("hud", 11);
		s.Numbers = Tex2s("number", 5);
		s.HealthBar = Tex("healthbar");
		return s;
	}

	public static GameObject Obstacle(string name, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		GameObject o = Obj(name, position, tag);
		// The box is centred at half its height, so its bottom rests on the object's origin.
		Box(o, size, new Vector3(0, size.y / 2, 0));
		return o;
	}

	// A squad unit of class ClassNames[cls], as PlayerSpawner, Tutorial and MapCamera instantiate it.
	public static GameObject Unit(int cls)
	{
		// A class index outside ClassNames throws IndexOutOfRangeException.
		string name = ClassNames[cls];
		GameObject g = Prefab(name, "Player");
		var c = Add<Character>(g);
		c.Name = name;
		c.Audio_BlaBla = Clips("blabla", 6);
		var animator = Add<Animator>(g);
		Add<AudioSource>(g);
		// A box 1.2 high centred at 1.4, so it spans from 0.8 to 2.0 above the unit's feet.
		Box(g, new Vector3(0.6f, 1.2f, 0.6f), new Vector3(0, 1.4f, 0));
		var s = Add<PlayerStats>(g);
		// The Runner moves at 2, every other class at 1.5.
		s.MoveSpeed = name == "Runner" ? 2f : 1.5f;
		s.AudioAbility = Clip("ability");
		s.ButtonAudio = Clip("button");
		s.ClassPic = Tex("portrait-" + name);
		s.Background = Texs("sheet", 11);
		s.newAbilityBar = Texs("bar", 1);
		s.Plank = Tex("plank");
		s.AbilityTexture1 = Texs("ability1-", 3);
		s.AbilityTexture2 = Texs("ability2-", 3);
		s.PickAbility = En("Pick an ability");
		s.ClassName = En(name);
		s.Rank = En("Rank");
		s.Stats = En("Stats");
		s.Health = En("Health");
		s.Damage = En("Damage");
		s.AtackSpeed = En("Attack Speed");
		s.Range = En("Range");
		s.Back = En("Back");
		s.Experience = En("XP");
		s.AbilityTitle = En("Training");
		s.Abilitylvl1 = En("Tougher: more health");
		s.Abilitylvl2 = En("Quicker: attacks faster");
		s.Abilitylvl3 = En("Veteran: hits harder");
		s.Ability2Title = En(name + " Skills");
		s.Ability2lvl1 = En("Skill 1");
		s.Ability2lvl2 = En("Skill 2");
		s.Ability2lvl3 = En("Skill 3");
		var weapon = Add<WeaponRotationControll>(Obj("Weapon", new Vector3(0.2f, 1.2f, 0.2f), "Untagged", g.transform));
		weapon.AnimatorScript = animator;
		weapon.Rotations = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(-20, 0, 0) };
		// The first position is where the weapon object is made, so entry 0 of both arrays is its
		// starting pose.
		weapon.Position = new[] { new Vector3(0.2f, 1.2f, 0.2f), new Vector3(0.2f, 1.1f, 0.3f), new Vector3(0.2f, 1.3f, 0.4f) };
		return g;
	}

	/// <summary>
	/// The list follows ClassNames order, so Classes[i] is class i; each call builds fresh prefabs.
	/// </summary>
	public static GameObject[] Units() => Enumerable.Range(0, ClassNames.Length).Select(Unit).ToArray();
	public static Texture[] Portraits() => ClassNames.Select(n => (Texture)Tex("portrait-" + n)).ToArray();

	// A walking zombie, as SpawnPoint and the mouther instantiate it.
	public static GameObject Zombie(string name, float health, float damage, float moveSpeed, float exp)
	{
		GameObject g = Prefab(name, "Enemy");
		var z = Add<Zombie>(g);
		z.health = health;
		z.Damage = damage;
		// Attack speed 1.5 and range 0.8 are the same for every zombie made here; callers set
		// their own values afterwards, as the ranged zombie does.
		z.AtackSpeed = 1.5f;
		z.MoveSpeed = moveSpeed;
		z.Exp = exp;
		z.AtackRange = 0.8f;
		z.WalkAnimationName = "Zombie_Walk";
		z.Audio_FootStep = Clips("step", 2);
		z.TextureMat = new[] { new Material { name = "zombie-skin" } };
		GameObject body = Obj("Body", Vector3.zero, "Body", g.transform);
		Add<Animation>(body);
		Add<Renderer>(body);
		z.AnimationPart = body.transform;
		// Each zombie gets its own death and damage-text prefabs.
		GameObject death = Prefab("ZombieDeath");
		Add<AudioSource>(death);
		z.DeathAnim = death;
		GameObject text = Prefab("DamageText");
		Add<Renderer>(text);
		Add<SetSortingLayer>(text);
		z.DamageText = Add<Animator>(text);
		return g;
	}
}
