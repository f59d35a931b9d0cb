using System;
using UnityEngine;

[Serializable]
public class Defend : MonoBehaviour
{
}
