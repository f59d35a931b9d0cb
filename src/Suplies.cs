/*
 * A pickup that, after the level has run two seconds, is collected by the first target within 1
 * unit. Collecting it grants XP and plays a sound. It also spawns a screen icon that shows its
 * worth.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Suplies : MonoBehaviour
{
    public Arrays ArraysList;
    public int SupliesWorth;
    public int XP;
    public GameObject GFX;
    public GameObject SupplieIcon;

    public virtual void Start()
    {
        if (audio != null)
            audio.volume = PlayerPrefs.GetFloat("SFXVolume") * 0.5f;
        ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
        // An unset XP of 0 defaults to 20.
        if (XP == 0) XP = 20;
    }

    public virtual void Update()
    {
        if (Time.timeSinceLevelLoad > 2)
        {
            for (int i = 0; i < ArraysList.targets.Length; i++)
                if (Vector3.Distance(transform.position, ArraysList.targets[i].transform.position) < 1)
                {
                    // Only a character named Runner adds its TechTree1Lvl to the worth before the
                    // icon is made.
                    if (((Character)(ArraysList.targets[i].GetComponent(typeof(Character)))).Name == "Runner")
                        SupliesWorth = SupliesWorth +
                                       ((Character)(ArraysList.targets[i].GetComponent(typeof(Character)))).
                                       TechTree1Lvl;
                    ((Character)(ArraysList.targets[i].GetComponent(typeof(Character)))).Experience =
                        ((Character)(ArraysList.targets[i].GetComponent(typeof(Character)))).Experience + XP;
                    audio.Play();
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
                    // Dividing by the screen size gives a 0 to 1 position, which is passed as the
                    // icon's spawn position.
                    screenPos.x = screenPos.x / Screen.width;
                    screenPos.y = screenPos.y / Screen.height;
                    GameObject icon = (GameObject)Instantiate(SupplieIcon, screenPos, transform.rotation);
                    ((SuppliesGoTop)(icon.GetComponent(typeof(SuppliesGoTop)))).NSupplies = SupliesWorth;
                    // Removing this component stops any further pickup, and removing GFX hides the
                    // model. The object itself lives two more seconds, so its audio source remains
                    // in the scene.
                    UnityEngine.Object.Destroy(this);
                    UnityEngine.Object.Destroy(GFX);
                    UnityEngine.Object.Destroy(
                        gameObject, 2);
                    break;
                }
        }
    }

    public virtual void Main()
    {
    }
}
