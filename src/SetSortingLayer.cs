/*
 * Moves this object's renderer onto the Damage sorting layer at start.
 */
using UnityEngine;
using System;

[Serializable]
public class SetSortingLayer : MonoBehaviour
{

    public void Start()
    {
        renderer.sortingLayerName = "Damage";
    }
}
