/*
 * Builds a pile of supply models from the saved "Suplies" count. Each layer holds up to a 5 by 5
 * grid, one layer is built per frame, and each layer sits 0.5 higher than the one before.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SupliesStack : MonoBehaviour
{
    public GameObject SupliesModel;

    public virtual IEnumerator Start()
    {
        int SupliesN = PlayerPrefs.GetInt("Suplies");
        float yPos = 0;
        // For example, 30 supplies give a full layer of 25 at height 0, then 5 at height 0.5. A
        // count of zero or below builds nothing.
        while (SupliesN > 0)
        {
            int x = 0;
            while (x < 5)
            {
                if (SupliesN == 0)
                {
                    break;
                }

                int n = 0;
                while (n < 5)
                {
                    if (SupliesN == 0)
                    {
                        break;
                    }

                    Vector3 Pos = transform.position;
                    Pos.x = Pos.x + n;
                    Pos.z = Pos.z + x;
                    Pos.y = yPos;
                    GameObject SupliesObj = (GameObject)Instantiate(SupliesModel, Pos,
                        transform.rotation);
                    // A random yaw keeps the models from looking identical.
                    int angle = UnityEngine.Random.Range(0, 360);
                    Vector3 angles = SupliesObj.transform.eulerAngles;
                    angles.y = angle;
                    SupliesObj.transform.eulerAngles = angles;
                    SupliesN--;
                    n++;
                }

                x++;
            }

            yield return null;
            yPos += 0.5f;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
