/*
 * A missile flies straight ahead and destroys itself after 3 seconds. Each frame it hits the first
 * listed zombie that has health left and is within one unit. On a killing hit it credits the
 * zombie's Exp to Mechanic.
 */
using System;
using UnityEngine;

[Serializable]
public class Missile : MonoBehaviour
{
	public float Damage;
	public Arrays ArraysList;
	public Character Mechanic;
	public float MoveSpeed;

	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject, 3);
	}

	public virtual void Update()
	{
		transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
		for (int i = 0; i < ArraysList.targetsZombies.Length; i++)
		{
			if (ArraysList.targetsZombies[i] != null && Vector3.Distance(transform.position, ArraysList.targetsZombies[i].transform.position) < 1)
			{
				Zombie zombie = (Zombie)ArraysList.targetsZombies[i].GetComponent(typeof(Zombie));
				// A zombie already at zero health is passed over, so it takes no missile and gives
				// no second experience award.
				if (zombie != null && zombie.health > 0)
				{
					zombie.health = zombie.health - Damage;
					if (zombie.health <= 0 && Mechanic != null)
					{
						Mechanic.Experience = (int)(Mechanic.Experience + zombie.Exp);
					}
					UnityEngine.Object.Destroy(gameObject);
					return;
				}
			}
		}
	}
}
