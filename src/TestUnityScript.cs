/*
 * Declares a marker attribute with no members, and a component that fills a 100-entry position
 * array with zero vectors in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class NeverProfileMethod : Attribute
{
	public NeverProfileMethod()
	{
	}
}

[Serializable]
public class TestUnityScript : MonoBehaviour
{
	private Vector3[] positions;
	public Transform target;

	public virtual void Awake()
	{
		positions = new Vector3[100];
		for (int i = 0; i < 100; i++)
		{
			positions[i] = Vector3.zero;
		}
	}

	public virtual void Update()
	{
		float value = 1f + 1f + 0.3f;
		value *= 222f;
	}
}
