using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GoToMap : MonoBehaviour
{
	public bool AnimationDone;
	public bool EndMap;
	public bool ISCARMISSION;
	public bool LevelWon;
	public string Saga;
	public string UnlockChar;
	public int WichChar;
	public LoadingScript LoadingAnimation;
	public GUIStyle Default;
	public float Timer;
	Character[] Squad;

	// The fight stops: the level's root (the spawner's side of the map), the zombies and the spawn points go.
	// The squad is kept here first, to be saved once the result is known.
	public virtual void CleanMap(GameObject Root)
	{
		if (Squad == null)
			Squad = (Character[])FindObjectsOfType(typeof(Character));
		Destroy(Root);
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Enemy"))
			Destroy(zombie);
		foreach (GameObject spawner in GameObject.FindGameObjectsWithTag("Spawner"))
			Destroy(spawner);
	}

	public virtual void Update()
	{
		if (!EndMap)
			return;
		if (!AnimationDone)
		{
			foreach (Character Script in Squad)
			{
				string save = "z" + Script.Name;
				foreach (object value in new object[] { Script.MaxHealth, Script.Damage, Script.AtackSpeed, Script.Range, Script.Experience, Script.Level, Script.Health, Script.TechTree1Lvl, Script.TechTree2Lvl })
					save = RuntimeServices.op_Addition(save + "z", value);
				PlayerPrefs.SetString("Player" + Script.ID, save);
			}
			int lvl = ((Arrays)FindObjectOfType(typeof(Arrays))).lvl;
			if (LevelWon && lvl > PlayerPrefs.GetInt("LvlProgress"))
				PlayerPrefs.SetInt("LvlProgress", lvl);
			if (UnlockChar == "Unlock")
			{
				int i = 0;
				while (PlayerPrefs.GetString("Player" + i).Length > 3)
					i++;
				PlayerPrefs.SetString("Player" + i, PlayerPrefs.GetString("Class" + WichChar));
			}
			AnimationDone = true;
		}
		Timer += Time.deltaTime;
		if (Timer > 3)
		{
			LoadingScript Parameters = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
			Parameters.Level = "MainBase";
			// Switched off, not destroyed: Arrays looks this up until the base has loaded.
			enabled = false;
		}
	}

	public virtual void OnGUI()
	{
		if (!EndMap)
			return;
		Default.alignment = TextAnchor.MiddleCenter;
		Default.fontSize = Mathf.RoundToInt(Screen.width / 8);
		GUI.Label(new Rect(0, Screen.height * 0.4f, Screen.width, Screen.height * 0.2f), LevelWon ? "Level Won" : "Level Lost", Default);
	}
}
