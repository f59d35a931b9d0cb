/*
 * Rebuilds the saved party for the tutorial. It reads the PlayerPrefs keys "Player0" to
 * "Player99", splits each value on 'z', instantiates the class prefab named in field 1, copies the
 * stats onto its Character, disables PlayerStats and flags the character as a tutorial copy.
 */
using System;
using UnityEngine;
using System.Text;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public GameObject[] Classes;

	public virtual void Start ()
	{
		SplitString();
	}

	public virtual void Update ()
	{
	}

	public virtual void SplitString ()
	{
		for (int  i = 0; i < 100; i++)
		{
			string StringToSplitt = PlayerPrefs.GetString("Player" + i);
			string[] split = StringToSplitt.Split("z"[0]);
			GameObject ClassSelected = null;
			// Empty or one-character entries are skipped. Field 0 is unused. Field 1 chooses
			// Classes[0], [1] or [2], and fields 2 to 10 are parsed as floats, with integer stats
			// truncated. For example, "Runner" spawns Classes[1].
			if (StringToSplitt.Length > 1)
			{
				Debug.Log("done");
				if (split[1] == "Cop")
				{
					ClassSelected = (GameObject)Instantiate(Classes[0],transform.position,transform.rotation);
				}

				if (split[1] == "Runner")
				{
					ClassSelected = (GameObject)Instantiate(Classes[1],transform.position,transform.rotation);
				}

				if (split[1] == "Redneck")
				{
					ClassSelected = (GameObject)Instantiate(Classes[2],transform.position,transform.rotation);
				}

				Character c = (Character)ClassSelected.GetComponent(typeof(Character));
				PlayerStats p = (PlayerStats)ClassSelected.GetComponent(typeof(PlayerStats));
				p.enabled = false;
				c.isTuT = true;
				c.Name = split[1];
				c.MaxHealth = float.Parse(split[2]);
				c.Damage = float.Parse(split[3]);
				c.AtackSpeed = float.Parse(split[4]);
				c.Range = float.Parse(split[5]);
				c.Experience = (int)float.Parse(split[6]);
				c.Level = (int)float.Parse(split[7]);
				c.Health = float.Parse(split[8]);
				c.TechTree1Lvl = (int)float.Parse(split[9]);
				c.TechTree2Lvl = (int)float.Parse(split[10]);
				// ID records the save slot the character came from.
				c.ID = i;
			}

		}

	}

}
