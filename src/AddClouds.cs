/*
 * Spawns one copy of the Clouds prefab at the world origin with this object's rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class AddClouds : MonoBehaviour
{
	public GameObject Clouds;

	public virtual void Start()
	{
		UnityEngine.Object.Instantiate(Clouds, new Vector3(0, 0, 0), base.transform.rotation);
	}
}
