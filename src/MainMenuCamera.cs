/*
 * Activates one randomly chosen entry of TileSets on wake, then orbits the camera around
 * TargetCenterRotation about world up at 5 degrees per second; Escape quits.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuCamera : MonoBehaviour
{

	public Vector3 TargetCenterRotation;
	public GameObject[] TileSets;
	
	public void Awake () 
	{
		int IconR = Random.Range(0,TileSets.Length);
		
		TileSets[IconR].SetActive(true);
	}
       
	public void Start ()
	{
	}
            
	// Update is called once per frame
	public void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		transform.RotateAround (TargetCenterRotation,Vector3.up, 5 * Time.deltaTime);
	}
}
