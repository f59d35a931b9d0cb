using System;
using UnityEngine;
using System.Linq;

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
		ArraysList = (Arrays)((Arrays)FindObjectOfType(typeof(Arrays))).GetComponent(typeof(Arrays));
		for (int  i = 0; i < ArraysList.targets.Length; i++)
		{
			if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).Name == "Mechanic")
			{
				Mechanic = (Character)ArraysList.targets[i].GetComponent(typeof(Character));
				Damage = Mechanic.Damage;
			}

		}
		AnimatorScript = (Animator)GetComponent(typeof(Animator));
		if (AnimatorScript != null)
		{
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
			Vector3 newScale = scale;
			transform.localScale = newScale;
			if (AnimatorScript == null)
			{
				aimVector = transform.position - CurrentTarget.transform.position;
			}
			else
			{
				aimVector = CurrentTarget.transform.position - transform.position;
			}

			this.RotateFloat += Time.deltaTime * 1f + Time.deltaTime;
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(aimVector.normalized),this.AtackSpeedTimer);
			if (AnimatorScript == null)
			{
				int  rotationX = 0;
				Quaternion xRotation = transform.rotation;
				Vector3 xEuler = xRotation.eulerAngles;
				xEuler.x = rotationX;
				Vector3 newXEuler = xEuler;
				xRotation.eulerAngles = newXEuler;
				Quaternion newXRotation = xRotation;
				transform.rotation = newXRotation;
				int  rotationZ = 90;
				Quaternion zRotation = transform.rotation;
				Vector3 zEuler = zRotation.eulerAngles;
				zEuler.z = rotationZ;
				Vector3 newZEuler = zEuler;
				zRotation.eulerAngles = newZEuler;
				Quaternion newZRotation = zRotation;
				transform.rotation = newZRotation;
			}

		}
		Atack();
	}

	public virtual void Atack ()
	{
		if (AnimatorScript != null)
		{
			AnimatorScript.SetBool("Atack",false);
		}

		AtackSpeedTimer += Time.deltaTime * (float)1;
		if (CurrentTarget == null)
		{
		}
		else if (AtackSpeedTimer <= AtackSpeed)
		{
		}
		else
		{
			float distance = Vector3.Distance(transform.position,CurrentTarget.transform.position);
			if (distance >= AtackRange)
			{
			}
			else
			{
				if (AnimatorScript != null)
				{
					AnimatorScript.SetBool("Atack",true);
				}

				AtackSpeedTimer = 0;
				Projectile bulletTurret = null;
				float scaleZ = (float)InitialScale * 0.7f;
				Vector3 scale = transform.localScale;
				scale.z = scaleZ;
				Vector3 newScale = scale;
				transform.localScale = newScale;
				bulletTurret = (Projectile)Instantiate(bullet,BarrelPoint.position,transform.rotation);
				bulletTurret.Target = CurrentTarget;
				bulletTurret.Damage = Damage;
				Zombie Zombi = (Zombie)CurrentTarget.GetComponent(typeof(Zombie));
				if (Zombi != null)
				{
					Zombi.planedDmg = Zombi.planedDmg + Damage;
					if ((Zombi.health - Zombi.planedDmg) <= 0)
					{
						if (Mechanic != null)
						{
							Mechanic.Experience = (int)(Mechanic.Experience + Zombi.Exp);
						}

						Zombi.dead = true;
						CurrentTarget = null;
					}

				}
				else
				{
					Crow Corbo = (Crow)CurrentTarget.GetComponent(typeof(Crow));
					Corbo.planedDmg = Corbo.planedDmg + Damage;
					if ((Corbo.health - Corbo.planedDmg) <= 0)
					{
						if (Mechanic != null)
						{
							Mechanic.Experience = Mechanic.Experience + Corbo.Exp;
						}

						Corbo.dead = true;
						CurrentTarget = null;
					}

				}

			}

		}

	}

	public virtual void GetTarget ()
	{
		for (int  i = 0; i < System.Linq.Enumerable.Count<UnityEngine.GameObject>(ArraysList.targetsZombies); i++)
		{
			if (ArraysList.targetsZombies[i] != null)
			{
				Zombie Zombi = (Zombie)ArraysList.targetsZombies[i].GetComponent(typeof(Zombie));
				if (Zombi != null)
				{
					if (OtherWeapon != null)
					{
						if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
						{
							if (OtherWeapon.CurrentTarget != ArraysList.targetsZombies[i])
							{
								if (Zombi.dead == false)
								{
									if (CurrentTarget != null)
									{
										float targetDistance = Vector3.Distance(ArraysList.targetsZombies[i].transform.position,transform.position);
										float currentDistance = Vector3.Distance(CurrentTarget.transform.position,transform.position);
										if (targetDistance > currentDistance)
										{
										}
										else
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
				else
				{
					Crow Corbo = (Crow)ArraysList.targetsZombies[i].GetComponent(typeof(Crow));
					if (Corbo.dead == false)
					{
						if (CheckRayCast(transform.position,ArraysList.targetsZombies[i].transform.position) == false)
						{
							if (CurrentTarget != null)
							{
								float targetDistance = Vector3.Distance(ArraysList.targetsZombies[i].transform.position,transform.position);
								float currentDistance = Vector3.Distance(CurrentTarget.transform.position,transform.position);
								if (targetDistance > currentDistance)
								{
								}
								else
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

	public virtual bool CheckRayCast (Vector3 startPoint, Vector3 endPoint)
	{
		RaycastHit hitLaser;
		Ray ray = new Ray(startPoint,endPoint);
		return Physics.Raycast(ray.origin + Vector3.up,((endPoint - startPoint).normalized) * Vector3.Distance(startPoint,endPoint),out hitLaser) && (hitLaser.distance < Vector3.Distance(startPoint,endPoint));
	}

}
