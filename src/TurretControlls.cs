/*
 * Runs a single-barrel turret that chooses its own target. Start finds the shared Arrays
 * component, takes Damage from the "Mechanic" character and matches the Animator speed to the fire
 * rate. Each frame, Update calls GetTarget, aims, and then calls Atack. Atack spawns a Projectile
 * at CurrentTarget and books its damage in advance, so a target that is already doomed is marked
 * dead and dropped while the shot is still in flight, and the Mechanic gets experience for it.
 * GetTarget and Atack share AtackSpeedTimer, and switching to a new target restarts the cooldown.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretControlls : MonoBehaviour
{
	public GameObject CurrentTarget;
	public Projectile bullet;
	public Arrays ArraysList;
	public float AtackSpeed;
	public float Damage;
	public float AtackRange;
	public float AtackSpeedTimer;
	public Animator AnimatorScript;
	public float InitialScale;
	public TurretControlls OtherWeapon;
	public Transform BarrelPoint;
	public Character Mechanic;
	public float RotateFloat;

	public virtual void Start ()
	{
		InitialScale = transform.localScale.z;
		ArraysList = (Arrays)FindObjectOfType(typeof(Arrays));
		for (int  i = 0; i < ArraysList.targets.Length; i++)
		{
			if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).Name == "Mechanic")
			{
				Mechanic = (Character)ArraysList.targets[i].GetComponent(typeof(Character));
				// When the Mechanic is found, its damage replaces the inspector value. Otherwise
				// Damage keeps what was set in the inspector.
				Damage = Mechanic.Damage;
			}

		}
		AnimatorScript = (Animator)GetComponent(typeof(Animator));
		if (AnimatorScript != null)
		{
			// Animation speed scales inversely with the cooldown. For example, an AtackSpeed of
			// 0.65 gives a speed of 1.3 / 0.65 = 2.
			AnimatorScript.speed = 1.3f / AtackSpeed;
		}

	}

	public virtual void Update ()
	{
		GetTarget();
		if (CurrentTarget != null)
		{
			Vector3 aimVector;
			float scaleZ = Mathf.Lerp(transform.localScale.z,InitialScale,AtackSpeedTimer);
			Vector3 scale = transform.localScale;
			scale.z = scaleZ;
			transform.localScale = scale;
			// Without an Animator the aim vector points from the target back to the turret, and
			// the pitch and roll override below is applied. Animated models use the direct vector
			// and keep their full rotation.
			if (AnimatorScript == null)
			{
				aimVector = transform.position - CurrentTarget.transform.position;
			}
			else
			{
				aimVector = CurrentTarget.transform.position - transform.position;
			}

			this.RotateFloat += Time.deltaTime * 1f + Time.deltaTime;
			// The blend factor is the cooldown timer, so the turn eases in after each shot and
			// becomes an instant snap once the timer reaches 1.
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(aimVector.normalized),this.AtackSpeedTimer);
			if (AnimatorScript == null)
			{
				Quaternion xRotation = transform.rotation;
				Vector3 xEuler = xRotation.eulerAngles;
				xEuler.x = 0;
				xRotation.eulerAngles = xEuler;
				transform.rotation = xRotation;
				Quaternion zRotation = transform.rotation;
				Vector3 zEuler = zRotation.eulerAngles;
				// Pitch is zeroed and roll is pinned at 90 degrees, so only yaw follows the
				// target.
				zEuler.z = 90;
				zRotation.eulerAngles = zEuler;
				transform.rotation = zRotation;
			}

		}
		Atack();
	}

	public virtual void Atack ()
	{
		if (AnimatorScript != null)
		{
			// The Atack flag is cleared every frame, so it is true only during the frame in which
			// a shot fires.
			AnimatorScript.SetBool("Atack",false);
		}

		AtackSpeedTimer += Time.deltaTime * 1;
		if (CurrentTarget != null && AtackSpeedTimer > AtackSpeed)
		{
			float distance = Vector3.Distance(transform.position,CurrentTarget.transform.position);
			if (distance < AtackRange)
			{
				if (AnimatorScript != null)
				{
					AnimatorScript.SetBool("Atack",true);
				}

				// The timer is reset and the turret shrinks to 70% of its depth. For example, an
				// InitialScale of 1 becomes 0.7, and Update lerps it back.
				AtackSpeedTimer = 0;
				float scaleZ = InitialScale * 0.7f;
				Vector3 scale = transform.localScale;
				scale.z = scaleZ;
				transform.localScale = scale;
				Projectile bulletTurret = (Projectile)Instantiate(bullet,BarrelPoint.position,transform.rotation);
				bulletTurret.Target = CurrentTarget;
				bulletTurret.Damage = Damage;
				Zombie zombie = (Zombie)CurrentTarget.GetComponent(typeof(Zombie));
				if (zombie != null)
				{
					// planedDmg sums the damage of shots already fired. For example, with health
					// 10, planedDmg 6 and Damage 5, planedDmg becomes 11 and 10 − 11 ≤ 0, so the
					// zombie is marked dead, experience is awarded and the target is released
					// before the hit lands.
					zombie.planedDmg = zombie.planedDmg + Damage;
					if ((zombie.health - zombie.planedDmg) <= 0)
					{
						if (Mechanic != null)
						{
							Mechanic.Experience = (int)(Mechanic.Experience + zombie.Exp);
						}

						zombie.dead = true;
						CurrentTarget = null;
					}

				}
				else
				{
					// Any target without a Zombie component is treated as a Crow.
					Crow crow = (Crow)CurrentTarget.GetComponent(typeof(Crow));
					crow.planedDmg = crow.planedDmg + Damage;
					if ((crow.health - crow.planedDmg) <= 0)
					{
						if (Mechanic != null)
						{
							Mechanic.Experience = Mechanic.Experience + crow.Exp;
						}

						crow.dead = true;
						CurrentTarget = null;
					}

				}

			}

		}

	}

	public virtual void GetTarget ()
	{
		// Each valid candidate that is at least as close as the current target replaces it, so the
		// loop ends on the nearest one, and among equal distances the later entry wins. Zombies
		// are considered only when OtherWeapon is assigned and is not aiming at the same zombie.
		// Crows skip that check.
		for (int  i = 0; i < ArraysList.targetsZombies.Length; i++)
		{
			if (ArraysList.targetsZombies[i] != null)
			{
				Zombie zombie = (Zombie)ArraysList.targetsZombies[i].GetComponent(typeof(Zombie));
				if (zombie != null)
				{
					if (OtherWeapon != null)
					{
						// A false result from CheckRayCast means the line of sight is clear.
						if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
						{
							if (OtherWeapon.CurrentTarget != ArraysList.targetsZombies[i])
							{
								if (zombie.dead == false)
								{
									if (CurrentTarget != null)
									{
										float targetDistance = Vector3.Distance(ArraysList.targetsZombies[i].transform.position,transform.position);
										float currentDistance = Vector3.Distance(CurrentTarget.transform.position,transform.position);
										if (targetDistance <= currentDistance)
										{
											if (CurrentTarget != ArraysList.targetsZombies[i])
											{
												// Switching targets restarts the cooldown, which
												// delays the first shot at the new target.
												AtackSpeedTimer = 0;
											}

											CurrentTarget = ArraysList.targetsZombies[i];
											continue;
										}

									}
									else
									{
										if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
										{
											if (CurrentTarget != ArraysList.targetsZombies[i])
											{
												AtackSpeedTimer = 0;
											}

											CurrentTarget = ArraysList.targetsZombies[i];
										}

									}

								}

							}

						}

					}

				}
				else
				{
					Crow crow = (Crow)ArraysList.targetsZombies[i].GetComponent(typeof(Crow));
					if (crow.dead == false)
					{
						if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
						{
							if (CurrentTarget != null)
							{
								float targetDistance = Vector3.Distance(ArraysList.targetsZombies[i].transform.position,transform.position);
								float currentDistance = Vector3.Distance(CurrentTarget.transform.position,transform.position);
								if (targetDistance <= currentDistance)
								{
									if (CurrentTarget != ArraysList.targetsZombies[i])
									{
										AtackSpeedTimer = 0;
									}

									CurrentTarget = ArraysList.targetsZombies[i];
									continue;
								}

							}
							else
							{
								if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
								{
									if (CurrentTarget != ArraysList.targetsZombies[i])
									{
										AtackSpeedTimer = 0;
									}

									CurrentTarget = ArraysList.targetsZombies[i];
								}

							}

						}

					}

				}

			}

		}

	}

	/// <summary>
	/// Only the origin of the constructed Ray is used. The cast starts one unit above startPoint,
	/// runs toward endPoint with no length limit, and returns true only for a hit closer than the
	/// distance between the points. For example, with points 10 apart and an obstacle at 4, it
	/// returns true (blocked).
	/// </summary>
	public virtual bool CheckRayCast (Vector3 startPoint, Vector3 endPoint)
	{
		RaycastHit hitLaser;
		Ray ray = new Ray(startPoint,endPoint);
		return Physics.Raycast(ray.origin + Vector3.up,((endPoint - startPoint).normalized) * Vector3.Distance(startPoint,endPoint),out hitLaser) && (hitLaser.distance < Vector3.Distance(startPoint,endPoint));
	}

}
