/*
 * Waits two frames, then keeps this object shown only if some Player-tagged Character's Name
 * equals Owner, removing this component on a match and hiding the object otherwise.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MapCharacterDecor : MonoBehaviour
{
	public string Owner;
	public GameObject[] CharList;

	public MapCharacterDecor()
	{
	}

	public virtual IEnumerator Start()
	{
		yield return null;
		yield return null;

		CharList = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < CharList.Length; i++)
		{
			// Each Player-tagged object needs a Character component, or this lookup throws.
			if (((Character)CharList[i].GetComponent(typeof(Character))).Name == Owner)
			{
				gameObject.SetActive(true);
				DestroyObject(this);
				yield break;
			}
		}
		gameObject.SetActive(false);
	}

	public virtual void Update()
	{
	}
}
