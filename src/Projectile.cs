/*
 * A homing shot turns toward Target each frame and is removed if Target is gone. Within 0.3 units
 * it subtracts Damage from the health and planedDmg of the target's Zombie, or else its Crow.
 */
using System;
using UnityEngine;

[Serializable]
public class Projectile : MonoBehaviour
{
	public GameObject Target;
	public float Damage;
	public float MoveSpeed;

	public virtual void Update()
	{
		if (Target == null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (!(Vector3.Distance(transform.position, Target.transform.position) < 0.3f))
		{
			// The move comes before the turn, so each step follows the heading of the frame
			// before; the first step follows the spawn rotation.
			transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
			transform.LookAt(Target.transform.position);
		}
		else
		{
			// The turret booked this damage in planedDmg when it fired; now it is dealt.
			Zombie zombie = (Zombie)Target.GetComponent(typeof(Zombie));
			if (zombie != null)
			{
				zombie.health = zombie.health - Damage;
				zombie.planedDmg = zombie.planedDmg - Damage;
			}
			else
			{
				Crow crow = (Crow)Target.GetComponent(typeof(Crow));
				crow.health = crow.health - Damage;
				crow.planedDmg = crow.planedDmg - Damage;
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
