/*
 * Starting at once and then every second, sets the animator's RandomIdle integer to a random value
 * from 0 to 19.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomIdle : MonoBehaviour
{
	public Animator AnimatorScript;

	public virtual void Start()
	{
		// Uses the first Animator found on this object or its children.
		AnimatorScript = (Animator)base.gameObject.GetComponentInChildren(typeof(Animator));
		InvokeRepeating("UpdateIdle", 0, 1);
	}

	public virtual void UpdateIdle()
	{
		int idle = UnityEngine.Random.Range(0, 20);
		AnimatorScript.SetInteger("RandomIdle", idle);
	}
}
