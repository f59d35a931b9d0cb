using System;
using UnityEngine;

[Serializable]
public class Character : MonoBehaviour
{
	public string Name;
	public float MaxHealth;
	public float Health;
	public float Damage;
	public float AtackSpeed;
	public float Range;
	public int Experience;
	public int Level;
	public int TechTree1Lvl;
	public int TechTree2Lvl;
	public int ID;
	public int TempID;
	public bool Selected;
	public bool Move;
	public bool isTuT;
	public int TutN;
	public float TookDamage;
	public bool Dead;
	public AudioClip[] Audio_BlaBla;
	public Vector3[] path;
	public int next;
	public float AtackTimer;
	private PathFind checkComp;
	private PlayerStats Stats;
	private Animator AnimatorScript;
	private Arrays ArrayList;

	// In a level or the tutorial the Character drives the unit, not its PlayerStats (the base switches the Character off).
	public virtual void Start()
	{
		Stats = (PlayerStats)GetComponent(typeof(PlayerStats));
		Stats.enabled = false;
		AnimatorScript = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
		ArrayList = (Arrays)UnityEngine.Object.FindObjectOfType(typeof(Arrays));
	}

	public virtual void Update()
	{
		// Dead, unselected and switched off, so Update no longer runs for this unit.
		if (Health <= 0)
		{
			Dead = true;
			Selected = false;
			enabled = false;
			return;
		}
		// Counts down at one per second and stops at 0.
		TookDamage = Mathf.Max(0, TookDamage - Time.deltaTime);
		Orders();
		Movement();
		Atack();
	}

	// A tap on the ground sends a selected unit there; the camera scripts clear Move when a touch zooms, pans or rotates.
	// The bottom strip is the portrait bar (PlayerSpawner), not ground.
	public virtual void Orders()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Move = true;
			}
			// Touch y counts from the bottom: on an 800-pixel-high screen, taps at y 120 or lower
			// fall on the portrait bar.
			if (touch.phase == TouchPhase.Ended && Move && Selected && touch.position.y > Screen.height * 0.15f)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				// Dropped first, so only the latest tap gives a path.
				UnityEngine.Object.Destroy(checkComp);
				checkComp = (PathFind)gameObject.AddComponent(typeof(PathFind));
				// Where the tap ray meets the ground y = 0: from (0, 10, 0) heading (0, -1, 1),
				// that is (0, 0, 10).
				checkComp.Target = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
			}
		}
	}

	public virtual void Movement()
	{
		if (checkComp != null && checkComp.Done)
		{
			path = checkComp.path;
			next = 0;
			UnityEngine.Object.Destroy(checkComp);
		}
		if (next < path.Length)
		{
			float step = Time.deltaTime * Stats.MoveSpeed;
			if (Vector3.Distance(transform.position, path[next]) <= step)
			{
				transform.position = path[next];
				next++;
			}
			else
			{
				transform.LookAt(path[next]);
				transform.Translate(Vector3.forward * step);
			}
		}
		AnimatorScript.SetBool("Walk", next < path.Length);
		AnimatorScript.SetBool("Idle", next >= path.Length);
	}

	// Every AtackSpeed seconds: a hit on the nearest live enemy in Range; the Exp of the one it kills.
	public virtual void Atack()
	{
		AtackTimer += Time.deltaTime;
		GameObject target = null;
		// The search radius starts at Range and shrinks to each closer enemy, so the last pick is
		// the nearest in range.
		float distance = Range;
		for (int i = 0; i < ArrayList.targetsZombies.Length; i++)
		{
			GameObject enemy = ArrayList.targetsZombies[i];
			if (enemy != null && Alive(enemy) && Vector3.Distance(transform.position, enemy.transform.position) <= distance)
			{
				target = enemy;
				distance = Vector3.Distance(transform.position, enemy.transform.position);
			}
		}
		AnimatorScript.SetBool("Atack", target != null);
		if (target == null || AtackTimer < AtackSpeed)
		{
			return;
		}
		AtackTimer = 0;
		Zombie zombie = (Zombie)target.GetComponent(typeof(Zombie));
		if (zombie != null)
		{
			zombie.health -= Damage;
			if (zombie.health <= 0)
			{
				Experience += (int)zombie.Exp;
			}
		}
		else
		{
			Crow crow = (Crow)target.GetComponent(typeof(Crow));
			crow.health -= Damage;
			if (crow.health <= 0)
			{
				Experience += crow.Exp;
			}
		}
		LevelUp();
	}

	// A zombie at work (not dormant nor dying) or a crow, with health left.
	public virtual bool Alive(GameObject enemy)
	{
		Zombie zombie = (Zombie)enemy.GetComponent(typeof(Zombie));
		if (zombie != null)
		{
			return zombie.enabled && zombie.health > 0;
		}
		return ((Crow)enemy.GetComponent(typeof(Crow))).health > 0;
	}

	// A tap on the unit selects or unselects it.
	public virtual void OnMouseDown()
	{
		Selected = !Selected;
	}

	// The next rank once Experience reaches the figure the sheet shows: (Level + 1) * 100.
	public virtual void LevelUp()
	{
		// One level per call: at Level 0 with 250 Experience this gives Level 1, and only a later
		// hit gives Level 2.
		if (Experience >= (Level + 1) * 100)
		{
			Level++;
		}
	}

	public virtual void RandomBlaBla(int Chance, AudioClip Clip, bool Force)
	{
		// The upper bound is exclusive: with Chance 4 the clip plays about one call in four,
		// unless forced.
		if (Force || UnityEngine.Random.Range(0, Chance) == 0)
		{
			audio.PlayOneShot(Clip);
		}
	}
}
