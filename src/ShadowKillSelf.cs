using System;
using UnityEngine;

[Serializable]
public class ShadowKillSelf : MonoBehaviour
{
	public GameObject Owner;
}
