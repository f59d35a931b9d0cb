/*
 * Each frame a crow with health left finds the nearest target whose Character component is
 * enabled, flies straight at it, and subtracts Damage from its Health once more than AtackSpeed
 * seconds have gone by. At zero health it marks itself dead and is destroyed. Update relies on the
 * Arrays object that Start finds by tag.
 */
using System;
using UnityEngine;

[Serializable]
public class Crow : MonoBehaviour
{
	public bool dead;
	public int Exp;
	public float health;
	public float planedDmg;
	public int Scale;
	public int ZombieID;
	public float Damage;
	public float AtackSpeed;
	public float MoveSpeed;
	private float AtackTimer;
	private Arrays ArraysList;

	public virtual void Start()
	{
		ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
	}

	public virtual void Update()
	{
		if (health <= 0)
		{
			dead = true;
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		// It flies straight at the nearest live unit: no path.
		GameObject target = null;
		for (int i = 0; i < ArraysList.targets.Length; i++)
		{
			if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).enabled && (target == null || Vector3.Distance(transform.position, ArraysList.targets[i].transform.position) < Vector3.Distance(transform.position, target.transform.position)))
			{
				target = ArraysList.targets[i];
			}
		}
		// The timer keeps running while the crow flies or has no target, so a crow that has been
		// away long enough hits at once on arrival.
		AtackTimer += Time.deltaTime;
		if (target == null)
		{
		}
		else if (Vector3.Distance(transform.position, target.transform.position) > 1)
		{
			transform.LookAt(target.transform.position);
			transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
		}
		else if (AtackTimer > AtackSpeed)
		{
			AtackTimer = 0;
			Character unit = (Character)target.GetComponent(typeof(Character));
			unit.Health = unit.Health - Damage;
			unit.TookDamage = 1;
		}
	}
}
