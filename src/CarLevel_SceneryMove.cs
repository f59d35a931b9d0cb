using UnityEngine;

public class CarLevel_SceneryMove : MonoBehaviour {

	public CarMission_GameController GameControl;
	
	// Use this for initialization
	public virtual void Start () {
		// The controller is looked up once. Speed then moves this object toward -z every frame.
		GameControl = (CarMission_GameController)FindObjectOfType(typeof(CarMission_GameController));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector3 pos = transform.position;
		pos.z -= Time.deltaTime * GameControl.Speed;
		transform.position = pos;
	}
}
