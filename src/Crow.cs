using System;
using UnityEngine;

[Serializable]
public class Crow : MonoBehaviour
{
	public bool dead;
	public int Exp;
	public float health;
	public float planedDmg;
	public int Scale;
	public int ZombieID;
}
