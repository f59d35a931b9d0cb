/*
 * About 29 objects in 100 swap their material for a random one from Mats, since only rolls 71 to
 * 99 pass; the rest keep their own.
 */
using System;
using UnityEngine;

[Serializable]
public class Car_levelRandomRoad : MonoBehaviour
{
	public Material[] Mats;

	public virtual void Start()
	{
		int roll = UnityEngine.Random.Range(0, 100);
		if (roll > 70)
		{
			base.renderer.material = Mats[UnityEngine.Random.Range(0, Mats.Length)];
		}
	}
}
