/*
 * In Awake, the object survives with a chance of Chance percent: Chance 30 keeps rolls 0 to 29.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomObject : MonoBehaviour
{
	public int Chance;

	public virtual void Awake()
	{
		int roll = UnityEngine.Random.Range(0, 100);
		if (roll >= Chance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
