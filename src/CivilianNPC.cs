using System;
using UnityEngine;

[Serializable]
public class CivilianNPC : MonoBehaviour
{
}
