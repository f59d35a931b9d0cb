/*
 * Plays two scripted sequences off one accumulating Timer. The first is an intro that glides the
 * car to the origin, spawns Zombie and swings the camera to FinalPos/FinalRot. The second is a
 * death sequence that tosses the car while ramping GameControl.Speed. In a normal mission it ends
 * by setting Player.Dead. In a special mission it clears enemies and obstacles, scrolls layer-9
 * objects, hands control to a clone of Game_Camera and later resets the controller flags. Start
 * must run first because it caches Player, GameControl and the starting poses.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class CarMission_Camera : MonoBehaviour
{
	public GameObject[] AllObjects;
	/// <summary>
	/// Parallel to AllObjects by index; a zero vector marks a slot whose position has not been
	/// recorded yet.
	/// </summary>
	public Vector3[] AllObjectsPositions;
	/// <summary>
	/// Seconds into the running sequence; read by both animations and reset to 0 when the
	/// special-mission sequence finishes.
	/// </summary>
	public float Timer;
	/// <summary>
	/// 0 before the zombie spawns, 1 after it spawns, 2 once the camera has settled on FinalRot.
	/// </summary>
	public int InitialStates;
	public Vector3 FinalPos;
	public Vector3 FinalRot;
	public Vector3 IniCarPos;
	public GameObject Zombie;
	public CarMission_Car Player;
	public CarMission_GameController GameControl;
	public bool StartAnimationCheck;
	public Vector3 Death_IniPos;
	public Vector3 Death_IniRot;
	public bool updatedGrids;
	/// <summary>
	/// Running total of the shift applied along x and also along z to layer-9 objects.
	/// </summary>
	public float AmountMoved;
	public GameObject Game_Camera;
	public void  Start (){

		Player = (CarMission_Car) FindObjectOfType(typeof(CarMission_Car));
		GameControl = (CarMission_GameController) FindObjectOfType(typeof(CarMission_GameController));
		IniCarPos = Player.transform.position;
		Death_IniPos = transform.position;
		Death_IniRot = transform.rotation.eulerAngles;
	}

	public void  Update (){

		// The intro runs until StartAnimationCheck is set; after that the timer only advances
		// during game over.
		if(!GameControl.Destroyed && !StartAnimationCheck){
			Timer = Timer + Time.deltaTime * 1;
			StartAnimation();

		}else if (GameControl.GameOver){

			Timer = Timer + Time.deltaTime * 1;
			DeathAnimation();
		}
	}

	public void  DeathAnimation (){

		// During the first second the car rises, drifts along x and rolls, while the camera eases
		// back to its Start pose.
		if( Timer <= 1){
			
			CarMission_CarMotorEffect effect = (CarMission_CarMotorEffect)FindObjectOfType(typeof(CarMission_CarMotorEffect));
			effect.enabled = false;
			GameControl.Speed = 2;

			Vector3 playerPos = Player.transform.position;
			playerPos.x = Player.transform.position.x + Time.deltaTime * 0.9f;
			Player.transform.position = playerPos;
			playerPos = Player.transform.position;
			// Example: Timer 0.5 puts the car at height 0.5.
			playerPos.y = Mathf.Lerp(0, 1, Timer);
			Player.transform.position = playerPos;
			
			
			// Lerping from the current position with a growing t acts as an ease-in that lands on
			// the target at Timer 1.
			transform.position =  Vector3.Lerp(transform.position,Death_IniPos,Timer);
			
			
			Vector3 curEulerAngles = transform.rotation.eulerAngles;
			// Wraps yaw into -180..180 so the Lerp takes the short way, e.g. 350 becomes -10.
			if (curEulerAngles.y >= 180){
				curEulerAngles.y -= 360;
			}
			
			Quaternion playerRot = Player.transform.rotation;
			Vector3 playerEuler = playerRot.eulerAngles;
			playerEuler.z = Player.transform.rotation.eulerAngles.z - Time.deltaTime * 35;
			playerRot.eulerAngles = playerEuler;
			Player.transform.rotation = playerRot;
			
			Quaternion camRot = transform.rotation;
			camRot.eulerAngles = Vector3.Lerp( 	curEulerAngles,Death_IniRot,Timer);
			transform.rotation = camRot;
		}
		
		if (Timer >  1 && Timer<= 2) {

			// Example: Timer 1.5 gives Speed 1.25 and car height 0.75.
			GameControl.Speed  = Mathf.Lerp(2, 0.5f,Timer-1);
			Vector3 playerPos = Player.transform.position;
			playerPos.y = Mathf.Lerp(1, 0.5f,Timer-1);
			Player.transform.position = playerPos;

			Quaternion playerRot = Player.transform.rotation;
			Vector3 playerEuler = playerRot.eulerAngles;
			playerEuler.z  = Player.transform.rotation.eulerAngles.z - Time.deltaTime * 35;
			playerRot.eulerAngles = playerEuler;
			Player.transform.rotation = playerRot;

			playerRot = Player.transform.rotation;
			playerEuler = playerRot.eulerAngles;
			playerEuler.y  = Player.transform.rotation.eulerAngles.y - Time.deltaTime * 10;
			playerRot.eulerAngles = playerEuler;
			Player.transform.rotation = playerRot;
		}
		
		if (Timer >  2 && Timer<= 2.5f) {
			// Dividing by 2 means t only reaches 0.25 in this half-second window, so Speed climbs
			// from 0.5 to about 0.875.
			GameControl.Speed  = Mathf.Lerp(0.5f, 2,(Timer-2)/ 2);
			Quaternion playerRot = Player.transform.rotation;
			Vector3 playerEuler = playerRot.eulerAngles;
			playerEuler.y  = Player.transform.rotation.eulerAngles.y - Time.deltaTime * 20;
			playerRot.eulerAngles = playerEuler;
			Player.transform.rotation = playerRot;
		}
		
		if (Timer >  2.5f && Timer<= 3) {
			// Again t tops out at 0.25, so Speed falls from 2 to about 1.5 before the next window
			// sets it to 0.
			GameControl.Speed  = Mathf.Lerp(2, 0,  (Timer-2.5f)/ 2);
			
		}
		
		// In a normal mission, setting Dead is what makes CarMission_Car play its explosion.
		if (Timer> 3 && Timer <= 4 && GameControl.SpecialMission == false) {
			GameControl.Speed = 0;
			Player.Dead = true;
		}else if (Timer> 3 && Timer <= 4) {	
			
			CarLevel_Obstacle[] prefabObstacles = ( CarLevel_Obstacle[])FindObjectsOfType(typeof(CarLevel_Obstacle));
			GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
			
			for (int i = 0; i < Enemies.Length; i++) {
				
				Destroy(Enemies[i]);
				
			}
			
			for (int i = 0; i < prefabObstacles.Length; i++) {
				
				Destroy(prefabObstacles[i].gameObject);
				
			}
			// The scene snapshot is taken once so indices stay aligned with AllObjectsPositions on
			// later frames.
			if(updatedGrids == false){
				AllObjects = ( GameObject[])FindObjectsOfType(typeof(GameObject));
				AllObjectsPositions = new Vector3[AllObjects.Length];
				updatedGrids = true;	
			}
			
			for (int i = 0; i < AllObjects.Length; i++) {
				
				if (AllObjects[i] != null && AllObjects[i].layer == 9){
					
					// The position is recorded on the first frame of movement so the later reset
					// can return each object to it.
					if (AllObjectsPositions[i] == new Vector3(0,0,0))
						AllObjectsPositions[i] = AllObjects[i].transform.position;
					// Each layer-9 object moves at 16 units per second along both x and z.
					AllObjects[i].transform.position = AllObjects[i].transform.position + new Vector3(16,0,16) * Time.deltaTime * 1;		
				}
			}
			AmountMoved = AmountMoved + 16 * Time.deltaTime * 1;			
			
			
			
			Vector3 EulerEffect  =  Player.transform.rotation.eulerAngles;
			if (EulerEffect.y > 180)
			{
				EulerEffect.y -= 360;
			}
			Quaternion playerRot = Player.transform.rotation;
			playerRot.eulerAngles = Vector3.Lerp( EulerEffect,new Vector3(0,-30,0),Timer-3);
			Player.transform.rotation = playerRot;
			
			Vector3 playerPos = Player.transform.position;
			playerPos.y = Mathf.Lerp(Player.transform.position.y, 0, Timer- 3);
			Player.transform.position = playerPos;
			
			
			GameControl.Speed = 0;
			transform.position =  Vector3.Lerp(transform.position,Game_Camera.transform.position,Timer - 3);
			
			
			Vector3 MainCam  =  transform.rotation.eulerAngles;
			if (MainCam.y > 180)
			{
				MainCam.y -= 360;
			}
			
			Quaternion camRot = transform.rotation;
			camRot.eulerAngles = Vector3.Lerp( MainCam,Game_Camera.transform.rotation.eulerAngles,Timer - 3);
			transform.rotation = camRot;
			
		}
		
		// Clones Game_Camera at this camera's pose, enables the map and spawn components, then
		// deactivates this object, which stops its Update.
		if (Timer> 4.5f && Timer <= 5 && GameControl.SpecialMission) {
			updatedGrids = true;
			Instantiate(Game_Camera,transform.position,transform.rotation);
			
			GridCheck Grid =(GridCheck)(FindObjectOfType(typeof(GridCheck)));
			Grid.enabled = true;
			GoToMap Go = (GoToMap)(FindObjectOfType(typeof(GoToMap)));
			Go.enabled = true;
			PlayerSpawner Spawn = (PlayerSpawner)(FindObjectOfType(typeof(PlayerSpawner)));
			Spawn.enabled = true;
			Car_SpecialMissionControl Control = (Car_SpecialMissionControl)(FindObjectOfType(typeof(Car_SpecialMissionControl)));
			Control.enabled = true;
			
			gameObject.SetActive(false);		
		}
		
		// Timer is forced to 7 before lerping, so t is 1.5; Unity clamps Lerp t to 1, so
		// everything snaps to its target in one frame.
		if (Timer> 5.5f && Timer < 7 && GameControl.SpecialMission) {
			Timer = 7;
			GameControl.Speed = 0;
			for (int i = 0; i < AllObjects.Length; i++) {
				if (AllObjects[i] != null && AllObjects[i].layer == 9){
					
					AllObjects[i].transform.position =  Vector3.Lerp(AllObjects[i].transform.position, AllObjectsPositions[i],Timer - 5.5f);		
				}
			}
			transform.position =  Vector3.Lerp(transform.position ,FinalPos,Timer - 5.5f);
			Quaternion rot = Quaternion.Euler(FinalRot);
			transform.rotation = Quaternion.Lerp(transform.rotation, rot, Timer - 5.5f);
			
			Player.transform.position =  Vector3.Lerp(Player.transform.position,new Vector3(0,0,0),Timer - 5.5f);
			rot = Quaternion.Euler(new Vector3(0,0,0));
			Player.transform.rotation = Quaternion.Lerp(Player.transform.rotation, rot,Timer - 5.5f);
		}
		
		// Clears turrets and attackable targets and restores the controller flags so normal play
		// resumes at Speed 10.
		if (Timer> 7 && GameControl.SpecialMission) 	{
			Timer = 0;
			GameObject[] Turrets = GameObject.FindGameObjectsWithTag("Turret");
			for (int i = 0; i < Turrets.Length; i++) {
				
				Destroy(Turrets[i]);
				
			}
			
			GameObject[] Enemies = GameObject.FindGameObjectsWithTag("AtackableTargets");
			for (int i = 0; i < Enemies.Length; i++) {
				
				Destroy(Enemies[i]);
				
			}
			GameControl.Speed = 10;
			GameControl.Destroyed = false;
			GameControl.SpecialMission = false;
			GameControl.GameOver = false;
		}		
	}

	public void  StartAnimation (){
		
		// Timer/2 lands the car at the origin at Timer 2, with a z wobble of ±0.05 on top.
		if (Timer <= 4)
		{
			Player.transform.position = Vector3.Lerp(IniCarPos,new Vector3(0,0,0),Timer/2) +  new Vector3(0,0,Mathf.Sin (Time.time * 10) * 0.05f);

		}else{
			
			Player.transform.position = Player.transform.position +  new Vector3(0,0,Mathf.Sin (Time.time * 10) * 0.003f);

		}
		
		if (Timer <= 4)
		{
			// Camera height bobs between 1.3 and 1.7.
			float Finallogo = Mathf.Sin(Time.time * 2)/5+1.5f;
			Vector3 camPos = transform.position;
			camPos.y = Finallogo;
			transform.position = camPos;
				
		}
		Vector3 rotEffect = new Vector3();
		
		if (Timer >= 3 && InitialStates == 0){
			
			
			// The field is overwritten with the spawned instance; InitialStates stops a second
			// spawn on later frames.
			this.Zombie = (GameObject) Instantiate(this.Zombie,new Vector3(0,0,4),Quaternion.Euler(0,135,0));
			InitialStates = 1; 
		}

		if (Timer >= 4 && InitialStates == 1){
			
			
			transform.position =  Vector3.Lerp(transform.position ,FinalPos,Timer - 4);	
			rotEffect =  transform.rotation.eulerAngles;
			if (rotEffect.y > 180)
			{
				rotEffect.y -= 360;
			}
			Vector3 finalRot = Vector3.Lerp(rotEffect,FinalRot,Timer - 4);
			Quaternion camRot = transform.rotation;
			camRot.eulerAngles = finalRot;
			transform.rotation = camRot;
		}
		// Unity's Vector3 == is approximate, so this passes once Timer - 4 reaches 1 and the
		// clamped Lerp yields FinalRot.
		if( rotEffect == FinalRot) 
		{
			InitialStates = 2;
			StartAnimationCheck = true;
		}
		
	}
	public void  Main (){}
}
