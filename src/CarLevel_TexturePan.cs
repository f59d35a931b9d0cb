using UnityEngine;

public class CarLevel_TexturePan : MonoBehaviour {
 
	public CarMission_GameController GameControl;
	
	public float move;
	// Use this for initialization
	public virtual void Start () {
			
	GameControl = (CarMission_GameController)FindObjectOfType(typeof(CarMission_GameController));
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	// The offset falls by a quarter of Speed per second. For example, Speed 8 gives 2 texture
	// repeats per second.
	move -=  Time.deltaTime * GameControl.Speed * 0.25f;
	renderer.material.mainTextureOffset = new Vector2 (0, move);
	}
}
