/*
 * Rotates the object about its y axis at 360 degrees per second, one full turn each second.
 */
using System;
using UnityEngine;

[Serializable]
public class Spin : MonoBehaviour
{
    public virtual void Update()
    {
        float angle = transform.rotation.eulerAngles.y + 360 * Time.deltaTime;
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
