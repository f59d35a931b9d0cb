/*
 * Unlocks a character by contact. Each frame it checks every target other than itself, and a
 * target within 2 units triggers the unlock. The unlock copies the "Class" + WichCharacter save
 * into slot "Player1", sets the team, moves the spawner 1.5 units back and has it rebuild the
 * party. It then destroys the touching object, Target and this component, and deactivates the
 * object.
 */
using System;
using UnityEngine;
using System.Text;

[Serializable]
public class UnlockCharacter : MonoBehaviour
{
	public Arrays ArraysList;
	public int WichCharacter;
	public PlayerSpawner PlayerSpawn;
	public GameObject Target;

	public virtual void Start ()
	{
		ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
	}

	public virtual void Update ()
	{
		for (int  i = 0; i < ArraysList.targets.Length; i++)
		{
			if (ArraysList.targets[i] != null && ArraysList.targets[i] != gameObject)
			{
				float distance = Vector3.Distance(transform.position,ArraysList.targets[i].transform.position);
				if (distance < 2)
				{
					PlayerPrefs.SetString("Player" + 1,PlayerPrefs.GetString("Class" + WichCharacter));
					// The team string lists slots 0 and 1, each followed by the 'z' separator.
					PlayerPrefs.SetString("CurrentTeam","" + 0 + "z" + 1 + "z");
					// The spawner is placed 1.5 units behind on Z, so the rebuilt party appears
					// next to this spot.
					PlayerSpawn.gameObject.transform.position = transform.position - new Vector3(0,0,1.5f);
					PlayerSpawn.SplitString();
					GoToMap GoTo = (GoToMap)FindObjectOfType(typeof(GoToMap));
					Destroy(ArraysList.targets[i]);
					Destroy(Target);
					Destroy(this);
					gameObject.SetActive(false);
				}

			}

		}

	}

}
