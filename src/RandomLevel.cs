using System;
using UnityEngine;

[Serializable]
public class RandomLevel : MonoBehaviour
{
	public bool IsFenceFix;
	public bool isTimeBased;
	public bool isWaveBased;
	public float TimeBasedTimer;
}
