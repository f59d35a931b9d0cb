/*
 * Keeps scene-wide arrays of tagged objects and game-state flags. Update runs UpdateArray every
 * sixth frame to re-find objects by tag, raise maxLvl, pass Saga and unlock data to GoToMap, and
 * derive the wave and end-of-map flags from each SpawnPoint. On the other frames, RemoveNulls
 * patches slots left by destroyed objects. Flock then runs each frame to spread crowded enemies,
 * and Escape loads the previous screen or quits.
 */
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
        // Removes the first Light component found, not its GameObject.
        Light light = (Light)FindObjectOfType(typeof(Light));
        Destroy(light);
        GridScript = (GridCheck)FindObjectOfType(typeof(GridCheck));
    }

    public virtual void UpdateArray()
    {
        if (Saga != string.Empty) {
            GoToMap goToMap = (GoToMap)FindObjectOfType(typeof(GoToMap));
            goToMap.Saga = Saga;
        }
        if (UnlockChar) {
            GoToMap goToMap = (GoToMap)FindObjectOfType(typeof(GoToMap));
            goToMap.WichChar = WichChar;
            goToMap.UnlockChar = "Unlock";
        }
        OtherTargets = GameObject.FindGameObjectsWithTag("AtackableTargets");
        Priority = GameObject.FindGameObjectsWithTag("PriorityTarget");
        CheckZombies = GameObject.FindGameObjectsWithTag("Spawner");
        targets = GameObject.FindGameObjectsWithTag("Player");
        supplies = GameObject.FindGameObjectsWithTag("Supplies");
        targetsZombies = GameObject.FindGameObjectsWithTag("Enemy");
        // maxLvl is never lowered here, so it holds the highest Character level seen across
        // refreshes.
        foreach (GameObject target in targets)
            if (target.GetComponent(typeof(Character)) != null && maxLvl < ((Character)target.GetComponent(typeof(Character))).Level)
                maxLvl = ((Character)target.GetComponent(typeof(Character))).Level;
        // Uses wait and SpawnWave2 as the previous refresh left them, so a wave signal lags one
        // refresh behind the spawner state.
        if (!wait && SpawnWave2)
            SpawnWave = true;
        else
            SpawnWave = false;
        // SpawnWave2 ends true only if every spawner reports noZombies; the first spawner with
        // zombies clears both flags and stops the loop. wait is set while no wave is signalled and
        // an empty spawner still has waves left. With no spawners, the flags keep their old
        // values.
        foreach (GameObject spawner in CheckZombies) {
            if (((SpawnPoint)spawner.GetComponent(typeof(SpawnPoint))).noZombies) {
                if (!SpawnWave && ((SpawnPoint)spawner.GetComponent(typeof(SpawnPoint))).NWaves > 0)
                    wait = true;
                SpawnWave2 = true;
            } else {
                wait = false;
                SpawnWave2 = false;
                break;
            }
        }
        // EndMap needs every spawner empty with NWaves at -1. Any other spawner clears it.
        foreach (GameObject spawner in CheckZombies) {
            if (((SpawnPoint)spawner.GetComponent(typeof(SpawnPoint))).noZombies && ((SpawnPoint)spawner.GetComponent(typeof(SpawnPoint))).NWaves == -1)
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
            // Other scenes go back to MainBase, and MainBase and "Alamanac" go to MainMenu. In
            // MainMenu neither branch runs, and the game quits.
            if (Application.loadedLevelName != "MainBase" && Application.loadedLevelName != "Tutorial" && Application.loadedLevelName != "Alamanac" && Application.loadedLevelName != "MainMenu") {
                LoadingScript clone = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
                clone.Level = "MainBase";
                Destroy(this);
            } else if (Application.loadedLevelName != "Tutorial" && Application.loadedLevelName != "MainMenu") {
                LoadingScript clone = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
                clone.Level = "MainMenu";
                Destroy(this);
            }
            if (Application.loadedLevelName == "MainMenu")
                Application.Quit();
        }
        Timer++;
        // Timer counts 1 to 6, so the full refresh happens on every sixth frame.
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

    /// <summary>
    /// Replaces each null slot with the last non-null entry and keeps the length, so [A, null, B,
    /// null] becomes [A, B, B, B]. An all-null array stays unchanged. Destroyed Unity objects
    /// compare equal to null, so their slots are replaced too.
    /// </summary>
    public virtual void RemoveNulls(GameObject[] array)
    {
        GameObject lastFound = null;
        for (int i = 0; i < array.Length; i++)
            if (array[i] != null)
                lastFound = array[i];
        for (int j = 0; j < array.Length; j++)
            if (array[j] == null)
                array[j] = lastFound;
    }

    public virtual void Flock()
    {
        // Checks only neighbours in array order, moves only the first of a pair and only if it is
        // on the Default layer, and skips a pair holding the same object twice, as RemoveNulls can
        // leave.
        for (int i = 0; i < targetsZombies.Length - 1; i++)
            if (targetsZombies[i] != null && targetsZombies[i + 1] != null && targetsZombies[i].layer == LayerMask.NameToLayer("Default") && !(Vector3.Distance(targetsZombies[i].transform.position, targetsZombies[i + 1].transform.position) >= 0.5f) && targetsZombies[i] != targetsZombies[i + 1]) {
                // The jitter is scaled by 0.2, so x and z shift by the same amount within ±0.04.
                float jitter = UnityEngine.Random.Range(-0.2f, 0.2f);
                targetsZombies[i].transform.position = targetsZombies[i].transform.position + new Vector3(jitter, 0, jitter) * 0.2f;
                // Pushes away from the neighbour by 2% of the gap (0.1 / 5).
                targetsZombies[i].transform.position = targetsZombies[i].transform.position - (targetsZombies[i + 1].transform.position - targetsZombies[i].transform.position) * 0.1f / 5;
                // If either move left the 0..32 square on x or z, both are reversed.
                if (!(targetsZombies[i].transform.position.x > 32) && !(targetsZombies[i].transform.position.x < 0) && !(targetsZombies[i].transform.position.z > 32) && targetsZombies[i].transform.position.z >= 0)
                    continue;
                targetsZombies[i].transform.position = targetsZombies[i].transform.position - new Vector3(jitter, 0, jitter) * 0.2f;
                targetsZombies[i].transform.position = targetsZombies[i].transform.position + (targetsZombies[i + 1].transform.position - targetsZombies[i].transform.position) * 0.1f / 5;
            }
    }
}
