/*
 * Bobs a helicopter around its starting local position and makes its shadow and blades follow at
 * fixed offsets. Start sets the sound volume to half the SFXVolume preference.
 */
using UnityEngine;

[System.Serializable]
public class HeliMovement : MonoBehaviour {
	public Vector3 Position;
	public Transform Shadow;
	public Transform Blades;
	public virtual void  Start (){
		Position = this.transform.localPosition;
		if((this.audio !=null)){
			this.audio.volume = (PlayerPrefs.GetFloat("SFXVolume") * 0.5f);
		}
	}
	
	public virtual void  Update (){
		// Each term is a sine or cosine velocity times deltaTime. The integral of such a wave is
		// bounded, so Position sways around its start instead of drifting away.
		Position += (Vector3.forward * (Mathf.Sin((Time.time * 3)) * 1.5f)) * Time.deltaTime;
		Position += (Vector3.right * (Mathf.Sin((Time.time * 1.5f)) * 0.5f)) * Time.deltaTime;
		Position += (Vector3.up * (Mathf.Cos((Time.time * 2)) * 1.5f)) * Time.deltaTime;
		// Adds a small oscillating yaw on top of the current rotation each frame.
		Vector3 LookStuff= this.transform.rotation.eulerAngles + (Vector3.up * (Mathf.Cos((Time.time * 1.5f)) * 0.1f)) * Time.deltaTime;
		Quaternion rotation = this.transform.rotation;
		rotation.eulerAngles = LookStuff;
		this.transform.rotation = rotation;
		this.transform.localPosition = Position;
		// The shadow follows the helicopter but is pinned at height 0.03 and shifted 0.5 on x.
		Shadow.localPosition = Position;
		Vector3 shadowPosition = Shadow.localPosition;
		shadowPosition.y = 0.03f;
		Shadow.localPosition = shadowPosition;
		shadowPosition = Shadow.localPosition;
		shadowPosition.x = (Shadow.localPosition.x - 0.5f);
		Shadow.localPosition = shadowPosition;
		// The blades sit at a fixed offset of (-1.2, 1.38, 0.576642) from Position.
		Blades.localPosition = Position;
		Vector3 bladesPosition = Blades.localPosition;
		bladesPosition.y = (Blades.localPosition.y + 1.38f);
		Blades.localPosition = bladesPosition;
		bladesPosition = Blades.localPosition;
		bladesPosition.z = (Blades.localPosition.z + 0.576642f);
		Blades.localPosition = bladesPosition;
		bladesPosition = Blades.localPosition;
		bladesPosition.x = (Blades.localPosition.x - 1.2f);
		Blades.localPosition = bladesPosition;
	}
}
