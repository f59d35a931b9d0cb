/*
 * Sets Trigger each frame to whether any entry in targets is within Range of this object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Triggers : MonoBehaviour
{
    public float Range;
    public bool Trigger;
    public Arrays ArraysList;

    public virtual void Start() =>
        ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));

    public virtual void Update()
    {
        // Trigger is cleared every frame, so it stays true only while a target remains in range.
        Trigger = false;
        foreach (GameObject target in ArraysList.targets)
            if (Time.timeSinceLevelLoad > 2)
                if (Vector3.Distance(target.transform.position,
                        transform.position) < Range)
                    Trigger = true;
    }

    public virtual void Main()
    {
    }
}
