using System;
using UnityEngine;

[Serializable]
public class Defend : MonoBehaviour
{
	public GameObject[] Targets;
	public int NTargets;
	public GridCheck Grid;
	public CameraBehavior CameraScript;

	// GridCheck switches this on once the grid is read.
	public virtual void Start()
	{
		Grid = (GridCheck)GetComponent(typeof(GridCheck));
		CameraScript = (CameraBehavior)Camera.main.GetComponent(typeof(CameraBehavior));
		NTargets = Targets.Length;
	}

	// One target at a time on a free cell, the camera showing each; then back to the squad, and off.
	public virtual void Update()
	{
		if (CameraScript.Target != null)
			return;
		if (NTargets == 0)
		{
			CameraScript.Target = ((PlayerSpawner)FindObjectOfType(typeof(PlayerSpawner))).gameObject;
			enabled = false;
			return;
		}
		Vector3 RandPos = new Vector3(UnityEngine.Random.Range(2f, Grid.GridSize * Grid.GridSquareSize - 3), 0, UnityEngine.Random.Range(2f, Grid.GridSize * Grid.GridSquareSize - 3));
		if (!Grid.GridList[Grid.GetN(RandPos)])
		{
			CameraScript.Target = (GameObject)Instantiate(Targets[NTargets - 1], Grid.GetCoords(Grid.GetN(RandPos)), transform.rotation);
			NTargets--;
		}
	}
}
