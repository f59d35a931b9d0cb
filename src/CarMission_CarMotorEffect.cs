/*
 * Pulses this object's y and z scale around 2.5 by ±0.2, out of phase, using sine and cosine of
 * time.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class CarMission_CarMotorEffect : MonoBehaviour
{
	public void  Start (){

	}
	public void  Update (){
		
		float Y = 2.5f + Mathf.Sin (Time.time * 5) * 0.2f;
		Vector3 scale = transform.localScale;
		scale.y = Y;
		transform.localScale = scale;
		
		float Z = 2.5f + Mathf.Cos (Time.time * 5) * 0.2f;
		scale = transform.localScale;
		scale.z = Z;
		transform.localScale = scale;

	}
	public void  Main (){}
}
