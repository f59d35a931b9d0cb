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
		int NoEte= ArrayStorer.targetsZombies.Length;
		int NoOEt= ArrayStorer.OtherTargets.Length;
		NoEte += NoOEt;
		GameObject[] AllFences= null;
		if(FenceHealth){
			AllFences = GameObject.FindGameObjectsWithTag("Fence");
			NoEte = AllFences.Length;
		}
		GameObject[] DefendObject= null;
		if(DefendHealth){
			DefendObject = GameObject.FindGameObjectsWithTag("PriorityTarget");
			NoEte = DefendObject.Length;
		}
		ThisParticleSystem.Emit(NoEte);
		ParticleSystem.Particle[] particles;
		particles = new ParticleSystem.Particle[NoEte];
		this.particleSystem.GetParticles(particles);
		int i;
		if(((!FenceHealth && !DefendHealth))){
			for (i = 0; (i < NoEte); i++){
				if((i < (NoEte - NoOEt))){
					if((((ArrayStorer.targetsZombies[i] !=null) && (((Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))) !=null)) && (!(((Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie))).health< 0)))){
						Zombie atackable= (Zombie)ArrayStorer.targetsZombies[i].GetComponent(typeof(Zombie));
						particles[i].position = ArrayStorer.targetsZombies[i].transform.position;
						Vector3 barPosition = particles[i].position;
						barPosition.y = 1.5f;
						particles[i].position = barPosition;
						particles[i].startLifetime = atackable.Starthealth;
						particles[i].lifetime = atackable.health;
					}
					else{
						particles[i].lifetime = 0;
					}
				}
				else{
					if((((ArrayStorer.OtherTargets[(i - (NoEte - NoOEt))] !=null) && (((AtackableTarget)ArrayStorer.OtherTargets[(i - (NoEte - NoOEt))].GetComponent(typeof(AtackableTarget))) !=null)) && (!(((AtackableTarget)ArrayStorer.OtherTargets[(i - (NoEte - NoOEt))].GetComponent(typeof(AtackableTarget))).Health< 0)))){
						AtackableTarget atackable= (AtackableTarget)ArrayStorer.OtherTargets[(i - (NoEte - NoOEt))].GetComponent(typeof(AtackableTarget));
						particles[i].position = ArrayStorer.OtherTargets[(i - (NoEte - NoOEt))].transform.position;
						Vector3 barPosition = particles[i].position;
						barPosition.y = 1.5f;
						particles[i].position = barPosition;
						particles[i].startLifetime = atackable.StartHealth;
						particles[i].lifetime = atackable.Health;
					}
					else{
						particles[i].lifetime = 0;
					}
				}
			}
		}
		if(FenceHealth){
			for (i = 0; (i < NoEte); i++){
				Fence Atackabled= (Fence)AllFences[i].GetComponent(typeof(Fence));
				if((AllFences[i] !=null) && (((Fence)AllFences[i].GetComponent(typeof(Fence))) !=null) && (!(((Fence)AllFences[i].GetComponent(typeof(Fence))).Health >= 50))){
					particles[i].position = AllFences[i].transform.position;
					Vector3 barPosition = particles[i].position;
					barPosition.y = (2 + (Atackabled.Health / 50));
					particles[i].position = barPosition;
					particles[i].startLifetime = 50;
					particles[i].size = ((Atackabled.Health / 50) + 2);
					particles[i].lifetime = (Atackabled.Health + 0.1f);
				}
				else{
					particles[i].lifetime = 0;
				}
			}
		}
		if(DefendHealth){
			for (i = 0; (i < NoEte); i++){
				if(((DefendObject[i] !=null) && (((PriorityTargetScript)DefendObject[i].GetComponent(typeof(PriorityTargetScript))) !=null))){
					PriorityTargetScript Atackabled= (PriorityTargetScript)DefendObject[i].GetComponent(typeof(PriorityTargetScript));
					particles[i].position = DefendObject[i].transform.position;
					Vector3 barPosition = particles[i].position;
					barPosition.x = (particles[i].position.x + Atackabled.Xoffset);
					particles[i].position = barPosition;
					barPosition = particles[i].position;
					barPosition.y = Atackabled.Height;
					particles[i].position = barPosition;
					particles[i].startLifetime = Atackabled.Starthealth;
					particles[i].lifetime = Atackabled.health;
				}
				else{
					particles[i].lifetime = 0;
				}
			}
		}
		ThisParticleSystem.SetParticles(particles, NoEte);
	}
}
