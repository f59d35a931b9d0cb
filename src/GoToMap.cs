using System;
using UnityEngine;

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

	public virtual void CleanMap(GameObject Root)
	{
	}
}
