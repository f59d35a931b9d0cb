using System;
using UnityEngine;

// The supplies icon of a pick-up, placed at the pick-up's viewport point (x, y in 0..1).
[Serializable]
public class SuppliesGoTop : MonoBehaviour
{
	public int NSupplies;
	public Texture Icon;

	// It flies to the supplies counter (top left), adds its supplies there and goes.
	public virtual void Update()
	{
		Vector3 Counter = new Vector3(0.1f, 0.95f, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, Counter, Time.deltaTime * 4);
		if (Vector3.Distance(transform.position, Counter) < 0.02f)
		{
			PlayerPrefs.SetInt("Suplies", PlayerPrefs.GetInt("Suplies") + NSupplies);
			Destroy(gameObject);
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(transform.position.x * Screen.width, (1 - transform.position.y) * Screen.height, Screen.width * 0.1f, Screen.width * 0.1f), Icon);
	}
}
