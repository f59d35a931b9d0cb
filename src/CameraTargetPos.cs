using UnityEngine;

public class CameraTargetPos : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Together these lines pin the local position to (0, 3, 28) every frame.
		transform.localPosition = Vector3.forward * 28;
		transform.localPosition = new Vector3(transform.localPosition.x, 3, transform.localPosition.z);
	}

}
