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
		Vector3 turrent_ = transform.localScale;
		turrent_.y = Y;
		transform.localScale = turrent_;
		
		float Z = 2.5f + Mathf.Cos (Time.time * 5) * 0.2f;
		Vector3 turrent1_ = transform.localScale;
		turrent1_.z = Z;
		transform.localScale = turrent1_;

	}
	public void  Main (){}
}
