/*
 * Keeps one particle on each entry of the shared Arrays targets list. Start caches the Arrays
 * instance and this object's particle system. Every Update then emits one particle per target,
 * moves each onto its target raised by 0.01, and writes the whole set back.
 */
using UnityEngine;
using System;

[Serializable]
public class ShadowPlayers : MonoBehaviour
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
            int max = ArrayStorer.targets.Length;
            ThisParticleSystem.Emit(max);
            ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[max];
            particleSystem.GetParticles(m_Particles);
            for (int i = 0; i < max; i++)
            {
                if (ArrayStorer.targets[i] != null)
                {

                    m_Particles[i].position = ArrayStorer.targets[i].transform.position;
                    Vector3 particlePosition = m_Particles[i].position;
                    particlePosition.y = ArrayStorer.targets[i].transform.position.y + 0.01f;
                    m_Particles[i].position = particlePosition;
                    // At 0.05 seconds the particle dies unless the next frame rewrites it, while a
                    // selected Character's particle gets 4 seconds, so its marker lingers.
                    m_Particles[i].lifetime = 0.05f;

                    if ((Character)ArrayStorer.targets[i].GetComponent(typeof(Character)) != null && ((Character)ArrayStorer.targets[i].GetComponent(typeof(Character))).Selected == true)
                    {
                        m_Particles[i].lifetime = 4;

                    }
                }

            }
            ThisParticleSystem.SetParticles(m_Particles, max);

    }
}
