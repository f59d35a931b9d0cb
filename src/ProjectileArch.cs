using System;
using UnityEngine;

[Serializable]
public class ProjectileArch : MonoBehaviour
{
	public Vector3 Target;
	public float Damage;
}
