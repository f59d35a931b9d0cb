/*
 * Moves a zombie toward the camera at the controller's Speed while it walks at its own random pace
 * along a random heading. Within 0.5 units of any Car-tagged object found at Start, it counts a
 * hit, triggers the controller's slowdown, spawns Death and removes itself.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CarMission_Zombie : UnityEngine.MonoBehaviour
{
	public CarMission_GameController GameControl;
	public UnityEngine.GameObject[] Player;
	public UnityEngine.GameObject Death;
	public float MoveSpeed = 0;
	public UnityEngine.Material[] TextureMat;
	public virtual void  Start()
	{
		if (audio != null)
			audio.volume = UnityEngine.PlayerPrefs.GetFloat("SFXVolume") * 0.8f;
		MoveSpeed = UnityEngine.Random.Range(0.1f,0.4f);
		// The list of cars is captured once, here.
		Player = UnityEngine.GameObject.FindGameObjectsWithTag("Car");
		GameControl = (CarMission_GameController) FindObjectOfType(typeof(CarMission_GameController));
		var rotation = transform.rotation;
		var eulerF = rotation.eulerAngles;
		eulerF.y = UnityEngine.Random.Range(0,360);
		rotation.eulerAngles = eulerF;
		transform.rotation = rotation;
		var anim = (UnityEngine.Animation) gameObject.GetComponentInChildren(typeof(UnityEngine.Animation));
		if (anim.clip.name != "Zombie_Walk")
			anim.Play("Zombie_Walk");
		var mats = gameObject.GetComponentsInChildren(typeof(UnityEngine.Renderer));
		foreach (UnityEngine.Renderer meshMat in mats)
		{
			if (meshMat.tag == "Body")
				meshMat.material = TextureMat[UnityEngine.Random.Range(0,TextureMat.Length)];
		}
	}
	
	public virtual void  Update()
	{
		Movement();
		DistanceCheck();
	}
	
	public virtual void  Movement()
	{
		UnityEngine.Vector3 position = transform.position;
		// The world-z scroll is applied first; Translate then moves the zombie along its own
		// random facing.
		position.z -= UnityEngine.Time.deltaTime * GameControl.Speed;
		transform.position = position;
		transform.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * MoveSpeed);
	}
	
	public virtual void  DistanceCheck()
	{
		foreach (UnityEngine.GameObject device in Player)
		{
			if (!(UnityEngine.Vector3.Distance(transform.position,device.transform.position) >= 0.5f))
			{
				GameControl.ScreenEffectSlow = true;
				GameControl.NZombiesKilt = GameControl.NZombiesKilt + 1;
				UnityEngine.Object.Instantiate(Death,transform.position,Death.transform.rotation);
				audio.Play();
				// Scaling to zero hides the body while the sound plays. Untagging and destroying
				// this script prevent a second count, and the object itself is removed 2 s later.
				transform.localScale = new UnityEngine.Vector3(0,0,0);
				gameObject.tag = "Untagged";
				UnityEngine.Object.Destroy(this);
				UnityEngine.Object.Destroy(gameObject,2);
				break;
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
