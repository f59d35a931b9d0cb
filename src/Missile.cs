using System;
using UnityEngine;

[Serializable]
public class Missile : MonoBehaviour
{
	public float Damage;
	public Arrays ArraysList;
	public Character Mechanic;
}
