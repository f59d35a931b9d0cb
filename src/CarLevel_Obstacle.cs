/*
 * Obstacle that randomizes its facing when spawned, scrolls toward -z at the controller's Speed
 * unless it is a hit box, and ends the run when within 0.4 units of any "Car"-tagged object. On a
 * hit it hands its parent over to CarLevel_SceneryMove, removes itself and sets GameOver.
 */
using UnityEngine;

public class CarLevel_Obstacle : MonoBehaviour {

	public CarMission_GameController GameControl;
	public GameObject[] Player;
	public bool IsHitBox;
	
	private bool Done;

	// Use this for initialization
	public virtual void Start () {
	
		int num;
		Vector3 angles = transform.rotation.eulerAngles;
		angles.y += Random.Range(-20,20);
		transform.rotation = Quaternion.Euler(angles);
		num =  Random.Range(0,100);
		
		if (num < 50){
		
		angles = transform.rotation.eulerAngles;
		angles.y += 180;
		transform.rotation = Quaternion.Euler(angles);
		
		}
		
		// Looked up once; cars spawned after Start are not checked.
		Player = GameObject.FindGameObjectsWithTag("Car");
		
		GameControl = (CarMission_GameController)FindObjectOfType(typeof(CarMission_GameController));

	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (!IsHitBox) Movement();
		DistanceCheck();
	}
	
	public virtual void Movement() 
	{
		Vector3 pos = transform.position;
		pos.z -= Time.deltaTime * GameControl.Speed;
		transform.position = pos;
	}
	
	public virtual void DistanceCheck()
	{
		
	for( var cnt = 0 ;cnt < Player.Length ;cnt++ )
		{
			if(Vector3.Distance (transform.position,Player[cnt].transform.position) < 0.4f)
			{
				// The parent's obstacle component is replaced with scenery movement, so it keeps
				// scrolling at Speed.
				Destroy(transform.parent.gameObject.GetComponent(typeof(CarLevel_Obstacle)));
				transform.parent.gameObject.AddComponent(typeof(CarLevel_SceneryMove));
				Destroy(this);
				Done = true;
				GameControl.GameOver = true;
			}
		}
	}
	
	public virtual void LateUpdate()
	{ 
		// Done limits this to the instance that registered the hit.
		if (GameControl.GameOver && Done == true) GameControl.Speed = 0;
	}
}
