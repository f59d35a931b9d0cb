using System;
using UnityEngine;

[Serializable]
public class Rope : MonoBehaviour
{
	public Transform Civilian;
	public Transform HeliCopter;

	// Hauls the civilian up to the helicopter; once aboard, the civilian and the rope go.
	public virtual void Update()
	{
		Civilian.position = Vector3.Lerp(Civilian.position, HeliCopter.position, Time.deltaTime * 2);
		transform.position = Civilian.position;
		if (Vector3.Distance(Civilian.position, HeliCopter.position) < 0.5f)
		{
			Destroy(Civilian.gameObject);
			Destroy(gameObject);
		}
	}
}
