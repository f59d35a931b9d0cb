using System;
using UnityEngine;

[Serializable]
public class RandomLevel : MonoBehaviour
{
	public bool IsFenceFix;
	public bool isTimeBased;
	public bool isWaveBased;
	public float TimeBasedTimer;
	public GridCheck Grid;

	public virtual void Start()
	{
		Grid = (GridCheck)FindObjectOfType(typeof(GridCheck));
	}

	// A timed level or a supply run lasts TimeBasedTimer seconds from the moment the grid is done.
	public virtual void Update()
	{
		if ((isTimeBased || Grid.IsSuplyRun) && Grid.done && TimeBasedTimer > 0)
			TimeBasedTimer -= Time.deltaTime;
	}
}
