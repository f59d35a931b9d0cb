/*
 * Animates a bullet in flight. Area-effect bullets keep a random fixed heading and sway back and
 * forth along it. Other bullets jump to a random height and shift sideways every 0.05 seconds,
 * then ease back toward their start height.
 */
using System;
using UnityEngine;

[Serializable]
public class CopBullet_Behavior : MonoBehaviour
{
	public float Timer;
	public float InitialY;
	public bool IsAoe;
	public float InitialT;

	public virtual void Start()
	{
		InitialY = base.transform.position.y;
		// A random whole-degree heading is picked once, and area-effect bullets apply it again
		// every frame.
		InitialT = UnityEngine.Random.Range(0, 360);
	}

	public virtual void Update()
	{
		if (IsAoe)
		{
			Timer += Time.deltaTime * 1;
			float y = InitialT;
			Quaternion rotation = base.transform.rotation;
			Vector3 eulerAngles = rotation.eulerAngles;
			eulerAngles.y = y;
			rotation.eulerAngles = eulerAngles;
			base.transform.rotation = rotation;
			// A movement rate that follows the sine of Timer makes the bullet swing forward and
			// back along its heading.
			base.transform.Translate(Vector3.forward * Mathf.Sin(Timer * 5) * 0.15f);
		}
		else
		{
			if (Timer > 0.05f)
			{
				// The new height lies between 0.2 below and 0.4 above the start height.
				float jumpY = UnityEngine.Random.Range(-0.2f, 0.4f) + InitialY;
				Vector3 position = base.transform.position;
				position.y = jumpY;
				base.transform.position = position;
				base.transform.Translate(Vector3.right * Mathf.Sin(Time.time * 10) * 0.5f);
				Timer = 0;
			}
			Timer += Time.deltaTime;
			// A Lerp whose factor grows with Timer pulls the height back toward InitialY between
			// jumps.
			float settleY = Mathf.Lerp(base.transform.position.y, InitialY, Timer * 5);
			Vector3 settled = base.transform.position;
			settled.y = settleY;
			base.transform.position = settled;
		}
	}
}
