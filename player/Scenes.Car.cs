// The car mission: the car on a three-lane road that scrolls towards it, with road, decor and the things that come
// down the road (obstacles, car zombies, supplies) as prefabs; and the special mission's grid level, switched off
// until a crash needs it. Layer 9 is the drive's scenery, which the crash camera slides aside.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// A prefab that scrolls down the road and goes once it is behind the car.
	static GameObject RoadThing(string name, string tag = "Untagged", int layer = 0)
	{
		GameObject g = Prefab(name, tag);
		g.layer = layer;
		Add<CarLevel_SceneryMove>(g);
		Add<CarLevel_Destroy>(g);
		return g;
	}

	static GameObject RoadPiece(int n)
	{
		GameObject g = RoadThing("Road" + n, "Untagged", 9);
		Add<Renderer>(g);
		Add<Car_levelRandomRoad>(g).Mats = new[] { new Material { name = "road-cracked" }, new Material { name = "road-wet" } };
		Add<CarLevel_TexturePan>(g);
		return g;
	}

	static GameObject Decor(string name)
	{
		GameObject g = RoadThing(name, "Untagged", 9);
		Add<RandomObject>(Obj(name + "Extra", new Vector3(0.5f, 0, 0.5f), "Untagged", g.transform)).Chance = 50;
		return g;
	}

	// The obstacle moves itself; its hit box (a child) crashes the car. The hit box sits at the height of the car's
	// body (tagged Car), which the obstacle's own root, moving along the ground, never comes near.
	static GameObject RoadBlock(string name)
	{
		GameObject g = Prefab(name);
		Add<CarLevel_Obstacle>(g);
		Add<CarLevel_Destroy>(g);
		Add<CarLevel_Obstacle>(Obj("HitBox", new Vector3(0, CarBodyHeight, 0), "Untagged", g.transform)).IsHitBox = true;
		return g;
	}

	const float CarBodyHeight = 0.45f;

	static GameObject CarZombie()
	{
		GameObject g = Prefab("CarZombie", "Enemy");
		var z = Add<CarMission_Zombie>(g);
		Add<AudioSource>(g);
		Add<CarLevel_Destroy>(g);
		z.TextureMat = new[] { new Material { name = "zombie-skin" }, new Material { name = "zombie-skin2" } };
		GameObject body = Obj("Body", Vector3.zero, "Body", g.transform);
		Add<Animation>(body);
		Add<Renderer>(body);
		z.Death = RoadThing("ZombieSplat");
		return g;
	}

	static GameObject Car()
	{
		GameObject car = Obj("Car", Vector3.zero);
		var c = Add<CarMission_Car>(car);
		Add<AudioSource>(car);
		c.clips = Clips("car", 2);
		Obj("Body", new Vector3(0, CarBodyHeight, 0), "Car", car.transform);
		c.Explosion = Obj("Explosion", new Vector3(0, 0.5f, 0), "Untagged", car.transform);
		c.Smoke = new[] { Obj("Smoke0", new Vector3(-0.15f, 0.6f, 0.4f), "Untagged", car.transform), Obj("Smoke1", new Vector3(0.15f, 0.6f, 0.4f), "Untagged", car.transform) };
		foreach (GameObject off in c.Smoke.Append(c.Explosion)) off.SetActive(false);
		for (int i = 0; i < 4; i++)
			Add<CarLevel_wheels>(Obj("Wheel" + i, new Vector3(i % 2 == 0 ? -0.3f : 0.3f, 0.15f, i < 2 ? 0.4f : -0.4f), "Untagged", car.transform));
		Add<CarMission_CarMotorEffect>(Obj("Exhaust", new Vector3(0.2f, 0.2f, -0.5f), "Untagged", car.transform));
		car.transform.position = new Vector3(0, 0, -6);
		return car;
	}

	// A spawn point at the map's edge that sends in another zombie each time its last one falls.
	static GameObject EdgeSpawn(int n, GameObject zombie)
	{
		GameObject g = Prefab("EdgeSpawn" + n);
		var s = Add<SpawnPoint>(g);
		s.IsInfinite = true;
		s.SpawnRate = 1;
		s.ZombieList = new GameObject[1];
		s.ZombieWaveONE = new[] { zombie };
		return g;
	}

	static void Scene_CarMission()
	{
		ArraysObject(8);
		var game = Add<CarMission_GameController>(Obj("GameController", Vector3.zero));
		Add<AudioSource>(game.gameObject);
		game.LoadingAnimation = Loading();
		game.Speed = 10;
		game.TripDuration = 40;
		game.Audioclips = Clips("swerve", 2);
		game.carCrash = Clip("crash");
		game.Textures = Texs("car-hud", 8);
		game.Road = new[] { RoadPiece(0), RoadPiece(1) };
		game.Decor = new[] { Decor("Tree"), Decor("Shack"), Decor("House") };
		game.Obstacles = new[] { RoadBlock("Barrier"), RoadBlock("Barrels"), CarZombie(), CarZombie(), RoadThing("SuppliesCrate", "Supplies") };

		Car();
		GameObject oldCamera = MainCamera(new Vector3(0, 1.5f, 3), new Vector3(10, 180, 0)).gameObject;
		var carCam = Add<CarMission_Camera>(oldCamera);
		carCam.FinalPos = new Vector3(0, 3, -4);
		carCam.FinalRot = new Vector3(20, 0, 0);
		carCam.Zombie = CarZombie();
		GameObject gameCam = Prefab("GameCamera", "MainCamera");
		gameCam.transform.position = new Vector3(8, 12, -2);
		gameCam.transform.rotation = Quaternion.Euler(63.4f, 0, 0);
		Add<Camera>(gameCam);
		Add<AudioSource>(gameCam);
		Add<CameraBehavior>(gameCam).TargetCenterRotation = Obj("CameraCenter", new Vector3(16, 0, 16));
		carCam.Game_Camera = gameCam;
		GameObject dust = Obj("RoadDust", new Vector3(0, 0, 15));
		Add<ParticleSystem>(dust);
		Add<CarLevel_Particles>(dust);

		// The special mission's level, off until a crash turns it on.
		Terrain();
		Grid(Obj("GridCheck", Vector3.zero)).enabled = false;
		Obstacle("Bus", new Vector3(8, 0, 6), new Vector3(3, 1, 1));
		Obstacle("Barricade", new Vector3(20, 0, 14), new Vector3(1, 1, 4));
		Obstacle("Truck", new Vector3(12, 0, 22), new Vector3(4, 1, 2));
		var goMap = Add<GoToMap>(Obj("GoToMap", Vector3.zero));
		goMap.ISCARMISSION = true;
		goMap.LoadingAnimation = game.LoadingAnimation;
		goMap.enabled = false;
		// The special mission runs the clock down itself.
		var clock = Add<RandomLevel>(Obj("RandomLevel", Vector3.zero));
		clock.isTimeBased = true;
		clock.enabled = false;

		PlayerSpawner spawner = Squad(Obj("PlayerSpawner", new Vector3(5, 0, 4)));
		spawner.Hint = En("The car is wrecked: hold out until it runs again.");
		spawner.enabled = false;

		var control = Add<Car_SpecialMissionControl>(Obj("SpecialMission", Vector3.zero));
		control.NSpawn = 3;
		GameObject[] wave = { Zombie("Walker", 20, 1, 3, 10), Zombie("Shambler", 30, 2, 2.5f, 15) };
		control.Spawn = Enumerable.Range(0, 3).Select(n => EdgeSpawn(n, wave[n % 2])).ToArray();
		control.Car_Target = Obj("CarTarget", new Vector3(1, 0, 1));
		control.OldCamera = oldCamera;
		control.NTargets = 2;
		// What the squad puts down around the wreck: a turret and a barricade (CarMission_Camera clears both after).
		GameObject barricade = Prefab("Barricade", "AtackableTargets");
		Add<AtackableTarget>(barricade).Health = 40;
		control.TargetPickUp = new[] { Engine.Prefab(GunTurret(Vector3.zero)), barricade };
		control.enabled = false;
	}
}
