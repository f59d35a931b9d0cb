using System;
using UnityEngine;

[Serializable]
public class PathFind : AStarPath
{
	public Vector3 Target;
	public bool GrabFence;
	public bool CanInterrupt;
}
