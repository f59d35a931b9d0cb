using System;
using UnityEngine;

// Marks a civilian of the rescue level (a ranged zombie gives up a civilian target).
[Serializable]
public class CivilianNPC : MonoBehaviour
{
}
