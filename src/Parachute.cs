/*
 * Drops the object from height 20 to InitialY at 5 units per second while it circles its start x
 * and z with a radius of 0.5. An optional shadow is held at height 0.1 during the fall. On
 * landing, it removes the parachute model and this script.
 */
using System;
using UnityEngine;

[Serializable]
public class Parachute : MonoBehaviour
{
	public GameObject ParachuteModel;
	public Transform Shadow;
	public bool IsTutorial;
	private float InitialY;
	private Vector3 StartPos;

	public virtual void Start()
	{
		if (IsTutorial)
		{
			// InitialY is read from the placed position only in tutorials; otherwise it stays 0
			// and the drop ends at ground level.
			InitialY = base.transform.position.y;
		}
		int startHeight = 20;
		Vector3 position = base.transform.position;
		position.y = startHeight;
		base.transform.position = position;
		// StartPos is taken after the lift to 20, so the circle is centred on the placed x and z.
		StartPos = base.transform.position;
	}

	public virtual void Update()
	{
		if (base.transform.position.y > InitialY)
		{
			if (Shadow != null)
			{
				float shadowHeight = 0.1f;
				Vector3 shadowPosition = Shadow.position;
				shadowPosition.y = shadowHeight;
				Shadow.position = shadowPosition;
			}
			float y = base.transform.position.y - Time.deltaTime * 5f;
			Vector3 position = base.transform.position;
			position.y = y;
			base.transform.position = position;
			// Sine and cosine at the same rate trace a circle of radius 0.5 that takes about 3.1
			// seconds per turn.
			float x = Mathf.Sin(Time.time * 2) / 2 + StartPos.x;
			position = base.transform.position;
			position.x = x;
			base.transform.position = position;
			float z = Mathf.Cos(Time.time * 2) / 2 + StartPos.z;
			position = base.transform.position;
			position.z = z;
			base.transform.position = position;
		}
		else
		{
			UnityEngine.Object.Destroy(ParachuteModel);
			// Only this component is removed, so the object stays where it landed.
			UnityEngine.Object.Destroy(this);
		}
	}
}
