/*
 * Spins the object about its y axis at Speed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretCogRotate : MonoBehaviour
{
    public float Speed;

    public virtual void Start()
    {
        // A Speed of 0 is treated as unset and replaced by 50; a negative value turns the other
        // way.
        if (Speed == 0) Speed = 50;
    }

    public virtual void Update()
    {
        // Scaling by deltaTime keeps the turn rate the same whatever the frame rate.
        float angle = transform.rotation.eulerAngles.y + Time.deltaTime * Speed;
        Quaternion rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.y = angle;
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
    }

    public virtual void Main()
    {
    }
}
