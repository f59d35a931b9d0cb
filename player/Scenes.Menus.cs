// The menu scenes: the almanac, the main base and the map.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The five zombie names serve as almanac titles and as object names; their order matches
	/// ZombieDescript and the row positions below.
	/// </summary>
	static readonly string[] ZombieNames = { "Walker", "Spitter", "Healer", "Mouther", "Crow" };

	/// <summary>
	/// Builds the almanac on the main camera, which looks along +z from (0, 1, -4) at a row of
	/// models.
	/// </summary>
	static void Scene_Alamanac()
	{
		Camera cam = MainCamera(new Vector3(0, 1, -4), Vector3.zero);
		var almanac = Add<Almanac>(cam.gameObject);
		almanac.LoadingAnimation = Loading();
		almanac.Back = En("Back");
		almanac.Textures = Texs("almanac", 4);
		// The models stand in a row; the camera slides along x to the one shown. Zombies stand after the squad.
		almanac.Characters = ClassNames.Select((n, i) => Obj(n, new Vector3(3 * i, 0, 0))).ToArray();
		// Zombies start at x = 30, three apart, so Walker stands at 30 and Crow at 42, clear of
		// the squad's row at 3 * i.
		almanac.Zombies = ZombieNames.Select((n, i) => Obj(n, new Vector3(30 + 3 * i, 0, 0))).ToArray();
		almanac.CharTitle = ClassNames;
		// Eight descriptions, in the order of the names in ClassNames.
		almanac.CharDescript = new[]
		{
			"Steady with a pistol and hard to put down.",
			"Quick on his feet; finds more supplies on a run.",
			"A shotgun that hits hard and far.",
			"Builds turrets that fight beside the squad.",
			"Tough and patient with a rifle.",
			"Keeps the squad on its feet.",
			"Burns the dead back with chemicals.",
			"Trained soldier, fast with an assault rifle.",
		};
		almanac.ZombieTitle = ZombieNames;
		almanac.ZombieDescript = new[]
		{
			"Slow, but never alone.",
			"Spits from afar; its shots land where you stood.",
			"Heals the dead around it.",
			"Its mouth spawns more of them.",
			"Flies straight at the living, over every wall.",
		};
		ArraysObject(0);
	}

	static void Scene_MainBase()
	{
		ArraysObject(0);
		Terrain();
		Grid(Obj("Grid", Vector3.zero)).IsMainBase = true;
		Add<GoToMap>(Obj("GoToMap", Vector3.zero));
		LevelCamera(new Vector3(16, 12, 2));

		// The spawner runs in base mode; its hint points at the portraits.
		PlayerSpawner spawner = Squad(Obj("PlayerSpawner", new Vector3(16, 0, 8)));
		spawner.MainBase = true;
		spawner.Hint = En("Tap a portrait to see the unit's sheet.");

		// The squad wanders between these points and stops to talk when two meet.
		foreach (var p in new[] { new Vector3(8, 0, 14), new Vector3(24, 0, 14), new Vector3(16, 0, 22), new Vector3(22, 0, 24) })
			Obj("AItarget", p, "AItarget");

		// The supplies stack sits in the corner at (3, 0, 3), with SupliesModel as its prefab.
		GameObject stack = Obj("SupliesStack", new Vector3(3, 0, 3));
		Add<SupliesStack>(stack).SupliesModel = Prefab("SupliesModel");

	}

	// Stands in for the camera's "load" animation clip, which sets CharScreenLoaded once the screen has faded.
	public class MapLoadClip : MonoBehaviour
	{
		/// <summary>
		/// Once the Animator's load flag goes on, it is cleared and CharScreenLoaded is set, so
		/// this fires once for each time the flag is set; it needs an Animator and a MapCamera on
		/// the same object, and Scene_Map adds both.
		/// </summary>
		public virtual void Update()
		{
			var animator = (Animator)GetComponent(typeof(Animator));
			if (!animator.GetBool("load")) return;
			animator.SetBool("load", false);
			((MapCamera)GetComponent(typeof(MapCamera))).CharScreenLoaded = true;
		}
	}

	// The map seen from above. Icon tap points from the starting camera (GUI x, y): Level_Waves (121, 595),
	// Level_Timed (240, 546), Level_SupplyRun (359, 595), Level_FenceFix (172, 407), Level_Rescue (308, 407),
	// Level_Defend (131, 235), CarMission (349, 235).
	static readonly Vector3[] IconPositions =
	{
		new Vector3(3, 0, 2), new Vector3(8, 0, 4), new Vector3(13, 0, 2), new Vector3(5, 0, 10),
		new Vector3(11, 0, 10), new Vector3(3, 0, 18), new Vector3(13, 0, 18),
	};
	/// <summary>
	/// Costs, Places, Goals and IconPositions are read by the index of Levels in the loop below, so
	/// each needs an entry for every level; entry 6, The Highway, costs 15.
	/// </summary>
	static readonly int[] Costs = { 0, 10, 10, 20, 20, 30, 15 };
	static readonly string[] Places = { "The Farm", "The Crossroads", "The Store", "The Fence Line", "The Rooftop", "The Depot", "The Highway" };
	static readonly string[] Goals =
	{
		"Hold out against every wave of the dead.",
		"Stay alive until the clock runs out.",
		"Grab the supplies that drop before time is up.",
		"Mend the broken fences while the dead come on.",
		"Lead the survivors to the helicopter.",
		"Keep the dead away from what must not fall.",
		"Drive through; run the dead over and dodge the wrecks.",
	};

	static void Scene_Map()
	{
		// High above the map (y = 30) and pitched 80 degrees, nearly straight down.
		Camera cam = MainCamera(new Vector3(8, 30, 5), new Vector3(80, 0, 0));
		GameObject camObj = cam.gameObject;
		Add<Animator>(camObj);
		var behavior = Add<MapCameraBehavior>(camObj);
		var map = Add<MapCamera>(camObj);
		Add<MapLoadClip>(camObj);
		map.CameraMovementScript = behavior;
		map.LoadingAnimation = Loading();
		// The squad as models under the map: the unit prefabs with their fighting and base scripts off.
		map.Classes = Units();
		foreach (GameObject c in map.Classes)
			c.GetComponent<Character>().enabled = c.GetComponent<PlayerStats>().enabled = false;
		map.StockIcons = ClassNames.Select(n => Tex("icon-" + n)).ToArray();
		// Each of these three arrays has room for 100 entries.
		map.Icons = new Texture2D[100];
		map.Players = new GameObject[100];
		map.CharOnTeam = new bool[100];
		// The backdrop and the per-class decor sit at y = -10, under the map ground.
		map.Background = Obj("CharSelectBackground", new Vector3(0, -10, 4));
		map.Go = En("Go");
		map.Back = En("Back");
		map.NotEnoughSupplies = En("Not enough supplies");
		map.SupliesWord = En("Supplies");
		map.Sounds = Clips("map", 3);
		map.TexturesExtra = Tex2s("map", 5);

		for (int i = 0; i < Levels.Length; i++)
		{
			GameObject g = Obj(Levels[i], IconPositions[i]);
			Box(g, new Vector3(3, 0.5f, 3), Vector3.zero);
			var icon = Add<MapIcons>(g);
			// The icon's Title holds the level's goal and its Description the place name.
			icon.Title = En(Goals[i]);
			icon.Description = En(Places[i]);
			icon.SupplyCost = Costs[i];
			icon.Background = Tex("level-" + Levels[i]);
		}
		for (int i = 0; i < ClassNames.Length; i++)
			Add<MapCharacterDecor>(Obj("Decor-" + ClassNames[i], new Vector3(2 * i, -10, 2))).Owner = ClassNames[i];
		GameObject ground = Obj("MapGround", new Vector3(8, -0.1f, 10));
		Add<Renderer>(ground).materials = new[] { new Material(), new Material() };
		// The ground carries two materials, and MapDarkness gets two shadow textures.
		Add<MapDarkness>(ground).shadow = Texs("shadow", 2);
	}
}
