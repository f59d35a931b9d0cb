/*
 * Marks each entry of the shared Arrays targetsZombies list with a particle flattened to height
 * 0.01. The set is rebuilt every frame, after Start caches the Arrays instance and this particle
 * system.
 */
using UnityEngine;
using System;

[Serializable]
public class Zombiesminimap : MonoBehaviour
{
    public Arrays ArrayStorer;
    public ParticleSystem ThisParticleSystem;

    public void Start()
    {
        ArrayStorer = (Arrays)FindObjectOfType(typeof(Arrays));
        ThisParticleSystem = (ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem));
    }

    public void Update()
    {
            int max = ArrayStorer.targetsZombies.Length;
            ThisParticleSystem.Emit(max);
            ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[max];
            particleSystem.GetParticles(m_Particles);
            for (int i = 0; i < max; i++)
            {
                if (ArrayStorer.targetsZombies[i] != null)
                {

                    m_Particles[i].position = ArrayStorer.targetsZombies[i].transform.position;
                    Vector3 particlePosition = m_Particles[i].position;
                    particlePosition.y = 0.01f;
                    m_Particles[i].position = particlePosition;
                    // At 0.05 seconds a marker fades within a frame or two unless the next Update
                    // rewrites it.
                    m_Particles[i].lifetime = 0.05f;
                }

            }
            ThisParticleSystem.SetParticles(m_Particles, max);

    }
}
