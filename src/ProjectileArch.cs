/*
 * A lobbed shot flies from where it started to a fixed ground point and lands there. It then
 * subtracts Damage from every Character, AtackableTarget and PriorityTargetScript within one unit
 * of that point, and goes.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileArch : MonoBehaviour
{
	public Vector3 Target;
	public float Damage;
	public float MoveSpeed;
	private Vector3 StartPos;
	private float Flight;

	public virtual void Start()
	{
		StartPos = transform.position;
	}

	public virtual void Update()
	{
		float length = Vector3.Distance(StartPos, Target);
		// Flight is progress from 0 to 1, and dividing by the length makes the trip take length /
		// MoveSpeed seconds. For example, length 10 and MoveSpeed 5 give 2 seconds.
		Flight += Time.deltaTime * MoveSpeed / length;
		// A parabola over the straight line, as high as half the way is long.
		transform.position = Vector3.Lerp(StartPos, Target, Flight) + Vector3.up * length * 2 * Flight * (1 - Flight);
		if (Flight >= 1)
		{
			// Flight can pass 1, where the arc term turns negative, so the shot is snapped onto
			// Target.
			transform.position = Target;
			foreach (Character unit in FindObjectsOfType(typeof(Character)))
			{
				if (Landed(unit.transform))
				{
					unit.Health = unit.Health - Damage;
					unit.TookDamage = 1;
				}
			}
			foreach (AtackableTarget target in FindObjectsOfType(typeof(AtackableTarget)))
			{
				if (Landed(target.transform))
				{
					target.Health = target.Health - Damage;
				}
			}
			foreach (PriorityTargetScript target in FindObjectsOfType(typeof(PriorityTargetScript)))
			{
				if (Landed(target.transform))
				{
					target.health = target.health - Damage;
				}
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual bool Landed(Transform other)
	{
		// The distance is measured in 3D, so anything more than one unit above the point is
		// missed.
		return Vector3.Distance(other.position, Target) < 1;
	}
}
