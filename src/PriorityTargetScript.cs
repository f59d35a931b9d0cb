/*
 * Drives a target that has health. When health reaches zero it plays a death animation or swaps
 * its graphics, then untags and disables itself. A civilian cowers until a unit from
 * Arrays.targets comes within 2 units. It then walks a PathFind route toward the TargetMove object
 * and pushes away from nearby Priority objects. At the escape point, if no Rope exists, it marks
 * GridCheck.SurvivorSafe, spawns a rope tied to the helicopter and removes this component.
 */
using System;
using UnityEngine;

[Serializable]
public class PriorityTargetScript : MonoBehaviour
{
    public float health;
    public float MoveSpeed;
    public float CharacterHeight;
    public GameObject Target;
    public GameObject FollowTarget;
    public GameObject Marker;
    public bool IsCivilian;
    public Rope HeliRope;
    public float Xoffset;
    public float Height;
    private Arrays ArraysList;
    private Animation AnimatorScript;
    public float Starthealth;
    public GameObject DestroyedGraphics;
    public GameObject RegularGraphics;
    public int next;
    public Vector3[] path;
    public float RotateFloat;
    public GameObject CurrentTarget;

    public PriorityTargetScript()
    {
    }

    public virtual void Start()
    {
        // Randomizes the speed by up to half either way, so a speed of 2 becomes anything from 1
        // to 3.
        MoveSpeed = MoveSpeed + UnityEngine.Random.Range(-MoveSpeed / 2, MoveSpeed / 2);
        CurrentTarget = GameObject.FindGameObjectWithTag("TargetMove");
        if (Height == 0)
        {
            Height = 1.5f;
        }
        if (IsCivilian)
        {
            AnimatorScript = (Animation)gameObject.GetComponentInChildren(typeof(Animation));
            // Run animation speed follows the randomized move speed.
            AnimatorScript["CivPlayer_run_1handed"].speed = MoveSpeed * 0.8f;
            AnimatorScript.Play("CivPlayerCower");
        }
        Starthealth = health;
        // Update and Flock read unit lists from this Arrays component.
        ArraysList = (Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
    }

    public virtual void Update()
    {
        // There is no return here. The civilian block below is skipped by its own health check,
        // and disabling the component stops later Updates.
        if (health <= 0)
        {
            // AnimatorScript is only set for civilians.
            if (AnimatorScript != null)
            {
                AnimatorScript.Play("CivPlayer_Dead");
                UnityEngine.Object.Destroy(Marker);
            }
            if (DestroyedGraphics != null)
            {
                RegularGraphics.SetActive(false);
                DestroyedGraphics.SetActive(true);
            }
            base.tag = "Untagged";
            base.enabled = false;
        }
        if (IsCivilian && health > 0)
        {
            if (FollowTarget == null)
            {
                Marker.SetActive(true);
            }
            else
            {
                Move();
                Marker.SetActive(false);
            }
            Flock();
            GameObject[] units = ArraysList.targets;
            for (int i = 0; i < units.Length; i++)
            {
                // Switches to a unit that is closer than the current follow target and within 2
                // units. For example, a unit at 1.5 replaces a follow target at 1.8, but a unit at
                // 3 is never taken.
                if (FollowTarget == null || Vector3.Distance(units[i].transform.position, base.transform.position) < Vector3.Distance(FollowTarget.transform.position, base.transform.position))
                {
                    if (Vector3.Distance(units[i].transform.position, base.transform.position) < 2)
                    {
                        FollowTarget = units[i];
                    }
                }
            }
            // These calls run after Move, so within 1 unit of the follow target, idle wins over
            // run for this frame. With no follow target, cower wins.
            if (FollowTarget == null || Vector3.Distance(FollowTarget.transform.position, base.transform.position) <= 1)
            {
                if (FollowTarget == null)
                {
                    AnimatorScript.Play("CivPlayerCower");
                }
                else
                {
                    AnimatorScript.Play("CivIdle");
                }
            }
            GameObject escapePoint = GameObject.FindGameObjectWithTag("TargetMove");
            if (escapePoint != null)
            {
                if (!(Vector3.Distance(base.transform.position, escapePoint.transform.position) >= 1))
                {
                    HeliMovement heliMovement = (HeliMovement)UnityEngine.Object.FindObjectOfType(typeof(HeliMovement));
                    FollowTarget = escapePoint;
                    Rope[] ropes = (Rope[])UnityEngine.Object.FindObjectsOfType(typeof(Rope));
                    // Rescue starts only while no Rope exists in the scene; otherwise the check
                    // repeats every frame.
                    if (ropes.Length == 0)
                    {
                        AnimatorScript.Play("CivHeliRise");
                        GridCheck gridCheck = (GridCheck)UnityEngine.Object.FindObjectOfType(typeof(GridCheck));
                        gridCheck.SurvivorSafe = true;
                        base.gameObject.tag = "Untagged";
                        Rope rope = (Rope)UnityEngine.Object.Instantiate(HeliRope, base.transform.position, base.transform.rotation);
                        rope.Civilian = base.gameObject.transform;
                        rope.HeliCopter = heliMovement.transform;
                        // Destroys only this component, so the object stays for the rope to carry.
                        UnityEngine.Object.Destroy(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps straight ahead and then faces FollowTarget, so the new heading applies to the next
    /// step.
    /// </summary>
    public virtual void Movement()
    {
        AnimatorScript.Play("CivPlayer_run_1handed");
        base.transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
        base.transform.LookAt(FollowTarget.transform.position);
    }

    public virtual void Move()
    {
        // PathFind is added to request a route to CurrentTarget only when there is neither a
        // pending search nor a stored path.
        PathFind pathFind = (PathFind)gameObject.GetComponent(typeof(PathFind));
        if (pathFind == null && path.Length < 1)
        {
            UnityEngine.Object.Destroy(gameObject.GetComponent(typeof(PathFind)));
            gameObject.AddComponent(typeof(PathFind));
            pathFind = (PathFind)gameObject.GetComponent(typeof(PathFind));
            pathFind.Target = CurrentTarget.transform.position;
        }
        pathFind = (PathFind)gameObject.GetComponent(typeof(PathFind));
        // Once the search is done, the route is copied, the index reset and the PathFind component
        // removed.
        if (pathFind != null && pathFind.Done)
        {
            next = 0;
            path = new Vector3[pathFind.path.Length];
            path = pathFind.path;
            UnityEngine.Object.Destroy((PathFind)GetComponent(typeof(PathFind)));
        }
        // Walks toward path[next] until within 0.3 units. RotateFloat grows 1.1 times deltaTime
        // per frame; at 60 fps that is about 0.018 per frame, reaching 1 after roughly 55 frames,
        // when Slerp faces the waypoint fully.
        if (path.Length != 0 && next != path.Length && !(Vector3.Distance(base.transform.position, path[next]) < 0.3f))
        {
            AnimatorScript.Play("CivPlayer_run_1handed");
            Vector3 vector = path[next] - base.transform.position;
            RotateFloat += Time.deltaTime * 0.1f + Time.deltaTime;
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(vector.normalized), RotateFloat);
            base.transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
        }
        else if (next != path.Length)
        {
            next++;
            // Resetting the blend makes the turn toward the next waypoint start smoothly.
            RotateFloat = 0;
        }
        // Also true for an empty path, where next and Length are both 0.
        if (next == path.Length)
        {
            AnimatorScript.Play("CivIdle");
        }
    }

    /// <summary>
    /// For every other Priority object closer than 0.5, steps away by a tenth of the offset divided
    /// by MoveSpeed. For example, a neighbour 0.4 away at speed 2 pushes this unit 0.02 away, so
    /// faster units are pushed less.
    /// </summary>
    public virtual void Flock()
    {
        for (int i = 0; i < ArraysList.Priority.Length; i++)
        {
            if (!(Vector3.Distance(base.transform.position, ArraysList.Priority[i].transform.position) >= 0.5f))
            {
                if (!(ArraysList.Priority[i] == base.gameObject))
                {
                    float num = UnityEngine.Random.Range(-0.1f, 0.1f);
                    base.transform.position = base.transform.position - (ArraysList.Priority[i].transform.position - base.transform.position) * 0.1f / MoveSpeed;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
