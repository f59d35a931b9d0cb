using System;
using UnityEngine;

[Serializable]
public class Fence : MonoBehaviour
{
	public float Health;

	// A broken fence (Health under 50) is mended by any living unit standing at it.
	public virtual void Update()
	{
		if (Health >= 50)
			return;
		foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Player"))
			if (((Character)unit.GetComponent(typeof(Character))).enabled && Vector3.Distance(unit.transform.position, transform.position) < 1.5f)
			{
				Health += Time.deltaTime * 10;
				return;
			}
	}
}
