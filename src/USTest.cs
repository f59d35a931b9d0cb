/*
 * Each frame, spins the object about y at 5 degrees per second and moves it forward 2 units per
 * second.
 */
using System;
using UnityEngine;

[Serializable]
public class USTest : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		DoSomeWork();
	}

	public virtual void DoSomeWork()
	{
		// The Begin and End calls close in reverse order, so the named rotation section is timed
		// inside the unnamed outer section.
		Benchy.Begin(string.Empty);
		Benchy.Begin("Rotation test");
		base.transform.Rotate(0, 5 * Time.deltaTime, 0);
		Benchy.End("Rotation test");
		Benchy.End(string.Empty);
		base.transform.Translate(0, 0, 2 * Time.deltaTime);
	}
}
