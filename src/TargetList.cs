/*
 * Removes this component as soon as it starts, leaving its GameObject in place.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetList : MonoBehaviour
{
    public virtual void Start() => UnityEngine.Object.Destroy(this);

    public virtual void Main()
    {
    }
}
