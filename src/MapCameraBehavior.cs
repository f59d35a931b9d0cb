/*
 * Pans a map camera from one-finger swipes: Update counts live touches, turns the finger's
 * movement between frames into vertical and horizontal speeds, clamps the position to a box, then
 * applies and damps those speeds. The Zoom and Rotate flags block swiping, and Reset clears all
 * three flags 0.1 seconds after every finger lifts.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MapCameraBehavior : MonoBehaviour
{
	public GameObject Target;
	public Vector3 SwipePreviousTouch;
	public Vector3 PreviousTransform;
	public Quaternion IniRotation;
	public float TargetTimer;
	public bool Zoom;
	public bool Swipe;
	public bool Rotate;
	public GameObject TargetCenterRotation;
	public float ZoomSpeed;
	public float VerticalSpeed;
	public float HorizontalSpeed;
	public float RotateSpeed;

	public MapCameraBehavior()
	{
	}

	public virtual void Start()
	{
		IniRotation = transform.rotation;
	}

	public virtual void Update()
	{
		var ntouchs = 0;
		// Ended and Canceled touches are left out of the count, so a lifting finger is not treated
		// as still down.
		foreach (Touch touch in Input.touches) {	if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled ) { ntouchs++;	}}

		if(!Zoom && !Rotate){
				if(ntouchs == 1){
					if(Input.touches[0].position.y > Screen.height * 0.15f){
						// For the first frames of a touch only its position is recorded, so speed
						// is never taken from a stale point left by an earlier touch.
						if(waitFrame > 3){	
							Swipe = true;
							// Previous minus current, so the camera moves against the direction of
							// the drag.
							VerticalSpeed = Time.deltaTime * (SwipePreviousTouch.y - Input.touches[0].position.y);
							HorizontalSpeed = Time.deltaTime * (SwipePreviousTouch.x - Input.touches[0].position.x);
						}
						SwipePreviousTouch = Input.touches[0].position;
						
					}
					
				}
		}
		

		// Clamping runs before this frame's translation, so the camera can pass a bound for one
		// frame.
		if (transform.position.z < -20)
		{
			transform.position = (new Vector3(transform.position.x, transform.position.y, -20));
		}
		if (transform.position.z > 20)
		{
			transform.position = (new Vector3(transform.position.x, transform.position.y, 20));
		}
		if (transform.position.x < -10)
		{
			transform.position = (new Vector3(-10, transform.position.y, transform.position.z));
		}
		if (transform.position.x > 24)
		{
			transform.position = (new Vector3(24, transform.position.y, transform.position.z));
		}
		float tempPosYSave = transform.position.y;

		if(VerticalSpeed != 0  || HorizontalSpeed != 0 ){
		transform.Translate(Vector3.up * VerticalSpeed);
		VerticalSpeed*=0.9f;
		// Each frame keeps 90% of the speed and snaps it to zero below 0.1; a speed of 1.0 stops
		// on the 22nd frame.
		if(VerticalSpeed <= -0.1f || VerticalSpeed >= 0.1f){}else{VerticalSpeed=0.0f;}
		transform.Translate(Vector3.right * HorizontalSpeed);
		HorizontalSpeed*=0.9f;

		if(HorizontalSpeed <= -0.1f || HorizontalSpeed >= 0.1f){}else{HorizontalSpeed=0.0f;}
		
		// Translate moves along the camera's local axes; restoring the saved Y keeps its world
		// height fixed while panning.
		if (!Zoom)
		{
			transform.position = new Vector3(transform.position.x,tempPosYSave,transform.position.z);
		}else{
			VerticalSpeed=0.0f;
			HorizontalSpeed=0.0f;
		}

		}
		

		if (ntouchs == 0)
		{
			// Started on every frame without touches; waitFrame resets at once, the flags after
			// 0.1 seconds.
			StartCoroutine(Reset());
		}else{
			waitFrame++;
		}
	}

	public int waitFrame = 0;
	public virtual IEnumerator Reset()
	{
		waitFrame = 0;
		yield return new WaitForSeconds(0.1f);
		Zoom = false;
		Swipe = false;
		Rotate = false;
	}
}
