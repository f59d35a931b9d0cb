/*
 * Turns a character's head bone toward a point taken from the mouse position, by at most 160
 * degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class HeadFollow : MonoBehaviour
{
	public Transform Head;

	public virtual void Start()
	{
		// The head is found by a fixed child path, so the model hierarchy must contain exactly
		// this path.
		Head = base.transform.Find("BaseCharAnimTest/Armature/Bone/Bone_001/Neck/Head");
	}

	public virtual void Update()
	{
		// The mouse position is mirrored and doubled: at screen width 1000, mouse x 100 becomes
		// screen x 1800. The -2 is the depth passed to ScreenToWorldPoint.
		Vector3 lookPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2f - Input.mousePosition.x * 2f, Screen.height * 2f - Input.mousePosition.y * 2f, -2f));
		lookPoint.y -= 2f;
		Vector3 direction = (lookPoint - base.transform.position).normalized;
		Quaternion rotation = Quaternion.LookRotation(direction);
		// The bone gets the look rotation with 90 degrees less roll around z.
		float z = rotation.eulerAngles.z - 90f;
		Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.z = z;
		rotation.eulerAngles = eulerAngles;
		Head.rotation = Quaternion.RotateTowards(Head.rotation, rotation, 160f * Time.deltaTime);
	}
}
