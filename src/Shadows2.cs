/*
 * Puts a particle under every object tagged NeedsShadow and rebuilds the set each frame. Update
 * finds the tagged objects, emits that many particles, moves each 0.01 above its object and writes
 * them back.
 */
using UnityEngine;
using System;

[Serializable]
public class Shadows2 : MonoBehaviour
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
            int max = GameObject.FindGameObjectsWithTag("NeedsShadow").Length;
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("NeedsShadow");

            ThisParticleSystem.Emit(max);
            ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[max];
            particleSystem.GetParticles(m_Particles);
            for (int i = 0; i < max; i++)
            {
                if (gameObjects[i] != null)
                {

                    m_Particles[i].position = gameObjects[i].transform.position;
                    Vector3 particlePosition = m_Particles[i].position;
                    particlePosition.y = gameObjects[i].transform.position.y + 0.01f;
                    m_Particles[i].position = particlePosition;
                    // The short lifetime lets a particle expire unless the next Update refreshes
                    // it, so an object that loses the tag loses its shadow almost at once.
                    m_Particles[i].lifetime = 0.05f;
                }

            }
            ThisParticleSystem.SetParticles(m_Particles, max);

    }

}
