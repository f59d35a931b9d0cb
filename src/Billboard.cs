/*
 * Each frame, points the object along the camera's backward direction, then zeroes its z rotation
 * so it shows no roll.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Billboard : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.back, Camera.main.transform.rotation * Vector3.back);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
    }
}
