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
        int number = 0;
        Vector3 vector = transform.eulerAngles;
        float num = number;
        transform.eulerAngles = vector = new Vector3(vector.x, vector.y, num);
    }
}
