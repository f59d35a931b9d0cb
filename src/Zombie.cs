/*
 * Drives one enemy as it picks a target, follows a computed path to it, attacks on a cooldown and
 * dies. With no target, or with the target beyond AtackRange, Update calls getTarget, which
 * attaches a PathFind component, and Movement, which adopts that component's finished path and
 * walks it. Within range, Update calls one of four attack methods, chosen by priority and ranged
 * mode. CheckHealth runs on a repeating 0.2-second invoke and handles death. With IsMouther set,
 * the object instead tilts AnimationPart open, spawns ZombieToSpawn and closes again.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable]
public class Zombie : MonoBehaviour
{
    public bool IsMouther = false;
    public GameObject ZombieToSpawn;
    public GameObject CurrentZombie;
    public AudioClip[] Audio_FootStep;
    public Material[] TextureMat;
    public int ZombieID;
    public float Exp;
    public float health;
    public float Damage;
    public float AtackSpeed;
    public float MoveSpeed;
    public int next = 0;
    public int Scale = 0;
    public Vector3[] path;
    public GameObject CurrentTarget;
    public Vector3 TargetLastPos;
    /// <summary>
    /// Serves as the retarget clock while walking and as the spawn clock in IsMouther mode;
    /// Movement sets it to 10 to force a retarget.
    /// </summary>
    public float Timer = 0;
    /// <summary>
    /// True while health minus planedDmg is at or below zero, as set by CheckHealth; getTarget
    /// attaches no PathFind while it holds.
    /// </summary>
    public bool dead;
    public float Starthealth;
    /// <summary>
    /// Holds expected damage; this class never raises it and only compares it or clears it after 2
    /// unchanged seconds.
    /// </summary>
    public float planedDmg;
    public int CharacterHeight;
    public Arrays ArraysList;
    public float AtackTimer = 0;
    public GameObject DeathAnim;
    public float SlowAmount = 0;
    private Transform ThisTransform;
    /// <summary>
    /// Every attack sets it to 1 and Update counts it down, but Movement walks only while it is
    /// below zero, which gives a one-second halt after each hit.
    /// </summary>
    private float ATCKMOVEtimer = 0;
    public bool stun = false;
    public float stunTime = 0;
    public float SFXVolume;
    public Animation AnimatorScript;
    public Animator DamageText;
    private Material Mat;
    public int IDCheck;
    public bool IsRanged = false;
    public float AtackRange;
    public float MoveTimer;
    private float ColorTimer;
    private float planedDmgTimer;
    private float lastplanedDmg;
    private bool SpawnedZombie = false;
    private float Rotated = 0f;
    public Transform AnimationPart;
    public ProjectileArch Bullet;
    /// <summary>
    /// Records whether CurrentTarget came from the Priority list, which decides which attack
    /// methods Update calls.
    /// </summary>
    private bool PriorityTargetTrue = false;
    public PathFind checkComp;
    public Vector3 newDir;
    public string WalkAnimationName;
    private float FootStepTimer;
    private float RotateFloat;
    private bool AnimDone = false;
    private float LastHealth;
    public GameObject HealingSpike;
    public GameObject ParticleEffect;


    public void Awake()
    {
        AnimatorScript = (Animation)gameObject.GetComponentInChildren(typeof(Animation));
        Mat = ((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material;
        Quaternion rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.y = Random.Range(0f, 360f);
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
        // DamageText starts as the prefab and is replaced by the new instance, which is parented
        // here and raised 0.5 units so it follows the body.
        DamageText = (Animator)Instantiate(DamageText, transform.position, transform.rotation);
        DamageText.transform.parent = transform;
        Vector3 textPosition = DamageText.transform.position;
        textPosition.y = DamageText.transform.position.y + 0.5f;
        DamageText.transform.position = textPosition;
    }

    public void Start()
    {

        if (ArraysList == null)
        {
            ArraysList = (Arrays)FindObjectOfType(typeof(Arrays));
        }
        SFXVolume = PlayerPrefs.GetFloat("SFXVolume");
        ThisTransform = transform;
        // Scale / 6 and Scale / 12 are integer divisions. Scale 6 with maxLvl 10 gives health ×
        // 2.4 (1 + 1 + 0.4) and damage × 1.4 (1 + 0 + 0.4), while Scale 5 adds nothing to health.
        health *= 1 + (Scale / 6) + (ArraysList.maxLvl * 0.04f);
        Damage *= 1 + (Scale / 12) + (ArraysList.maxLvl * 0.04f);
        Exp *= 1 + (ArraysList.maxLvl * 0.05f);
        Starthealth = health;
        // The first call runs at once and the rest follow every 0.2 seconds, so a death is noticed
        // within that interval.
        InvokeRepeating("CheckHealth", 0, 0.2f);
        if (!IsMouther)
        {
            AnimatorScript["Stun_Default"].speed = 1.0f;

        }
        LastHealth = health;

    }

    public void Update()
    {
        // Any change to planedDmg restarts a 2-second window, and if it stays unchanged that long
        // it is cleared, so an expected hit that never lands stops counting toward dead.
        if (lastplanedDmg != planedDmg)
        {
            lastplanedDmg = planedDmg;
            planedDmgTimer = 0;
        }
        else
        {
            planedDmgTimer += 1 * Time.deltaTime;
            if (planedDmgTimer > 2)
            {
                planedDmgTimer = 0;
                planedDmg = 0;
            }
        }
        if (!IsMouther)
        {
            AtackTimer += 1 * Time.deltaTime;
            if (CurrentTarget == null)
            {
                getTarget();
            }
            else if (Vector3.Distance(ThisTransform.position, CurrentTarget.transform.position) > AtackRange)
            {
                // After 8 seconds of walking the target is chosen again, so a nearer target found
                // later can take over.
                if (Timer > 8)
                {
                    getTarget();
                    Timer = 0;
                }


                // If the target has moved more than AtackRange from where the path was planned,
                // the zombie retargets after 2 seconds; restarting Timer at a random 0–1 spreads
                // repeated retargets over different frames.
                if (CurrentTarget != null && Vector3.Distance(TargetLastPos, CurrentTarget.transform.position) > AtackRange && Timer > 2)
                {
                    getTarget();
                    Timer = Random.Range(0, 1f);
                }


                // Walk playback follows MoveSpeed, so MoveSpeed 1 plays the clip at 2.2× speed.
                AnimatorScript[WalkAnimationName].speed = MoveSpeed * 2.2f;

                Movement();

                Timer += 1 * Time.deltaTime;
            }
            else if (stun)
            {
                // Within range and stunned, the zombie neither moves nor attacks until one second
                // of stun has built up.
                stunTime += 1 * Time.deltaTime;
                if (stunTime >= 1)
                {
                    stunTime = 0;
                    stun = false;
                }
            }
            else
            {
                // The attack clip is scaled to fit one attack period: AtackSpeed 1.4375 gives
                // speed 2.875 / 1.4375 = 2.
                AnimatorScript["Zombie_Atack"].speed = 2.875f / AtackSpeed;
                if (!PriorityTargetTrue)
                {
                    if (IsRanged)
                    {
                        RangedAtack();
                    }
                    else
                    {
                        MeleeAtack();
                    }
                }
                else
                {
                    if (IsRanged)
                    {
                        RangedAtackPriority();
                    }
                    else
                    {
                        MeleeAtackPriority();
                    }
                }

            }

            ATCKMOVEtimer -= 1 * Time.deltaTime;
            if (stun)
            {
                AnimatorScript.Play("Stun_Default");
            }

            
        }
        else
        {

            Timer += 1 * Time.deltaTime;

            // Opening waits for AtackSpeed seconds and for CurrentZombie to be null, so a new
            // cycle starts only after the previously spawned object has been destroyed.
            if (Timer > AtackSpeed && Rotated < 160 && SpawnedZombie != true && CurrentZombie == null)
            {
                // The part tilts at 100 degrees per second, so reaching 160 degrees takes about
                // 1.6 seconds.
                AnimationPart.Rotate(new Vector3(-Time.deltaTime * 100, 0, 0));
                Rotated += Time.deltaTime * 100;
            }

            if (Rotated >= 160 && CurrentZombie == null)
            {
                CurrentZombie = (GameObject)Instantiate(ZombieToSpawn, ThisTransform.position, ThisTransform.rotation);
                Timer = 0;
                SpawnedZombie = true;
            }

            if (SpawnedZombie == true)
            {
                // Timer was reset at the spawn, so the part waits 2 seconds before closing at the
                // same rate.
                if (Rotated > 0 && Timer > 2)
                {
                    AnimationPart.Rotate(new Vector3(Time.deltaTime * 100, 0, 0));
                    Rotated -= Time.deltaTime * 100;
                }
            }


            if (Rotated <= 0 && SpawnedZombie == true)
            {
                SpawnedZombie = false;
                // Rotated is snapped to 0 because the last closing step can overshoot below it.
                Rotated = 0;
                Timer = 0;
            }
        }

    }

    /// <summary>
    /// Once per AtackSpeed seconds it subtracts Damage from the target's PriorityTargetScript
    /// health. A disabled target, or one driven below zero, clears CurrentTarget so that the next
    /// Update calls getTarget.
    /// </summary>
    public void MeleeAtackPriority()
    {
        if (AtackTimer > AtackSpeed)
        {
            if (AnimatorScript.clip.name != "Zombie_Atack" && stun == false)
            { AnimatorScript.Play("Zombie_Atack"); }
            if (CurrentTarget != null && ((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).enabled == true)
            {

                ATCKMOVEtimer = 1;
                ((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).health = ((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).health - Damage;
                if (((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).health < 0)
                {

                    CurrentTarget = null;
                }
            }
            else
            {
                CurrentTarget = null;

            }
            // The cooldown restarts even when no hit lands, so an empty swing still costs a full
            // period.
            AtackTimer = 0;
        }
    }

    /// <summary>
    /// Once per AtackSpeed seconds it applies Damage to a Character first, marking TookDamage, or
    /// otherwise to an AtackableTarget; a target with neither clears CurrentTarget.
    /// </summary>
    public void MeleeAtack()
    {

        if (AtackTimer > AtackSpeed)
        {

            if (AnimatorScript.clip.name != "Zombie_Atack" && stun == false)
            { AnimatorScript.Play("Zombie_Atack"); }
            if (CurrentTarget != null && ((Character)CurrentTarget.GetComponent(typeof(Character))) != null && ((Character)CurrentTarget.GetComponent(typeof(Character))).enabled == true)
            {
                ATCKMOVEtimer = 1;
                ((Character)CurrentTarget.GetComponent(typeof(Character))).Health = ((Character)CurrentTarget.GetComponent(typeof(Character))).Health - Damage;
                ((Character)CurrentTarget.GetComponent(typeof(Character))).TookDamage = 1;
                // Health of exactly 0 keeps the target, because only a value below zero drops it.
                if (((Character)CurrentTarget.GetComponent(typeof(Character))).Health < 0)
                {

                    CurrentTarget = null;
                }
            }
            else if (CurrentTarget != null && (AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget)) != null)
            {
                ATCKMOVEtimer = 1;
                ((AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget))).Health = ((AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget))).Health - Damage;
                if (((AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget))).Health < 0)
                {

                    CurrentTarget = null;
                }
            }
            else
            {
                CurrentTarget = null;

            }
            AtackTimer = 0;
        }

    }

    /// <summary>
    /// Fires a ProjectileArch from half a unit above the zombie toward where the target stands at
    /// that moment and hands it Damage; the target's health is not changed here.
    /// </summary>
    public void RangedAtackPriority()
    {
        if (AtackTimer > AtackSpeed)
        {
            if (AnimatorScript.clip.name != "Zombie_Atack" && stun == false)
            { AnimatorScript.Play("Zombie_Atack"); }
            if (CurrentTarget != null && ((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).enabled == true)
            {
                ATCKMOVEtimer = 1;
                ProjectileArch shot = (ProjectileArch)Instantiate(Bullet, ThisTransform.position + (Vector3.up / 2), ThisTransform.rotation);
                shot.Target = CurrentTarget.transform.position;
                shot.Damage = Damage;
                // This reads health as it stands at firing time, before the new shot can have any
                // effect.
                if (((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).health < 0)
                {

                    CurrentTarget = null;
                }
            }
            else
            {
                CurrentTarget = null;

            }
            AtackTimer = 0;
        }
    }

    /// <summary>
    /// Fires at any target and then decides whether to keep it. It drops an AtackableTarget below
    /// zero health, any CivilianNPC, and a disabled or dead Character, and each early return still
    /// resets the cooldown.
    /// </summary>
    public void RangedAtack()
    {
        if (AtackTimer > AtackSpeed)
        {
            if (AnimatorScript.clip.name != "Zombie_Atack" && stun == false)
            { AnimatorScript.Play("Zombie_Atack"); }
            if (CurrentTarget != null)
            {

                ATCKMOVEtimer = 1;
                ProjectileArch shot = (ProjectileArch)Instantiate(Bullet, ThisTransform.position + (Vector3.up / 2), ThisTransform.rotation);
                shot.Target = CurrentTarget.transform.position;
                shot.Damage = Damage;
                if ((AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget)) != null && ((AtackableTarget)CurrentTarget.GetComponent(typeof(AtackableTarget))).Health < 0)
                {
                    CurrentTarget = null;
                    AtackTimer = 0;
                    return;
                }
                if ((CivilianNPC)CurrentTarget.GetComponent(typeof(CivilianNPC)) != null)
                {
                    CurrentTarget = null;
                    AtackTimer = 0;
                    return;
                }
                if ((Character)CurrentTarget.GetComponent(typeof(Character)) != null)
                {
                    if (((Character)CurrentTarget.GetComponent(typeof(Character))).enabled != true || ((Character)CurrentTarget.GetComponent(typeof(Character))).Health < 0)
                    {
                        CurrentTarget = null;
                        AtackTimer = 0;
                        return;
                    }
                }
            }
            else
            {
                CurrentTarget = null;

            }
            AtackTimer = 0;
        }
    }

    /// <summary>
    /// With the Priority list empty, it takes the nearest enabled Character in targets, lets a
    /// nearer OtherTargets entry replace it and attaches a PathFind toward the winner; otherwise it
    /// chooses among the Priority entries. In both cases a PathFind is added only when none exists,
    /// a target was found and dead is false.
    /// </summary>
    public void getTarget()
    {
        CurrentTarget = null;
        bool FarTarget = false;
        if (ArraysList.Priority.Length == 0)
        {
            int max = ArraysList.targets.Length;
            int i;
            for (i = 0; i < max; i++)
            {
                if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).enabled == true && CurrentTarget == null)
                {
                    CurrentTarget = ArraysList.targets[i];
                    PriorityTargetTrue = false;
                }
            }

            for (i = 0; i < max; i++)
            {
                if (((Character)ArraysList.targets[i].GetComponent(typeof(Character))).enabled == true && CurrentTarget != null && ((Character)CurrentTarget.GetComponent(typeof(Character))).enabled == true)
                {
                    // For example, a current target at 5 units is replaced by an entry at 3 units,
                    // while a tie keeps the earlier one.
                    if (Vector3.Distance(ThisTransform.position, ArraysList.targets[i].transform.position) < Vector3.Distance(ThisTransform.position, CurrentTarget.transform.position))
                    {
                        CurrentTarget = ArraysList.targets[i];
                        PriorityTargetTrue = false;
                    }
                }
            }

            // OtherTargets compete with the chosen Character on distance: with no Character found,
            // the first non-null entry is taken, and after that any closer entry wins.
            max = ArraysList.OtherTargets.Length;
            for (i = 0; i < max; i++)
            {
                if (CurrentTarget == null)
                {
                    CurrentTarget = ArraysList.OtherTargets[i];
                    PriorityTargetTrue = false;
                }
            }

            for (i = 0; i < max; i++)
            {
                if (CurrentTarget != null)
                {
                    if (Vector3.Distance(ThisTransform.position, ArraysList.OtherTargets[i].transform.position) < Vector3.Distance(ThisTransform.position, CurrentTarget.transform.position))
                    {
                        CurrentTarget = ArraysList.OtherTargets[i];
                        PriorityTargetTrue = false;
                    }
                }
            }

            // A target more than 10 units away sets CanInterrupt on the new PathFind.
            if (CurrentTarget != null && Vector3.Distance(CurrentTarget.transform.position, transform.position) > 10)
            {
                FarTarget = true;
            }
            if ((PathFind)gameObject.GetComponent(typeof(PathFind)) == null && CurrentTarget != null && dead != true)
            {

                checkComp = (PathFind)gameObject.AddComponent(typeof(PathFind));
                checkComp.CanInterrupt = FarTarget;
                checkComp.Target = CurrentTarget.transform.position;
                checkComp.GridParent = ArraysList.GridScript;
                TargetLastPos = CurrentTarget.transform.position;
            }

        }
        else
        {

            // Starts from the first entry and switches to an enabled entry that is closer, as long
            // as the current one is enabled; this PathFind gets no CanInterrupt.
            CurrentTarget = ArraysList.Priority[0];
            PriorityTargetTrue = true;
            int i;
            for (i = 0; i < ArraysList.Priority.Length; i++)
            {
                if (((PriorityTargetScript)ArraysList.Priority[i].GetComponent(typeof(PriorityTargetScript))).enabled == true)
                {
                    if (CurrentTarget != null && ((PriorityTargetScript)CurrentTarget.GetComponent(typeof(PriorityTargetScript))).enabled == true)
                    {
                        if (Vector3.Distance(ThisTransform.position, ArraysList.Priority[i].transform.position) < Vector3.Distance(ThisTransform.position, CurrentTarget.transform.position))
                        {
                            CurrentTarget = ArraysList.Priority[i];
                            PriorityTargetTrue = true;
                        }
                    }
                    else if (((PriorityTargetScript)ArraysList.Priority[i].GetComponent(typeof(PriorityTargetScript))).enabled == true && CurrentTarget == null)
                    {
                        CurrentTarget = ArraysList.Priority[i];
                        PriorityTargetTrue = true;
                    }
                }
            }
            if ((PathFind)gameObject.GetComponent(typeof(PathFind)) == null && CurrentTarget != null && dead != true)
            {
                checkComp = (PathFind)gameObject.AddComponent(typeof(PathFind));
                checkComp.GridParent = ArraysList.GridScript;
                checkComp.Target = CurrentTarget.transform.position;
                TargetLastPos = CurrentTarget.transform.position;
            }

        }
    }

    /// <summary>
    /// Takes over a finished PathFind path, starting at its nearest waypoint, and removes the
    /// component so that getTarget can attach a new one. It steps toward path[next] only when that
    /// point is 0.3 to 2 units away and the post-attack halt is over; otherwise it advances next,
    /// and once the path is used up it sets Timer to 10.
    /// </summary>
    public void Movement()
    {

        if (path.Length > 2 && path[path.Length - 2] == new Vector3(0, 0, 0))
        {
            path = new Vector3[0];
        }


        // A finished path is taken only if its last point is not the origin; otherwise PathFind
        // stays attached and getTarget adds no other.
        if (checkComp != null && checkComp.Done == true && checkComp.path[checkComp.path.Length - 1] != new Vector3(0, 0, 0))
        {
            next = 0;
            path = checkComp.path;
            float Distance;
            // Starting from 1000, with waypoints at 4, 1.2 and 3 units, the walk starts at index
            // 1.
            Distance = 1000;
            int max = checkComp.path.Length;
            for (int i = 0; i < max; i++)
            {
                if (Vector3.Distance(ThisTransform.position, checkComp.path[i]) < Distance)
                {
                    Distance = Vector3.Distance(ThisTransform.position, checkComp.path[i]);
                    next = i;
                }
            }

            Destroy((PathFind)GetComponent(typeof(PathFind)));
        }

        // Checking next != path.Length first keeps path[next] from reading past the end.
        if (path.Length != 0 && next != path.Length
            && Vector3.Distance(ThisTransform.position, path[next]) >= 0.3f
            && Vector3.Distance(ThisTransform.position, path[next]) <= 2
            && ATCKMOVEtimer < 0)
        {
            newDir = path[next] - ThisTransform.position;

            Debug.DrawRay(path[next], path[next] + Vector3.up, Color.red, 1);
            // The turn factor grows by deltaTime × (1 + ZombieID / 10) each frame, so ID 10 turns
            // twice as fast as ID 0; Slerp reaches the full look rotation at 1.
            RotateFloat += 1 * Time.deltaTime + Time.deltaTime * ZombieID/10;
            ThisTransform.rotation = Quaternion.Slerp(ThisTransform.rotation, Quaternion.LookRotation(newDir.normalized),RotateFloat);

            if (!stun)
            {
                if (AnimatorScript.clip.name != WalkAnimationName && stun == false)
                { AnimatorScript.Play(WalkAnimationName); }



                // SlowAmount wears off at 0.5 per second and is subtracted from the speed, so
                // MoveSpeed 2 with SlowAmount 0.5 walks at 1.5 units per second.
                if (SlowAmount > 0)
                {
                    SlowAmount -= Time.deltaTime * 0.5f;

                }
                ThisTransform.Translate(Vector3.forward * Time.deltaTime * (MoveSpeed - SlowAmount));
                
            }
            else
            {
                stunTime += 1 * Time.deltaTime;
                if (stunTime >= 1)
                {
                    stunTime = 0;
                    stun = false;
                }
            }

        }
        else if (next != path.Length)
        {
            // Whenever the move condition fails short of the end, next advances by one and the
            // turn restarts.
            next = next + 1;
            RotateFloat = 0;

        }
        else if (next >= path.Length)
        {
            // This exceeds Update's 8-second limit, which forces getTarget on the next frame spent
            // out of range.
            Timer = 10;
        }
    }

    public void CheckHealth()
    {
        // dead tracks expected death: health 30 with planedDmg 40 sets it while the zombie is
        // still alive.
        if (health - planedDmg <= 0 && dead != true)
        {

            dead = true;
        }
        else if (health - planedDmg >= 0)
        {
            dead = false;
        }

        // AnimDone makes the death sequence run once, since disabling this component does not stop
        // the repeating invoke.
        if (health <= 0 && AnimDone != true)
        {
            AnimDone = true;
            ParticleEffect = (GameObject)Instantiate(DeathAnim, ThisTransform.position, DeathAnim.transform.rotation);
            // Volume is 70% of the saved SFX volume, and pitch shifts by up to ±0.25 from the
            // prefab's value.
            ParticleEffect.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume") * 0.7f;
            ParticleEffect.GetComponent<AudioSource>().pitch += Random.Range(-0.25f, 0.25f);
            gameObject.AddComponent("PopDown");
            if (HealingSpike != null)
            {
                GameObject Spike = (GameObject)Instantiate(HealingSpike, ThisTransform.position, DeathAnim.transform.rotation);
                Vector3 spikeAngles = Spike.transform.eulerAngles;
                spikeAngles.y = Spike.transform.eulerAngles.y + Random.Range(0, 360);
                Spike.transform.eulerAngles = spikeAngles;
            }


            this.enabled = false;
            Destroy(gameObject, 0.1f);



        }

    }

}
