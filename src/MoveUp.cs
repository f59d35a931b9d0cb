/*
 * Moves the object along world z at one unit per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveUp : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float z = base.transform.position.z + Time.deltaTime * 1f;
		Vector3 position = base.transform.position;
		position.z = z;
		base.transform.position = position;
	}
}
