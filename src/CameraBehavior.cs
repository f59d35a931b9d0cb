/*
 * Moves an overhead camera from the mouse wheel, the W A S D keys and touch. Touch gestures
 * exclude each other: two fingers pinch to zoom, one finger in the middle band pans, and one
 * finger in the top band rotates around TargetCenterRotation. The Zoom, Swipe and Rotate flags
 * hold the chosen gesture until Reset clears them after all fingers lift. Each gesture sets a
 * speed that is applied and decays by 10% a frame, and the position is then clamped to the map.
 * While a gesture is active, every Player's Character has Move turned off, and setting Target
 * makes the camera glide above it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CameraBehavior : MonoBehaviour
{
    public bool SpawnZombies;
    public GameObject Target;
    public int waitFrame;
    public float ZoomPinchDistance;
    public Vector3 SwipePreviousTouch;
    public Vector3 PreviousTransform;
    public Quaternion IniRotation;
    public float TargetTimer;
    public bool Zoom;
    public bool Swipe;
    public bool Rotate;
    public GameObject TargetCenterRotation;
    public float ZoomSpeed;
    public float VerticalSpeed;
    public float HorizontalSpeed;
    public float RotateSpeed;

    public virtual void Start()
    {
        // Destroys the GameObject of the first Light found. IniRotation is what the Target glide
        // turns back to.
        Light light = (Light)FindObjectOfType(typeof(Light));
        if (light != null)
            Destroy(light.gameObject);
        IniRotation = transform.rotation;
    }

    public virtual void Update()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel") * 5;
        // The wheel step is applied only if the new height stays strictly between 5 and 20;
        // otherwise it is dropped.
        if (!(transform.position.y + scroll >= 20))
            if (!(transform.position.y + scroll <= 5)) {
                transform.position = new Vector3(transform.position.x, transform.position.y + scroll, transform.position.z);
            }
        if (Input.GetKey(KeyCode.W)) {
            // Key panning speed scales with screen size, so a 1080 px high screen gives 10.8 units
            // per second.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Screen.height * Time.deltaTime * 0.01f);
        }
        if (Input.GetKey(KeyCode.S)) {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Screen.height * Time.deltaTime * 0.01f);
        }
        if (Input.GetKey(KeyCode.A)) {
            transform.position = new Vector3(transform.position.x - Screen.width * Time.deltaTime * 0.01f, transform.position.y, transform.position.z);
        }
        if (Input.GetKey(KeyCode.D)) {
            transform.position = new Vector3(transform.position.x + Screen.width * Time.deltaTime * 0.01f, transform.position.y, transform.position.z);
        }
        // Maps timeScale onto pitch: 1 gives 1, 0.5 gives 0.75, and 0 gives 0.5.
        audio.pitch = Time.timeScale / 2 + 0.5f;
        int i = 0;
        foreach (Touch j in Input.touches)
            if (j.phase != TouchPhase.Ended && j.phase != TouchPhase.Canceled)
                i++;
        if (i == 2 && !Swipe && !Rotate) {
            float pinchDistance = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
            // waitFrame counts touch frames since Reset zeroed it. The first four frames only
            // record the baseline, so no speed comes from a stale position.
            if (waitFrame > 3) {
                Zoom = true;
                ZoomSpeed = (pinchDistance - ZoomPinchDistance) * Time.deltaTime * 2;
            }
            ZoomPinchDistance = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
        }
        if (ZoomSpeed != 0) {
            transform.Translate(Vector3.forward * ZoomSpeed);
            // Any step that takes y out of 5..20 is undone.
            if (!(transform.position.y <= 20))
                transform.Translate(Vector3.forward * ZoomSpeed * -1);
            if (!(transform.position.y >= 5))
                transform.Translate(Vector3.forward * ZoomSpeed * -1);
            ZoomSpeed *= 0.9f;
            // Snaps to zero once below 0.01 in size, so a speed of 0.1 stops after 22 frames.
            if (!(ZoomSpeed <= -0.01f) && !(ZoomSpeed >= 0.01f))
                ZoomSpeed = 0;
        }
        // Touch y is measured from the bottom, so panning uses the band between 15% and 80% of the
        // screen height.
        if (!Zoom && !Rotate && i == 1)
            if (!(Input.touches[0].position.y <= Screen.height * 0.15f))
                if (!(Input.touches[0].position.y >= Screen.height * 0.8f)) {
                    if (waitFrame > 3) {
                        Swipe = true;
                        // Previous minus current, so the camera moves against the drag.
                        VerticalSpeed = Time.deltaTime * (SwipePreviousTouch.y - Input.touches[0].position.y);
                        HorizontalSpeed = Time.deltaTime * (SwipePreviousTouch.x - Input.touches[0].position.x);
                    }
                    SwipePreviousTouch = Input.touches[0].position;
                }
        if (!(transform.position.z >= -8)) {
            transform.position = new Vector3(transform.position.x, transform.position.y, -8);
        }
        // The far z limit drops as the camera rises: 27.6 at y 5 and 15.8 at y 20.
        if (!(transform.position.z <= 13 + 15 * (1 - (transform.position.y - 4.5f) / 19))) {
            transform.position = new Vector3(transform.position.x, transform.position.y, 13 + 15 * (1 - (transform.position.y - 4.5f) / 19));
        }
        if (!(transform.position.x >= 0)) {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
        if (!(transform.position.x <= 32)) {
            transform.position = new Vector3(32, transform.position.y, transform.position.z);
        }
        // The camera is tilted, so moving along its local up changes height. y is restored
        // afterwards, while a zoom cancels panning instead.
        float Ypos = transform.position.y;
        if (VerticalSpeed != 0 || HorizontalSpeed != 0) {
            transform.Translate(Vector3.up * VerticalSpeed);
            VerticalSpeed *= 0.9f;
            if (!(VerticalSpeed <= -0.1f) && !(VerticalSpeed >= 0.1f))
                VerticalSpeed = 0;
            transform.Translate(Vector3.right * HorizontalSpeed);
            HorizontalSpeed *= 0.9f;
            if (!(HorizontalSpeed <= -0.1f) && !(HorizontalSpeed >= 0.1f))
                HorizontalSpeed = 0;
            if (!Zoom) {
                transform.position = new Vector3(transform.position.x, Ypos, transform.position.z);
            } else {
                VerticalSpeed = 0;
                HorizontalSpeed = 0;
            }
        }
        // Shares SwipePreviousTouch with panning; the flags keep only one of the two active.
        if (!Zoom && !Swipe && i == 1)
            if (!(Input.touches[0].position.y <= Screen.height * 0.8f)) {
                if (waitFrame > 3) {
                    Rotate = true;
                    RotateSpeed = Time.deltaTime * 3 * (SwipePreviousTouch.x - Input.touches[0].position.x);
                }
                SwipePreviousTouch = Input.touches[0].position;
            }
        if (RotateSpeed != 0) {
            transform.RotateAround(TargetCenterRotation.transform.position, Vector3.up, RotateSpeed);
            RotateSpeed *= 0.9f;
            if (!(RotateSpeed <= -0.01f) && !(RotateSpeed >= 0.01f))
                RotateSpeed = 0;
        }
        // Each frame with no live touch starts a Reset, and any touch frame counts up waitFrame.
        if (i == 0)
            StartCoroutine(Reset());
        else
            waitFrame++;
        if (Zoom || Swipe || Rotate) {
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
            for (int k = 0; k < players.Length; k++) {
                Character character = (Character)players[k].GetComponent(typeof(Character));
                character.Move = false;
            }
        }
        if (Target != null) {
            TargetTimer += Time.deltaTime * 1;
            transform.position = Vector3.Slerp(transform.position, Target.transform.position + new Vector3(0, 20, -10), Time.deltaTime * 4);
            transform.rotation = Quaternion.Slerp(transform.rotation, IniRotation, Time.deltaTime * 3.1f);
            // The glide ends after one second, or once within 0.3 units of the point 20 above and
            // 10 behind Target.
            if (TargetTimer > 1 || !(Vector3.Distance(transform.position, Target.transform.position + new Vector3(0, 20, -10)) >= 0.3f)) {
                Target = null;
                TargetTimer = 0;
            }
        }
    }

    public virtual IEnumerator Reset()
    {
        // waitFrame is zeroed at once, but the flags are cleared only after 0.1 s. Until then a
        // new touch keeps the previous gesture type.
        waitFrame = 0;
        yield return new WaitForSeconds(0.1f);
        Zoom = false;
        Swipe = false;
        Rotate = false;
    }
}
