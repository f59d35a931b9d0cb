/*
 * Sets the second material's texture from saved level progress: shadow[0] below 4, shadow[1] at 4
 * or more; a missing key reads as 0.
 */
using System;
using UnityEngine;

[Serializable]
public class MapDarkness : MonoBehaviour
{
	public Texture[] shadow;

	public MapDarkness()
	{
	}

	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("LvlProgress") >= 0)
		{
			renderer.materials[1].mainTexture = shadow[0];
		}
		if (PlayerPrefs.GetInt("LvlProgress") >= 4)
		{
			renderer.materials[1].mainTexture = shadow[1];
		}
	}

	public virtual void Update()
	{
	}
}
