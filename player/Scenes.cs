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
	public static readonly string[] Levels = { "Level_Waves", "Level_Timed", "Level_SupplyRun", "Level_FenceFix", "Level_Rescue", "Level_Defend", "CarMission" };
	public static readonly string[] ClassNames = { "Cop", "Runner", "Redneck", "Mechanic", "Farmer", "Medic", "Chemical", "Army" };

	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		["MainMenu"] = MainMenu,
	};

	public static bool Build(string name)
	{
		if (!builders.TryGetValue(name, out Action build)) return false;
		build();
		return true;
	}

	// Helpers
	public static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
	public static Texture[] Texs(string name, int n) => Enumerable.Range(0, n).Select(i => (Texture)Tex(name + i)).ToArray();
	public static Texture2D[] Tex2s(string name, int n) => Enumerable.Range(0, n).Select(i => Tex(name + i)).ToArray();
	public static AudioClip Clip(string name) => new AudioClip { name = name };
	public static AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Clip(name + i)).ToArray();
	public static string[] En(string text) => new[] { text };
	public static T Add<T>(GameObject g) where T : Component => (T)g.AddComponent(typeof(T));

	public static GameObject Obj(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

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
		l.load = true;
		Add<VideoAd>(g);
		return l;
	}

	static void MainMenu()
	{
		Camera cam = MainCamera(new Vector3(0, 8, -12), new Vector3(20, 0, 0));
		var menuCam = Add<MainMenuCamera>(cam.gameObject);
		menuCam.TargetCenterRotation = new Vector3(0, 0, 0);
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
		story.SetActive(false);

		GameObject ad = Obj("AdBanner", new Vector3(0, 4.5f, -4), "Ad");
		Box(ad, new Vector3(4, 1, 0.2f), Vector3.zero);
		Add<AdGGA>(ad);
	}
}
