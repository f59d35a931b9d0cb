/*
 * Opens a store page in the system browser when this object's collider is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class AdGGA : MonoBehaviour
{
	public virtual void OnMouseDown()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.LanvoVo.GGA");
	}
}
