using System;
using UnityEngine;
using System.Linq;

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
		ArraysList = (Arrays)((Arrays)FindObjectOfType(typeof(Arrays))).GetComponent(typeof(Arrays));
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
			float scaleZ = Mathf.Lerp(transform.localScale.z,InitialScale,AtackSpeedTimer);
			Vector3 scale = transform.localScale;
			scale.z = scaleZ;
			Vector3 newScale = scale;
			transform.localScale = newScale;
			aimVector = CurrentTarget.transform.position - transform.position;
			this.RotateFloat += Time.deltaTime * 1f + Time.deltaTime;
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(aimVector.normalized),this.AtackSpeedTimer);
			int  rotationX = 0;
			Quaternion xRotation = transform.rotation;
			Vector3 xEuler = xRotation.eulerAngles;
			xEuler.x = rotationX;
			Vector3 newXEuler = xEuler;
			xRotation.eulerAngles = newXEuler;
			Quaternion newXRotation = xRotation;
			transform.rotation = newXRotation;
			int  rotationZ = 250;
			Quaternion zRotation = transform.rotation;
			Vector3 zEuler = zRotation.eulerAngles;
			zEuler.z = rotationZ;
			Vector3 newZEuler = zEuler;
			zRotation.eulerAngles = newZEuler;
			Quaternion newZRotation = zRotation;
			transform.rotation = newZRotation;
		}
		Atack();
	}

	public virtual void Atack ()
	{
		AtackSpeedTimer += Time.deltaTime * (float)1;
		bool  enemyInRange = false;
		for (int  i = 0; i < System.Linq.Enumerable.Count<UnityEngine.GameObject>(ArraysList.targetsZombies); i++)
		{
			if (ArraysList.targetsZombies[i] != null)
			{
				float distance = Vector3.Distance(transform.position,ArraysList.targetsZombies[i].transform.position);
				if (distance >= AtackRange)
				{
				}
				else
				{
					enemyInRange = true;
					break;
				}

			}

		}

		if (enemyInRange && AtackSpeedTimer > AtackSpeed)
		{
			for (int  i = 0; i < BarrelPoint.Length; i++)
			{
				float scaleZ = (float)InitialScale * 0.7f;
				Vector3 scale = transform.localScale;
				scale.z = scaleZ;
				Vector3 newScale = scale;
				transform.localScale = newScale;
				Missile bulletTurret = null;
				bulletTurret = (Missile)Instantiate(bullet,BarrelPoint[i].position,transform.rotation);
				bulletTurret.Damage = Damage;
				bulletTurret.ArraysList = ArraysList;
				bulletTurret.Mechanic = Mechanic;
			}
		}

		if (enemyInRange && AtackSpeedTimer > AtackSpeed)
		{
			AtackSpeedTimer = 0;
		}

	}

}
