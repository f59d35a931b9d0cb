/*
 * Shrinks this object every frame by three times deltaTime of its current scale, so it decays
 * toward zero.
 */
using System;
using UnityEngine;

[Serializable]
public class PopDown : MonoBehaviour
{
    public PopDown()
    {
    }

    public virtual void Update()
    {
        base.transform.localScale = base.transform.localScale - base.transform.localScale * Time.deltaTime * 3;
    }

    public virtual void Main()
    {
    }
}
