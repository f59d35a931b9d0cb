/*
 * Each frame sets every live particle's velocity to (0, 0, Speed), so the particles follow the
 * controller found in Start.
 */
using UnityEngine;

public class CarLevel_Particles : MonoBehaviour {
	
	public CarMission_GameController GameControl;
	// Use this for initialization
	public virtual void Start () 
	{
		GameControl = (CarMission_GameController)FindObjectOfType(typeof(CarMission_GameController));
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{		
		ParticleSystem system = gameObject.particleSystem;
		// The buffer is sized to the current live count, and GetParticles returns how many it
		// filled.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[system.particleCount];
		int count = system.GetParticles(particles);
		for (int i = 0; i < count; i++)
		    {
			particles[i].velocity = new Vector3(0, 0, GameControl.Speed);
			}
		system.SetParticles(particles, count);
	}
}
