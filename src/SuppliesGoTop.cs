using System;
using UnityEngine;

[Serializable]
public class SuppliesGoTop : MonoBehaviour
{
	public int NSupplies;
}
