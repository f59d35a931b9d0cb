/*
 * Snaps the weapon's local pose to one of three presets based on Animator bools: index 0 for Idle,
 * 1 for Walk and 2 for Atack. The checks run in order, so when several flags are true the later
 * one wins, with Atack over Walk over Idle. Nothing happens without an Animator, and both arrays
 * need three entries.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponRotationControll : MonoBehaviour
{
	public Animator AnimatorScript;
	public Vector3[] Rotations;
	public Vector3[] Position;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if (AnimatorScript != null)
		{
			if (AnimatorScript.GetBool("Idle"))
			{
				Quaternion idleRotation = transform.localRotation;
				idleRotation.eulerAngles = Rotations[0];
				transform.localRotation = idleRotation;
				transform.localPosition = Position[0];
			}

			if (AnimatorScript.GetBool("Walk"))
			{
				Quaternion walkRotation = transform.localRotation;
				walkRotation.eulerAngles = Rotations[1];
				transform.localRotation = walkRotation;
				transform.localPosition = Position[1];
			}

			if (AnimatorScript.GetBool("Atack"))
			{
				Quaternion attackRotation = transform.localRotation;
				attackRotation.eulerAngles = Rotations[2];
				transform.localRotation = attackRotation;
				transform.localPosition = Position[2];
			}

		}

	}

}
