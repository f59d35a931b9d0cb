/*
 * Plays a stun area effect. It spawns ten particle children, grows the ground ring each frame
 * until its x scale reaches 1.7, then fades the ring and destroys the whole object. It also
 * jitters its own yaw every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Cop_AoeStunEffecty : MonoBehaviour
{
	public GameObject Particles;
	public GameObject ground;

	public virtual void Start()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject particle = (GameObject)UnityEngine.Object.Instantiate(Particles, base.transform.position, base.transform.rotation);
			particle.transform.parent = base.transform;
		}
	}

	public virtual void Update()
	{
		if (ground.transform.localScale.x < 1.7f)
		{
			// The growth is per frame, not per second; from scale 1 it passes 1.7 after four
			// frames, since 1.15^4 is about 1.75.
			ground.transform.localScale = ground.transform.localScale * 1.15f;
		}
		else
		{
			float alpha = ground.renderer.material.color.a - Time.deltaTime * 3;
			Color color = ground.renderer.material.color;
			color.a = alpha;
			ground.renderer.material.color = color;
			// Alpha must fall below -1, not 0; starting from alpha 1 and losing 3 per second, that
			// takes about 2/3 of a second.
			if (ground.renderer.material.color.a < -1f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		// Range(-60, 60) gives -60..59, and integer division by 5 turns it into a yaw change of
		// -12..11 whole degrees per frame.
		float y = base.transform.rotation.eulerAngles.y + UnityEngine.Random.Range(-60, 60) / 5;
		Quaternion rotation = base.transform.rotation;
		Vector3 eulerAngles = rotation.eulerAngles;
		eulerAngles.y = y;
		rotation.eulerAngles = eulerAngles;
		base.transform.rotation = rotation;
	}
}
