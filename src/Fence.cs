using System;
using UnityEngine;

[Serializable]
public class Fence : MonoBehaviour
{
	public float Health;
}
