/*
 * Sets the attached camera to render to the whole screen once at start.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class CamCharacterPortrait : MonoBehaviour
{
    public virtual void Start()
    {
        camera.pixelRect = new Rect(0, 0, Screen.width, Screen.height);
    }
}
