using System;
using UnityEngine;

[Serializable]
public class Projectile : MonoBehaviour
{
	public GameObject Target;
	public float Damage;
}
