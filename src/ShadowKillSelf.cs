using System;
using UnityEngine;

[Serializable]
public class ShadowKillSelf : MonoBehaviour
{
	public GameObject Owner;

	// The shadow goes with its owner.
	public virtual void Update()
	{
		if (Owner == null)
			Destroy(gameObject);
	}
}
