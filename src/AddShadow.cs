/*
 * Spawns a copy of the Shadow prefab on wake, then every frame moves it to follow this object
 * horizontally while holding its height at 0.01.
 */
using UnityEngine;

[System.Serializable]
public class AddShadow : MonoBehaviour
{
	public GameObject Shadow;
	public Transform ThisShadow;
	public virtual void  Awake (){
		var shadowInstance = (GameObject)Instantiate (Shadow, transform.position, Shadow.transform.rotation);
		((ShadowKillSelf)shadowInstance.GetComponent (typeof(ShadowKillSelf))).Owner = gameObject;
		ThisShadow = shadowInstance.transform;
	}
	public virtual void  Update (){
		ThisShadow.position = transform.position;
		var yN = 0.01f;
		var shadowPosition = ThisShadow.position;
		// Only y is overwritten, so x and z track the owner while the shadow stays flat near zero
		// height.
		shadowPosition.y = yN;
		ThisShadow.position = shadowPosition;
	}
	public virtual void  Main (){
	}
}
