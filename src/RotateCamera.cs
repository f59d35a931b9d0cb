/*
 * Orbits the object around the point (16, 0, 11) about the vertical axis at 5 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateCamera : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		base.transform.RotateAround(new Vector3(16, 0, 11), -Vector3.up, 5 * Time.deltaTime);
	}
}
