using System;
using UnityEngine;

[Serializable]
public class GetObjectsAndCombine : MonoBehaviour
{
	public virtual void Start()
	{
		// Merged the level's meshes into one for drawing; the stand-in draws nothing, so there is nothing to merge.
	}
}
