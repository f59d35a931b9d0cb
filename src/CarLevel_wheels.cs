using UnityEngine;

public class CarLevel_wheels : MonoBehaviour
{
	public CarLevel_wheels()
	{
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Spins at 720 degrees per second, which is two turns, whatever the game speed.
		transform.Rotate(new Vector3(0, 0, -720f) * Time.deltaTime);
	}
}
