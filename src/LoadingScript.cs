/*
 * While load is set, counts level loads in PlayerPrefs and loads Level. Once the count goes above
 * 4, it instead sends PlayAVideoNow to this object and resets the count.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingScript : MonoBehaviour
{
	public bool load;
	public string Level;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (load)
		{
			// The first run only creates the key at 0, so that load is not counted.
			if (!PlayerPrefs.HasKey("Nloads"))
			{
				PlayerPrefs.SetInt("Nloads", 0);
			}
			else if (!(Level == "MainMenu") && !(Level == "Map") && !(Level == "Alamanac") && !(Level == "MainBase") && !(Level == "Tutorial"))
			{
				// Loads of the menu, map, almanac, base and tutorial scenes do not add to the
				// count.
				PlayerPrefs.SetInt("Nloads", PlayerPrefs.GetInt("Nloads") + 1);
			}
			// This runs every frame while load is true, so the frame after a video starts from
			// count 0 and goes on to load Level.
			if (PlayerPrefs.GetInt("Nloads") > 4)
			{
				base.gameObject.SendMessage("PlayAVideoNow");
				PlayerPrefs.SetInt("Nloads", 0);
			}
			else
			{
				Application.LoadLevel(Level);
			}
		}
	}
}
