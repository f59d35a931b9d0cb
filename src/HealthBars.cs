/*
 * Draws health bars as particles. Each frame it emits NBars particles, reads them back, puts one
 * over each target with lifetime set to current health and startLifetime to full health, then
 * writes them back. By default the bars cover zombies from targetsZombies followed by
 * OtherTargets. FenceHealth switches the bars to Fence-tagged objects, and DefendHealth switches
 * them to PriorityTarget-tagged objects.
 */
using UnityEngine;

[System.Serializable]
public class HealthBars : MonoBehaviour {
	public Arrays ArrayStorer;
	public ParticleSystem ThisParticleSystem;
	public bool FenceHealth;
	public bool DefendHealth;
	public virtual void  Start (){
		ArrayStorer = (Arrays)GameObject.FindObjectOfType(typeof(Arrays));
		ThisParticleSystem = (ParticleSystem)this.gameObject.GetComponent(typeof(ParticleSystem));
	}
	
	public virtual void  Update (){
		// The default count is zombies plus other targets; either flag replaces it with the count
		// of tagged objects.
		int NBars= ArrayStorer.targetsZombies.Length;
		int NOtherTargets= ArrayStorer.OtherTargets.Length;
		NBars += NOtherTargets;
		GameObject[] AllFences= null;
		if(FenceHealth){
			AllFences = GameObject.FindGameObjectsWithTag("Fence");
			NBars = AllFences.Length;
		}
		GameObject[] DefendObject= null;
		if(DefendHealth){
			DefendObject = GameObject.FindGameObjectsWithTag("PriorityTarget");
			NBars = DefendObject.Length;
		}
		ThisParticleSystem.Emit(NBars);
		ParticleSystem.Particle[] particles;
		// The array is sized to NBars, so GetParticles fills at most that many slots for the loops
		// below.
		particles = new ParticleSystem.Particle[NBars];
		this.particleSystem.GetParticles(particles);
		int i;
		if(((!FenceHealth && !DefendHealth))){
			for (i = 0; (i < NBars); i++){
				// Indices below NBars - NOtherTargets map to zombies, and the rest map to
				// OtherTargets shifted down by that amount. With 5 zombies and 2 others, i = 5
				// reads OtherTargets[0] and i = 6 reads OtherTargets[1].
				if((i < (NBars - NOtherTargets))){
					if((((ArrayStorer.targetsZombies[i] !=null) && (((Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))) !=null)) && (!(((Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))).health< 0)))){
						Zombie zombie= (Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie));
						particles[i].position = ArrayStorer.targetsZombies[i].transform.position;
						Vector3 barPosition = particles[i].position;
						barPosition.y = 1.5f;
						particles[i].position = barPosition;
						particles[i].startLifetime = zombie.Starthealth;
						particles[i].lifetime = zombie.health;
					}
					else{
						// Missing targets and targets with negative health get lifetime 0, which
						// hides their bar.
						particles[i].lifetime = 0;
					}
				}
				else{
					if((((ArrayStorer.OtherTargets[(i - (NBars - NOtherTargets))] !=null) && (((AtackableTarget)ArrayStorer.OtherTargets[(i - (NBars - NOtherTargets))].GetComponent(typeof(AtackableTarget))) !=null)) && (!(((AtackableTarget)ArrayStorer.OtherTargets[(i - (NBars - NOtherTargets))].GetComponent(typeof(AtackableTarget))).Health< 0)))){
						AtackableTarget target= (AtackableTarget)ArrayStorer.OtherTargets[(i - (NBars - NOtherTargets))].GetComponent(typeof(AtackableTarget));
						particles[i].position = ArrayStorer.OtherTargets[(i - (NBars - NOtherTargets))].transform.position;
						Vector3 barPosition = particles[i].position;
						barPosition.y = 1.5f;
						particles[i].position = barPosition;
						particles[i].startLifetime = target.StartHealth;
						particles[i].lifetime = target.Health;
					}
					else{
						particles[i].lifetime = 0;
					}
				}
			}
		}
		// Fence bars appear only below 50 health, against a fixed startLifetime of 50, with height
		// and size growing with health. The added 0.1 keeps a zero-health fence's lifetime above
		// 0.
		if(FenceHealth){
			for (i = 0; (i < NBars); i++){
				Fence fence= (Fence)AllFences[i].GetComponent(typeof(Fence));
				if((AllFences[i] !=null) && (((Fence)AllFences[i].GetComponent(typeof(Fence))) !=null) && (!(((Fence)AllFences[i].GetComponent(typeof(Fence))).Health >= 50))){
					particles[i].position = AllFences[i].transform.position;
					Vector3 barPosition = particles[i].position;
					barPosition.y = (2 + (fence.Health / 50));
					particles[i].position = barPosition;
					particles[i].startLifetime = 50;
					particles[i].size = ((fence.Health / 50) + 2);
					particles[i].lifetime = (fence.Health + 0.1f);
				}
				else{
					particles[i].lifetime = 0;
				}
			}
		}
		// Priority bars are shifted by the target's Xoffset and placed at its absolute Height
		// rather than above its position.
		if(DefendHealth){
			for (i = 0; (i < NBars); i++){
				if(((DefendObject[i] !=null) && (((PriorityTargetScript)DefendObject[i].GetComponent(typeof(PriorityTargetScript))) !=null))){
					PriorityTargetScript target= (PriorityTargetScript)DefendObject[i].GetComponent(typeof(PriorityTargetScript));
					particles[i].position = DefendObject[i].transform.position;
					Vector3 barPosition = particles[i].position;
					barPosition.x = (particles[i].position.x + target.Xoffset);
					particles[i].position = barPosition;
					barPosition = particles[i].position;
					barPosition.y = target.Height;
					particles[i].position = barPosition;
					particles[i].startLifetime = target.Starthealth;
					particles[i].lifetime = target.health;
				}
				else{
					particles[i].lifetime = 0;
				}
			}
		}
		// Writes back exactly NBars particles, replacing the ones just emitted.
		ThisParticleSystem.SetParticles(particles, NBars);
	}
}
