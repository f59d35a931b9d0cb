using System;
using UnityEngine;

// The rescue level's civilians (Targets), placed on free cells the way Defend places its targets.
[Serializable]
public class SpawnCivilians : Defend
{
}
