/*
 * Every Cooldown seconds, heals by Heal each damaged zombie in the shared targetsZombies list that
 * is within 5 units, capped at its Starthealth. It then spawns the GraphicsHeal effect half a unit
 * above this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Zombie_Heal : MonoBehaviour
{
	public Arrays ArraysList;
	public float Cooldown;
	public float Timer;
	public float Heal;
	public GameObject GraphicsHeal;

	public virtual void Start()
	{
		// A Heal of 0 is treated as unset and replaced by 5.
		if (Heal == 0)
		{
			Heal = 5;
		}
		ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
	}

	public virtual void Update()
	{
		Timer += Time.deltaTime * 1;
		// Timer must strictly exceed Cooldown; with Cooldown 0, a heal happens on every frame
		// whose deltaTime is above zero.
		if (!(Timer <= Cooldown))
		{
			Timer = 0;
			GameObject[] targetsZombies = ArraysList.targetsZombies;
			int i = 0;
			int length = targetsZombies.Length;
			while (i < length)
			{
				// Skips null slots, objects without a Zombie component, zombies 5 or more units
				// away and zombies already at or above Starthealth. For example, health 98 with
				// Heal 5 and Starthealth 100 becomes 100.
				if (!(targetsZombies[i] == null) && !((Zombie)targetsZombies[i].GetComponent(typeof(Zombie)) == null) && !(Vector3.Distance(targetsZombies[i].transform.position, base.transform.position) >= 5) && !(((Zombie)targetsZombies[i].GetComponent(typeof(Zombie))).health >= ((Zombie)targetsZombies[i].GetComponent(typeof(Zombie))).Starthealth))
				{
					((Zombie)targetsZombies[i].GetComponent(typeof(Zombie))).health = Mathf.Min(((Zombie)targetsZombies[i].GetComponent(typeof(Zombie))).health + Heal, ((Zombie)targetsZombies[i].GetComponent(typeof(Zombie))).Starthealth);
				}
				i++;
			}
			// The effect spawns each cooldown even when no zombie was healed.
			UnityEngine.Object.Instantiate(GraphicsHeal, base.transform.position + Vector3.up / 2, base.transform.rotation);
		}
	}
}
