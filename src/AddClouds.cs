using System;
using UnityEngine;

[Serializable]
public class AddClouds : MonoBehaviour
{
	public GameObject Clouds;

	public virtual void Start()
	{
		GameObject clouds = null;
		clouds = (GameObject)UnityEngine.Object.Instantiate(Clouds, new Vector3(0, 0, 0), base.transform.rotation);
	}
}
