/*
 * Records the starting Health and destroys the GameObject once Health falls below zero; exactly
 * zero survives.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class AtackableTarget : MonoBehaviour
{
    public float Health;
    public float StartHealth;

    public virtual void Start()
    {
        StartHealth = Health;
    }

    public virtual void Update()
    {
        if (!(Health >= 0))
            Destroy(gameObject);
    }
}
