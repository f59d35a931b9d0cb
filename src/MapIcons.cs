using System;
using UnityEngine;

[Serializable]
public class MapIcons : MonoBehaviour
{
	public Texture Background;
	public string[] Description;
	public string[] Title;
	public int SupplyCost;
}
