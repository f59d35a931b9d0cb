/*
 * Destroys this object as soon as any entry in the shared targets list comes closer than Range,
 * but not in the first half second after the level loads.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyOnRange : MonoBehaviour
{
	private Arrays ArraysList;
	public float Range;

	public virtual void Start()
	{
		ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
	}

	public virtual void Update()
	{
		for (int i = 0; i < ArraysList.targets.Length; i++)
		{
			// Within 0.5 seconds of the level loading, nothing is destroyed, however close the
			// targets are.
			if (!(Time.timeSinceLevelLoad <= 0.5f) && !(Vector3.Distance(base.transform.position, ArraysList.targets[i].transform.position) >= Range))
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
