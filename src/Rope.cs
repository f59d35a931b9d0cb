using System;
using UnityEngine;

[Serializable]
public class Rope : MonoBehaviour
{
	public Transform Civilian;
	public Transform HeliCopter;
}
