using System;
using UnityEngine;

[Serializable]
public class MapIcons : MonoBehaviour
{
	public Texture Background;
	public string[] Description;
	public string[] Title;
	public int SupplyCost;

	// A tap on the icon picks its level: MapCamera then shows its texts and cost.
	public virtual void OnMouseDown()
	{
		// With no MapCamera in the scene, this line throws.
		MapCamera map = (MapCamera)FindObjectOfType(typeof(MapCamera));
		map.Target = gameObject;
	}
}
