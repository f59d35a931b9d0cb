/*
 * Each frame, places one particle at the position of each entry in the shared Arrays Priority
 * list, lowered to just above the ground.
 */
using System;
using UnityEngine;

[Serializable]
public class BlueTArgetsMinimap : MonoBehaviour
{
	public Arrays ArrayStorer;
	public ParticleSystem ThisParticleSystem;

	public virtual void Start()
	{
		ArrayStorer = (Arrays)FindObjectOfType(typeof(Arrays));
		ThisParticleSystem = (ParticleSystem)base.gameObject.GetComponent(typeof(ParticleSystem));
	}

	public virtual void Update()
	{
		int count = ArrayStorer.Priority.Length;
		// Emit adds count new particles every frame; GetParticles reads back the first count of
		// them, and SetParticles writes them back with the tracked positions.
		ThisParticleSystem.Emit(count);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[count];
		particleSystem.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			// Particles for null entries keep their emitted state; tracked ones get a 0.05 second
			// lifetime, so they vanish unless the next frame places them again.
			if (!(ArrayStorer.Priority[i] == null))
			{
				particles[i].position = ArrayStorer.Priority[i].transform.position;
				float height = 0.01f;
				Vector3 position = particles[i].position;
				position.y = height;
				particles[i].position = position;
				particles[i].lifetime = 0.05f;
			}
		}
		ThisParticleSystem.SetParticles(particles, count);
	}
}
