/*
 * Grows an object from zero scale up to its captured scale, then removes this component. With
 * IsCar set, it also enables the object's GoToMap component once full size is reached.
 */
using System;
using UnityEngine;

[Serializable]
public class PopUpScript : MonoBehaviour
{
    public Vector3 StartingScale;
    public bool IsCar;
    public bool RandomY;
    public bool FixY;

    public PopUpScript()
    {
    }

    public virtual void Start()
    {
        if (FixY)
        {
            Vector3 angles = base.transform.eulerAngles;
            // Turns the yaw by -90 degrees once, before the scale is captured.
            angles.y -= 90;
            base.transform.eulerAngles = angles;
        }
        if (RandomY)
        {
            // Applies a random factor from 0.5 to 1.5 before StartingScale is stored, so the grown
            // size includes it.
            base.transform.localScale = base.transform.localScale * UnityEngine.Random.Range(0.5f, 1.5f);
        }
        StartingScale = base.transform.localScale;
        base.transform.localScale = new Vector3(0, 0, 0);
    }

    public virtual void Update()
    {
        // Only x is compared. Each frame adds three times deltaTime of the full scale, so growth
        // takes about a third of a second.
        if (base.transform.localScale.x < StartingScale.x)
        {
            base.transform.localScale = base.transform.localScale + StartingScale * Time.deltaTime * 3;
            return;
        }
        // Snaps to the exact stored scale, removing any overshoot from the last step.
        base.transform.localScale = StartingScale;
        if (IsCar)
        {
            ((GoToMap)gameObject.GetComponent(typeof(GoToMap))).enabled = true;
        }
        // Removes only this component; the object itself stays.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void Main()
    {
    }
}
