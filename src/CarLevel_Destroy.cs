using UnityEngine;

public class CarLevel_Destroy : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	// Removes the object once it scrolls past z -20.
	if(transform.position.z < -20)
			{
			Destroy(this.gameObject);
			}
	}
}
