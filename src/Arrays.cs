using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Arrays : MonoBehaviour
{
    public LoadingScript LoadingAnimation;
    public int lvl;
    public string Saga;
    public GameObject[] targets;
    public GameObject[] targetsZombies;
    public GameObject[] supplies;
    public GameObject[] OtherTargets;
    public int maxLvl;
    public GameObject[] CheckZombies;
    public bool SpawnWave;
    public bool EndMap;
    public float TimerForWaves;
    public bool wait;
    public bool SpawnWave2;
    public int WichChar;
    public bool UnlockChar;
    public GameObject[] Priority;
    public GridCheck GridScript;
    private int Timer;

    public virtual void Start()
    {
        Light light = (Light)FindObjectOfType(typeof(Light));
        Destroy(light);
        GridScript = (GridCheck)FindObjectOfType(typeof(GridCheck));
    }

    public virtual void UpdateArray()
    {
        GoToMap goToMap;
        if (Saga != string.Empty) {
            goToMap = (GoToMap)FindObjectOfType(typeof(GoToMap));
            goToMap.Saga = Saga;
        }
        GoToMap goToMap2;
        if (UnlockChar) {
            goToMap2 = (GoToMap)FindObjectOfType(typeof(GoToMap));
            goToMap2.WichChar = WichChar;
            goToMap2.UnlockChar = "Unlock";
        }
        OtherTargets = GameObject.FindGameObjectsWithTag("AtackableTargets");
        Priority = GameObject.FindGameObjectsWithTag("PriorityTarget");
        CheckZombies = GameObject.FindGameObjectsWithTag("Spawner");
        targets = GameObject.FindGameObjectsWithTag("Player");
        supplies = GameObject.FindGameObjectsWithTag("Supplies");
        targetsZombies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject gameObject in targets)
            if (gameObject.GetComponent(typeof(Character)) != null && maxLvl < ((Character)gameObject.GetComponent(typeof(Character))).Level)
                maxLvl = ((Character)gameObject.GetComponent(typeof(Character))).Level;
        if (!wait && SpawnWave2)
            SpawnWave = true;
        else
            SpawnWave = false;
        foreach (GameObject gameObject2 in CheckZombies) {
            if (((SpawnPoint)gameObject2.GetComponent(typeof(SpawnPoint))).noZombies) {
                if (!SpawnWave && ((SpawnPoint)gameObject2.GetComponent(typeof(SpawnPoint))).NWaves > 0)
                    wait = true;
                SpawnWave2 = true;
            } else {
                wait = false;
                SpawnWave2 = false;
                break;
            }
        }
        foreach (GameObject gameObject3 in CheckZombies) {
            if (((SpawnPoint)gameObject3.GetComponent(typeof(SpawnPoint))).noZombies && ((SpawnPoint)gameObject3.GetComponent(typeof(SpawnPoint))).NWaves == -1)
                EndMap = true;
            else {
                EndMap = false;
                break;
            }
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (Application.loadedLevelName != "MainBase" && Application.loadedLevelName != "Tutorial" && Application.loadedLevelName != "Alamanac" && Application.loadedLevelName != "MainMenu") {
                LoadingScript clone = null;
                clone = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
                clone.Level = "MainBase";
                Destroy(this);
            } else if (Application.loadedLevelName != "Tutorial" && Application.loadedLevelName != "MainMenu") {
                LoadingScript loadingScript2 = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
                loadingScript2.Level = "MainMenu";
                Destroy(this);
            }
            if (Application.loadedLevelName == "MainMenu")
                Application.Quit();
        }
        Timer++;
        if (Timer > 5) {
            UpdateArray();
            Timer = 0;
        } else {
            RemoveNulls(OtherTargets);
            RemoveNulls(Priority);
            RemoveNulls(CheckZombies);
            RemoveNulls(targets);
            RemoveNulls(targetsZombies);
        }
        Flock();
    }

    public virtual void RemoveNulls(GameObject[] array)
    {
        GameObject gameObject = null;
        for (int i = 0; i < array.Length; i++)
            if (array[i] != null)
                gameObject = array[i];
        for (int j = 0; j < array.Length; j++)
            if (array[j] == null)
                array[j] = gameObject;
    }

    public virtual void Flock()
    {
        float num = default(float);
        for (int i = 0; i < targetsZombies.Length - 1; i++)
            if (targetsZombies[i] != null && targetsZombies[i + 1] != null && targetsZombies[i].layer == LayerMask.NameToLayer("Default") && !(Vector3.Distance(targetsZombies[i].transform.position, targetsZombies[i + 1].transform.position) >= 0.5f) && targetsZombies[i] != targetsZombies[i + 1]) {
                num = UnityEngine.Random.Range(-0.2f, 0.2f);
                targetsZombies[i].transform.position = targetsZombies[i].transform.position + new Vector3(num, 0, num) * 0.2f;
                targetsZombies[i].transform.position = targetsZombies[i].transform.position - (targetsZombies[i + 1].transform.position - targetsZombies[i].transform.position) * 0.1f / 5;
                if (!(targetsZombies[i].transform.position.x > 32) && !(targetsZombies[i].transform.position.x < 0) && !(targetsZombies[i].transform.position.z > 32) && targetsZombies[i].transform.position.z >= 0)
                    continue;
                targetsZombies[i].transform.position = targetsZombies[i].transform.position - new Vector3(num, 0, num) * 0.2f;
                targetsZombies[i].transform.position = targetsZombies[i].transform.position + (targetsZombies[i + 1].transform.position - targetsZombies[i].transform.position) * 0.1f / 5;
            }
    }
}
