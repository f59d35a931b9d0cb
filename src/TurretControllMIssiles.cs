/*
 * Runs a multi-barrel missile turret. Start looks up the shared Arrays component, caches the
 * character whose Name is "Mechanic" and records the resting Z scale. Each frame, Update eases the
 * turret back to that scale and turns it toward CurrentTarget, then calls Atack. Atack fires one
 * Missile from every barrel when any zombie entry is within AtackRange and the cooldown has
 * passed. CurrentTarget is only read in this file, so aiming happens only when something else
 * assigns it.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretControllMIssiles : MonoBehaviour
{
	public GameObject CurrentTarget;
	public Missile bullet;
	public float AtackSpeed;
	public float Damage;
	public float AtackRange;
	public float AtackSpeedTimer;
	public float InitialScale;
	public Transform[] BarrelPoint;
	public Arrays ArraysList;
	public Character Mechanic;
	public float RotateFloat;

	public virtual void Start ()
	{
		ArraysList = (Arrays)FindObjectOfType(typeof(Arrays));
		for (int  i = 0; i < ArraysList.targets.Length; i++)
		{
			if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).Name == "Mechanic")
			{
				Mechanic = (Character)ArraysList.targets[i].GetComponent(typeof(Character));
			}

		}
		InitialScale = transform.localScale.z;
	}

	public virtual void Update ()
	{
		if (CurrentTarget != null)
		{
			Vector3 aimVector;
			// The cooldown timer is the Lerp factor, so the recoil shrink from Atack is undone
			// gradually and snaps fully back once the timer reaches 1 second.
			float scaleZ = Mathf.Lerp(transform.localScale.z,InitialScale,AtackSpeedTimer);
			Vector3 scale = transform.localScale;
			scale.z = scaleZ;
			transform.localScale = scale;
			aimVector = CurrentTarget.transform.position - transform.position;
			this.RotateFloat += Time.deltaTime * 1f + Time.deltaTime;
			// The same timer sets the turn rate: the turn is slow right after a shot and reaches
			// the full look rotation at a timer of 1 or more.
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(aimVector.normalized),this.AtackSpeedTimer);
			Quaternion xRotation = transform.rotation;
			Vector3 xEuler = xRotation.eulerAngles;
			// Dropping pitch leaves only yaw toward the target, and the next block then pins roll
			// at 250 degrees.
			xEuler.x = 0;
			xRotation.eulerAngles = xEuler;
			transform.rotation = xRotation;
			Quaternion zRotation = transform.rotation;
			Vector3 zEuler = zRotation.eulerAngles;
			zEuler.z = 250;
			zRotation.eulerAngles = zEuler;
			transform.rotation = zRotation;
		}
		Atack();
	}

	public virtual void Atack ()
	{
		AtackSpeedTimer += Time.deltaTime * 1;
		bool  enemyInRange = false;
		// The range test ignores CurrentTarget, skips null entries and stops at the first zombie
		// closer than AtackRange.
		for (int  i = 0; i < ArraysList.targetsZombies.Length; i++)
		{
			if (ArraysList.targetsZombies[i] != null)
			{
				float distance = Vector3.Distance(transform.position,ArraysList.targetsZombies[i].transform.position);
				if (distance < AtackRange)
				{
					enemyInRange = true;
					break;
				}

			}

		}

		if (enemyInRange && AtackSpeedTimer > AtackSpeed)
		{
			// All barrels fire in the same frame and share the turret's rotation, and each pass
			// writes the same 70% recoil scale.
			for (int  i = 0; i < BarrelPoint.Length; i++)
			{
				float scaleZ = InitialScale * 0.7f;
				Vector3 scale = transform.localScale;
				scale.z = scaleZ;
				transform.localScale = scale;
				Missile bulletTurret = (Missile)Instantiate(bullet,BarrelPoint[i].position,transform.rotation);
				bulletTurret.Damage = Damage;
				bulletTurret.ArraysList = ArraysList;
				bulletTurret.Mechanic = Mechanic;
			}
		}

		// The reset only happens when a volley was fired, so the timer keeps growing while nothing
		// is in range and the turret fires at once when an enemy appears.
		if (enemyInRange && AtackSpeedTimer > AtackSpeed)
		{
			AtackSpeedTimer = 0;
		}

	}

}
