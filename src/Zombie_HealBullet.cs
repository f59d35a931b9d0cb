/*
 * Flies toward Target at MoveSpeed. Within 0.3 units, it adds Heal to the zombie's health, lowers
 * planedDmg by the same amount and destroys itself. It also destroys itself once Target is gone.
 */
using System;
using UnityEngine;

[Serializable]
public class Zombie_HealBullet : MonoBehaviour
{
	public GameObject Target;
	public float Heal;
	public float MoveSpeed;
	public Zombie zombie;

	public virtual void Start()
	{
		if (Target != null)
		{
			// The Zombie component is cached once here, so Target must be set before Start runs.
			zombie = (Zombie)Target.GetComponent(typeof(Zombie));
		}
	}

	public virtual void Update()
	{
		Movement();
	}

	public virtual void Movement()
	{
		if (Target == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (Target != null && !(Vector3.Distance(base.transform.position, Target.transform.position) < 0.3f))
		{
			base.transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
			// Each move uses the facing from the previous frame, and LookAt then turns the bullet
			// for the next one.
			base.transform.LookAt(Target.transform.position);
		}
		else if (Target != null)
		{
			// The heal is skipped, not capped, if it would push health past Starthealth or if the
			// zombie is dead; for example, Starthealth 100, health 97 and Heal 5 give no heal. The
			// bullet is destroyed either way.
			if (!(zombie.Starthealth < zombie.health + Heal) && !zombie.dead)
			{
				zombie.health = zombie.health + Heal;
				zombie.planedDmg -= Heal;
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
