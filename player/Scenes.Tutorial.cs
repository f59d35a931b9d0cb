// The tutorial: the saved starting unit on a small walled ground, a hidden zombie, a marker to walk to and the car.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void Scene_Tutorial()
	{
		Terrain();
		Grid(Obj("GridCheck", Vector3.zero));
		ArraysObject(0);
		Obstacle("Wall", new Vector3(11, 0, 12), new Vector3(4, 1, 1));
		Obstacle("Crates", new Vector3(20, 0, 8), new Vector3(2, 1, 2));
		Obstacle("Fence", new Vector3(6, 0, 20), new Vector3(1, 1, 3));

		// The tutorial script gets the first three unit prefabs from Units().
		Add<Tutorial>(Obj("Tutorial", new Vector3(10, 0, 10))).Classes = Units().Take(3).ToArray();
		Add<Finger>(Obj("Finger", Vector3.zero)).finger = Tex("finger");
		// Both markers start hidden; targetCar sits on the car at (14, 0, 18), and target sits at
		// (12, 0, 14).
		Add<Renderer>(Obj("targetCar", new Vector3(14, 0, 18), "Marker")).enabled = false;
		Add<Renderer>(Obj("target", new Vector3(12, 0, 14), "Marker")).enabled = false;
		GameObject car = Obj("Car", new Vector3(14, 0, 18));
		Add<Renderer>(car);

		// The zombie is placed at (22, 0, 22) with its Zombie script and first child renderer off;
		// Character.Alive counts a disabled Zombie as not alive, so the unit does not attack it
		// until it is switched on.
		GameObject zombie = (GameObject)Object.Instantiate(Zombie("Zombie", 30, 2, 1, 20), new Vector3(22, 0, 22), Quaternion.Euler(0, 0, 0));
		zombie.GetComponent<Zombie>().enabled = false;
		zombie.GetComponentInChildren<Renderer>().enabled = false;

		// Same 63.4-degree pitch as the level camera; the tutorial camera script is given the
		// zombie and the car.
		Camera cam = MainCamera(new Vector3(10, 10, 5), new Vector3(63.4f, 0, 0));
		var tut = Add<CameraBehaviorTutorial>(cam.gameObject);
		tut.TargetCenterRotation = Obj("CameraCenter", new Vector3(16, 0, 16));
		tut.Zombiee = zombie;
		tut.Car = car;
		tut.VisualAids = Texs("swipe-bar", 1);
		tut.PinchTut = En("Pinch with two fingers to zoom the camera out.");
		tut.RotateTut = En("Swipe along the bar at the bottom to turn the camera.");
		tut.CamMoveTut = En("Swipe with one finger to move the camera.");
		tut.SelectTut = En("Tap your survivor to select him.");
		tut.MoveTut = En("Tap the marked spot on the ground to walk there.");
		tut.ZombieTalk = En("A zombie! Stay put: your survivor fights on his own.");
		tut.GetOutTut = En("Well done. Select your survivor and tap the car to get out of here.");
	}
}
