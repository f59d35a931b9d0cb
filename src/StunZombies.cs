/*
 * Marks stunned enemies with particles. Each frame it emits one particle per entry in
 * targetsZombies and reads the live particles back. It moves the matching particles over stunned
 * enemies, then writes the array back.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StunZombies : MonoBehaviour
{
    public Arrays ArrayStorer;
    public ParticleSystem ThisParticleSystem;

    public virtual void Start()
    {
        ArrayStorer = (Arrays)UnityEngine.Object.FindObjectOfType(typeof(Arrays));
        ThisParticleSystem = (ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem));
    }

    public virtual void Update()
    {
        int count = ArrayStorer.targetsZombies.Length;
        ThisParticleSystem.Emit(count);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[count];
        particleSystem.GetParticles(particles);
        for (int i = 0;
             i < count;
             i++)
            if (ArrayStorer.targetsZombies[i] != null &&
                (Zombie)(ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))) != null &&
                ((Zombie)(ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))))
                .stun)
            {
                Vector3 position = ArrayStorer.targetsZombies[i].transform.position;
                // A fixed height of 1 keeps the marker above the enemy.
                position.y = 1;
                particles[i].position = position;
                // A 0.05-second lifetime lets the marker vanish almost at once when the stun ends,
                // because it is only refreshed while stun stays set.
                particles[i].lifetime = 0.05f;
            }

        ThisParticleSystem.SetParticles(particles, count);
    }

    public virtual void Main()
    {
    }
}
