/*
 * Spawns waves of enemy prefabs from a spawn point and hops the spawner to a free cell on the map
 * border after each spawn. Update first calls CheckZombies, which refreshes noZombies from the
 * ZombieList slots. A new wave starts only when every slot is empty and the timer has passed
 * SpawnRate. Spawn fills a free slot and tags the new object with the current wave counters.
 * RandomPos then moves the spawner, using GetN to test the chosen cell against Grid.GridList.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
    public bool IsInfinite;
    public bool DntRandomPos;
    public float SpawnRate;
    public float Timer;
    public int NumberOfWavesReleased;
    public int NWaves;
    public int NWavesPerm;
    public GameObject[] ZombieList;
    public GameObject[] ZombieWaveONE;
    public GameObject[] ZombieWaveTWO;
    public GameObject[] ZombieWaveTHREE;
    public GameObject[] ZombieWaveFOUR;
    public GameObject[] ZombieWaveFIVE;
    public bool noZombies;
    public GridCheck Grid;
    public Arrays ArraysList;
    float OriginalX;
    float OriginalZ;

    public virtual void Start()
    {
        // Starting at -7 delays the first wave until Timer exceeds SpawnRate, so it comes about
        // SpawnRate + 7 seconds after start.
        Timer = -7;
        ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
        OriginalX = transform.position.x;
        OriginalZ = transform.position.z;
        // NWavesPerm keeps the inspector value, because NWaves counts down as waves are released.
        NWavesPerm = NWaves;
        Grid = (GridCheck)UnityEngine.Object.FindObjectOfType(typeof(GridCheck));
    }

    public virtual void Update()
    {
        CheckZombies();
        if (IsInfinite && noZombies)
        {
            if (SpawnRate < Timer)
            {
                Timer = 0;
                // In infinite mode each pass releases ZombieWaveONE again.
                foreach (GameObject zombie in ZombieWaveONE)
                {
                    Spawn(zombie);
                    // When random placement is on, the counter rises once per spawned object, so
                    // later objects in the same batch get a higher Scale.
                    if (DntRandomPos == false) NumberOfWavesReleased = NumberOfWavesReleased + 1;
                }
            }
        }
        // Because NWaves is decremented only while it is >= 0, NWaves + 1 waves are released; for
        // example, with 3 they are released at 3, 2, 1 and 0.
        if (SpawnRate < Timer && !IsInfinite && FencesDone() && noZombies && NWaves >= 0 && ArraysList.SpawnWave)
        {
            NWaves = NWaves - 1;
            Timer = 0;
            // NumberOfWavesReleased selects the array: 0 to 4 map to waves ONE to FIVE. Any higher
            // value spawns nothing but still uses up a wave.
            if (NumberOfWavesReleased == 0)
            {
                foreach (GameObject zombie in ZombieWaveONE) Spawn(zombie);
            }
            if (NumberOfWavesReleased == 1)
            {
                foreach (GameObject zombie in ZombieWaveTWO) Spawn(zombie);
            }
            if (NumberOfWavesReleased == 2)
            {
                foreach (GameObject zombie in ZombieWaveTHREE) Spawn(zombie);
            }
            if (NumberOfWavesReleased == 3)
            {
                foreach (GameObject zombie in ZombieWaveFOUR) Spawn(zombie);
            }
            if (NumberOfWavesReleased == 4)
            {
                foreach (GameObject zombie in ZombieWaveFIVE) Spawn(zombie);
            }
            NumberOfWavesReleased = NumberOfWavesReleased + 1;
        }
        Timer = Timer + Time.deltaTime;
    }

    /// <summary>
    /// Waves may spawn once no fences remain or FenceFix is off.
    /// </summary>
    public virtual bool FencesDone() => Grid.Nfence <= 0 ||
                        Grid.FenceFix == false;

    public virtual void CheckZombies()
    {
        // Destroyed objects compare equal to null in Unity, so killed enemies free their slots and
        // count as gone.
        noZombies = true;
        for (int i = 0;
             i < ZombieList.Length;
             i++)
            if (ZombieList[i] != null) noZombies = false;
    }

    public virtual void Spawn(GameObject Child)
    {
        // The first empty slot is used, and at most one object is created per call. If every slot
        // is filled, the prefab is dropped.
        for (int i = 0;
             i < ZombieList.Length;
             i++)
            if (ZombieList[i] == null)
            {
                // The object appears at the spawner's current position; RandomPos runs afterwards,
                // so the move only affects the next spawn.
                ZombieList[i] = (GameObject)Instantiate(Child, transform.position,
                    transform.rotation);
                Zombie zombie = (Zombie)(ZombieList[i].gameObject.GetComponent(typeof(Zombie)));
                if (zombie != null)
                {
                    // ZombieID gets NWaves after the decrement in Update, so with 3 waves the IDs
                    // run 2, 1, 0, -1.
                    zombie.ZombieID = NWaves;
                    zombie.Scale = NumberOfWavesReleased;
                    zombie.ArraysList = ArraysList;
                }
                else
                {
                    // An object without a Zombie component is expected to carry a Crow component.
                    Crow crow = (Crow)(ZombieList[i].gameObject.GetComponent(typeof(Crow)));
                    crow.ZombieID = NWaves;
                    crow.Scale = NumberOfWavesReleased;
                }

                if (DntRandomPos == false) RandomPos();
                break;
            }
    }

    public virtual void RandomPos()
    {
        Vector3 position;
        // On the x = 0 or x = 30 edge, the int Range(1, 30) picks z from 1 to 29. If that cell is
        // occupied, the method recurses to try again.
        if (!(transform.position.x > 0))
        {
            position = transform.position;
            position.z = UnityEngine.Random.Range(1, 30);
            position.x = 0;
            transform.position = position;
            if (Grid.GridList[(int)GetN(transform.position)]) RandomPos();
        }
        else if (!(transform.position.x < 30))
        {
            position = transform.position;
            position.z = UnityEngine.Random.Range(1, 30);
            position.x = 30;
            transform.position = position;
            if (Grid.GridList[(int)GetN(transform.position)]) RandomPos();
        }

        // The z edges are handled the same way, with x chosen from 1 to 29.
        if (!(transform.position.z > 0))
        {
            position = transform.position;
            position.x = UnityEngine.Random.Range(1, 30);
            position.z = 0;
            transform.position = position;
            if (Grid.GridList[(int)GetN(transform.position)]) RandomPos();
        }
        else if (!(transform.position.z < 30))
        {
            position = transform.position;
            position.x = UnityEngine.Random.Range(1, 30);
            position.z = 30;
            transform.position = position;
            if (Grid.GridList[(int)GetN(transform.position)]) RandomPos();
        }
    }

    public virtual float GetN(Vector3 Coordinates)
    {
        // Returns a row-major cell index; for example, with GridSquareSize 1 and GridSize 31,
        // point (3, 0, 5) gives 3 + 5 * 31 = 158.
        float column = Mathf.RoundToInt(Coordinates.x) / Grid.GridSquareSize;
        float row = Mathf.RoundToInt(Coordinates.z) / Grid.GridSquareSize;
        return column + (row * Grid.GridSize);
    }

    public virtual void Main()
    {
    }
}
