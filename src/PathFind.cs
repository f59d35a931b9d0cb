using System;
using UnityEngine;

[Serializable]
public class PathFind : AStarPath
{
	public Vector3 Target;
	public bool GrabFence;
	public bool CanInterrupt;

	// Searches from this object's grid cell to Target's, on GridParent's grid (the scene's when not set).
	public override void Start()
	{
		if (GridParent == null)
		{
			GridParent = (GridCheck)UnityEngine.Object.FindObjectOfType(typeof(GridCheck));
		}
		GridSquareSize = GridParent.GridSquareSize;
		Size = GridParent.GridSize;
		AStart(Cell(transform.position), Cell(Target), Size, false);
	}

	public virtual Vector2 Cell(Vector3 Coordinates)
	{
		return new Vector2(Mathf.RoundToInt(Coordinates.x / GridSquareSize), Mathf.RoundToInt(Coordinates.z / GridSquareSize));
	}
}
