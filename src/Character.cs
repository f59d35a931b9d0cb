using System;
using UnityEngine;

[Serializable]
public class Character : MonoBehaviour
{
	public string Name;
	public float MaxHealth;
	public float Health;
	public float Damage;
	public float AtackSpeed;
	public float Range;
	public int Experience;
	public int Level;
	public int TechTree1Lvl;
	public int TechTree2Lvl;
	public int ID;
	public int TempID;
	public bool Selected;
	public bool Move;
	public bool isTuT;
	public int TutN;
	public float TookDamage;
	public bool Dead;
	public AudioClip[] Audio_BlaBla;

	public virtual void LevelUp()
	{
	}

	public virtual void RandomBlaBla(int Chance, AudioClip Clip, bool Force)
	{
	}
}
