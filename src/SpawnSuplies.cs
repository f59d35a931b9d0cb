/*
 * Every 2.5 seconds, drops a supplies prefab on a random grid cell if that cell is free. GetN
 * turns a world position into a cell index, and GetCoords turns the index back into the cell's
 * corner position.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SpawnSuplies : MonoBehaviour
{
    public GameObject Suplies;
    public GridCheck GridParent;
    public CameraBehavior CameraScript;
    public PlayerSpawner StartPos;
    float Timer;

    public virtual void Awake()
    {
        StartPos = (PlayerSpawner)UnityEngine.Object.FindObjectOfType(typeof(PlayerSpawner));
        GridParent = (GridCheck)UnityEngine.Object.FindObjectOfType(typeof(GridCheck));
        CameraScript = (CameraBehavior)Camera.main.GetComponent(typeof(CameraBehavior));
        // Awake switches on enemy spawning in the main camera's CameraBehavior.
        CameraScript.SpawnZombies = true;
    }

    public virtual void Update()
    {
        if (StartPos == null) StartPos = (PlayerSpawner)UnityEngine.Object.FindObjectOfType(typeof(PlayerSpawner));
        Timer = Timer + Time.deltaTime * 1;
        if (!(Timer <= 2.5f))
        {
            Timer = 0;
            // Keeps samples at least 2 units from the low edge and 3 units from the far edge of
            // the grid.
            Vector3 position = new Vector3(UnityEngine.Random.Range(2f, GridParent.GridSize * GridParent.GridSquareSize - 3),
                                    0, UnityEngine.Random.Range(2f, GridParent.GridSize * GridParent.GridSquareSize - 3));
            if (!GridParent.GridList[(int)GetN(position)])
            {
                Instantiate(Suplies, GetCoords((int)GetN(position)), transform.rotation);
            }
        }
    }

    public virtual Vector3 GetCoords(int x)
    {
        int row = 0;
        // Inverts GetN by repeated subtraction; for example, 158 with GridSize 31 gives row 5 and
        // column 3.
        while (x >= GridParent.GridSize)
        {
            x -= GridParent.GridSize;
            row++;
        }

        return new Vector3(x * GridParent.GridSquareSize, 0, row * GridParent.GridSquareSize);
    }

    public virtual float GetN(Vector3 Coordinates)
    {
        float column = Mathf.RoundToInt(Coordinates.x) / GridParent.GridSquareSize;
        float row = Mathf.RoundToInt(Coordinates.z) / GridParent.GridSquareSize;
        return column + (row * GridParent.GridSize);
    }

    public virtual void Main()
    {
    }
}
