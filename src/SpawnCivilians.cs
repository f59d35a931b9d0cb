using System;
using UnityEngine;

[Serializable]
public class SpawnCivilians : MonoBehaviour
{
}
