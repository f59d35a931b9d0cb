/*
 * Shows a bobbing finger image at the bottom left of the screen and removes itself once any
 * character in the shared targets list is selected.
 */
using System;
using UnityEngine;

[Serializable]
public class Finger : MonoBehaviour
{
	public Texture finger;
	private Arrays ArrayStorer;

	public virtual void Start()
	{
		ArrayStorer = (Arrays)UnityEngine.Object.FindObjectOfType(typeof(Arrays));
	}

	public virtual void Update()
	{
		for (int i = 0; i < ArrayStorer.targets.Length; i++)
		{
			if (((Character)ArrayStorer.targets[i].GetComponent(typeof(Character))).Selected)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	public virtual void OnGUI()
	{
		// Everything scales with screen width: the image is a square 20% of the width wide and
		// bobs by 5% of the width at about 1.6 cycles per second, from sin(10t).
		GUI.DrawTexture(new Rect(0, Screen.height - Screen.width * 0.15f + Mathf.Sin(Time.time * 10) * (Screen.width * 0.05f), Screen.width * 0.2f, Screen.width * 0.2f), finger);
	}
}
