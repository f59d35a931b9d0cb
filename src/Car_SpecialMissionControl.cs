/*
 * Runs a timed survival mission. Once the grid reports done, a coroutine places zombie spawners
 * along the map edges, while pickups appear one at a time, each made the camera's target, with the
 * player spawner as the last target. A 30-second timer counts down only while some Character is
 * alive. At zero it removes spawn points, sets enemy health to -1, destroys players and hands over
 * to the car camera, disabling the map, grid, spawner and this script. Start must find these scene
 * objects before Update uses them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Car_SpecialMissionControl : MonoBehaviour
{
	//spawning of zombies
	public int NSpawn;
	public GameObject[] Spawn;

	public GridCheck Grid;
	
	public bool LoadedSpawn;
	
	public GameObject Car_Target;
	public Arrays ArraysList;
	
	public RandomLevel randomLvl;
	public GoToMap GoMapScript;
	public GameObject OldCamera;
	//spawning of target pickups
	public GameObject[] TargetPickUp;
	public int NTargets;
	public CameraBehavior CameraScript;
	public PlayerSpawner StartPos;
	
	public bool SpawnDone;
	

	public Car_SpecialMissionControl(){}

	public void Start ()
	{

		randomLvl = (RandomLevel)FindObjectOfType(typeof(RandomLevel));
		randomLvl.TimeBasedTimer = 30;
		Grid = (GridCheck)FindObjectOfType(typeof(GridCheck));		
		StartPos = (PlayerSpawner)FindObjectOfType(typeof(PlayerSpawner));		
		GoMapScript = (GoToMap)FindObjectOfType(typeof(GoToMap));
		CameraScript = (CameraBehavior)Camera.main.GetComponent(typeof(CameraBehavior));
		ArraysList = (Arrays)FindObjectOfType(typeof(Arrays));

	}

	public void Update ()
	{
		// LoadedSpawn is set right after the coroutine starts, so spawner placement begins once
		// only.
		if(Grid.done == true && !LoadedSpawn)
		{
			StartCoroutine(LoadSpawn()); 
			LoadedSpawn = true;
		}
		// Runs every frame after the grid is done, but a new pickup appears only while the camera
		// has no target.
		if(Grid.done == true) SpawnTargets();

		if(LoadedSpawn == true)
		{
			Character[] Survivors = (Character[])FindObjectsOfType(typeof(Character));
			bool anyAlive = false;
			
			foreach(Character survivor in Survivors)
			{
				if(!survivor.Dead)
					anyAlive = true;
			}

			// Time.deltaTime is subtracted each frame, so the timer drains in real seconds and
			// stops while every survivor is dead.
			if(anyAlive == true)
				randomLvl.TimeBasedTimer -= Time.deltaTime *1;
			
			if(randomLvl.TimeBasedTimer <= 0)
			{
				// Spawn points are removed first so nothing new spawns during the ending.
				SpawnPoint[] SPawns = (SpawnPoint[])FindObjectsOfType(typeof(SpawnPoint));
				foreach(SpawnPoint Sp in SPawns)
				{
					Destroy(Sp);
				}
				
				
				GameObject[] MonsterList= GameObject.FindGameObjectsWithTag("Enemy");
				foreach(GameObject Monster in MonsterList){
					
					if(Monster.GetComponent(typeof(Zombie)) != null)
					{
						((Zombie)Monster.GetComponent(typeof(Zombie))).health = -1;
					}
					if(Monster.GetComponent(typeof(Crow)) != null)
					{
						((Crow)Monster.GetComponent(typeof(Crow))).health = -1;
					}
				}
				GameObject[] PlayerList= GameObject.FindGameObjectsWithTag("Player");
				foreach(GameObject Player in PlayerList){
					Destroy(Player);
					
				}
				
				
				Car_Target.SetActive(false);

				
				// The car camera takes the main camera's position and rotation before the main
				// camera is switched off.
				OldCamera.gameObject.transform.position = Camera.main.transform.position;
				OldCamera.gameObject.transform.rotation = Camera.main.transform.rotation;
				
				OldCamera.gameObject.SetActive(true);			
				((CarMission_Camera)OldCamera.GetComponent(typeof(CarMission_Camera))).Timer = 5.25f;
				CarMission_CarMotorEffect CarSound =(CarMission_CarMotorEffect)FindObjectOfType(typeof(CarMission_CarMotorEffect));
				CarSound.enabled = true;
				GoToMap GoMap =(GoToMap)FindObjectOfType(typeof(GoToMap));
				GoMap.enabled = false;
				GridCheck GridScript =(GridCheck)FindObjectOfType(typeof(GridCheck));
				GridScript.enabled = false;
				PlayerSpawner Spawner =(PlayerSpawner)FindObjectOfType(typeof(PlayerSpawner));
				Spawner.enabled = false;
				Car_SpecialMissionControl Control =(Car_SpecialMissionControl)FindObjectOfType(typeof(Car_SpecialMissionControl));
				Control.enabled = false;
				
				Camera.main.gameObject.SetActive(false);
			}
		}
		
	}
	
	
	public IEnumerator  LoadSpawn (){
		
		// Each pass waits one frame, then picks an edge with 25% odds each (z=0, z=30, x=0 or
		// x=30) at an even offset from 0 to 28. If the cell is taken, nothing changes and the next
		// frame tries again. Prefabs are used from the last index down, so NSpawn 3 uses Spawn[2],
		// then [1], then [0].
		while(NSpawn >0)
		{
			yield return null;
			int randomSpot = Random.Range(0,100);
			GameObject SpawnP  = null;
			int randomPos = Random.Range(0,15);
			
			if(randomSpot < 25)
			{
				if(!Grid.GridList[Grid.GetN(new Vector3(randomPos*2, 0,0))])
				{
					SpawnP = (GameObject)Instantiate(Spawn[NSpawn-1], new Vector3(randomPos*2, 0,0), transform.rotation);
					NSpawn-=1;
				}
			}
			else if(randomSpot < 50)
			{
				if(!Grid.GridList[Grid.GetN(new Vector3(randomPos*2, 0,30))])
				{
					SpawnP = (GameObject)Instantiate(Spawn[NSpawn-1], new Vector3(randomPos*2, 0,30), transform.rotation);
					NSpawn-=1;
				}
			}
			else if(randomSpot < 75)
			{
				if(!Grid.GridList[Grid.GetN(new Vector3(0, 0,randomPos*2))])
				{
					SpawnP = (GameObject)Instantiate(Spawn[NSpawn-1], new Vector3(0, 0,randomPos*2), transform.rotation);
					NSpawn-=1;
				}
				
			}
			else if(randomSpot < 100)
			{
				if(!Grid.GridList[Grid.GetN(new Vector3(30, 0,randomPos*2))])
				{
					SpawnP = (GameObject)Instantiate(Spawn[NSpawn-1], new Vector3(30, 0,randomPos*2), transform.rotation);
					NSpawn-=1;
				}
			}
		}

		
	}

	
	public  void  SpawnTargets (){
		if(StartPos == null)
			StartPos = (PlayerSpawner)FindObjectOfType(typeof(PlayerSpawner));
		

		
		
		if(NTargets >0 && CameraScript.Target == null)
		{
			// Both axes fall between 2 and GridSize*GridSquareSize-3. With size 16 and square 2,
			// that is 2 to 29.
			Vector3 RandPos = new Vector3(Random.Range(2f, Grid.GridSize*Grid.GridSquareSize-3), 0, Random.Range(2f, Grid.GridSize *Grid.GridSquareSize-3));
			if(!Grid.GridList[Grid.GetN(RandPos)])
			{
				// The position goes through GetN and back through GetCoords, so the pickup sits at
				// its grid cell's coordinates, not at the raw random point.
				GameObject pickUpObject = (GameObject)Instantiate(TargetPickUp[NTargets - 1],Grid.GetCoords(Grid.GetN(RandPos)), transform.rotation);
				
				NTargets-=1;
				
				CameraScript.Target = pickUpObject;

			}
		}

		// SpawnDone makes sure the camera is sent to the player spawner only once.
		if(NTargets == 0 && CameraScript.Target == null && !SpawnDone)
		{
			CameraScript.Target = StartPos.gameObject;
			SpawnDone = true;
		}
	}
}
