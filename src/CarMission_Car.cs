/*
 * Each 0.2 s it refreshes the list of "Supplies"-tagged objects. Any supply within 1 unit is
 * collected: a sound plays, the object is destroyed and the saved count goes up. When Dead is set,
 * the explosion and smoke are shown once.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class CarMission_Car : MonoBehaviour
{

	public AudioClip[] clips;
	public bool Dead;
	public bool DeadDone;
	public GameObject Explosion;
	public GameObject[] Smoke;
	public GameObject[] Suplies;
	
	public void  Start (){
		if(GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume") * 0.9f;
		// Starts polling immediately so Suplies is filled before Update reads it.
		InvokeRepeating("findSupplies", 0, 0.2f);
	}
	
	public void  findSupplies(){
		
		this.Suplies = GameObject.FindGameObjectsWithTag("Supplies");
		
	}
	public void  Update (){
		
		for (int i = 0; i < this.Suplies.Length; i++) {
			
			if(this.Suplies[i] != null)
			if(Vector3.Distance(transform.position,this.Suplies[i].transform.position) < 1){
				GetComponent<AudioSource>().PlayOneShot(clips[0],GetComponent<AudioSource>().volume);
				Destroy(this.Suplies[i]);
				PlayerPrefs.SetInt("Suplies",PlayerPrefs.GetInt("Suplies")+ 1);
			}
		}
		
		// DeadDone makes the explosion and sound play only once.
		if(Dead && !DeadDone){
			GetComponent<AudioSource>().PlayOneShot(clips[1],GetComponent<AudioSource>().volume);
			Explosion.SetActive(true);
			for( int i = 0 ; i < Smoke.Length; i++){
				Smoke[i].SetActive(true);
			}
			DeadDone = true;
		}
	}
	public void  Main (){}

}
