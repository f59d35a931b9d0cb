using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Runtime.CompilerServices;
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
        Light light = (Light)FindObjectOfType(typeof(Light));
        if (light != null)
            Destroy(light.gameObject);
        IniRotation = transform.rotation;
    }

    public virtual void Update()
    {
        float num = Input.GetAxis("Mouse ScrollWheel") * 5;
        if (!(transform.position.y + num >= 20))
            if (!(transform.position.y + num <= 5)) {
                float number = transform.position.y + num;
                Vector3 vector = transform.position;
                float num2 = number;
                transform.position = vector = new Vector3(vector.x, num2, vector.z);
            }
        if (Input.GetKey(KeyCode.W)) {
            float number2 = transform.position.z + Screen.height * Time.deltaTime * 0.01f;
            Vector3 vector2 = transform.position;
            float num3 = number2;
            transform.position = vector2 = new Vector3(vector2.x, vector2.y, num3);
        }
        if (Input.GetKey(KeyCode.S)) {
            float number3 = transform.position.z - Screen.height * Time.deltaTime * 0.01f;
            Vector3 vector3 = transform.position;
            float num4 = number3;
            transform.position = vector3 = new Vector3(vector3.x, vector3.y, num4);
        }
        if (Input.GetKey(KeyCode.A)) {
            float number4 = transform.position.x - Screen.width * Time.deltaTime * 0.01f;
            Vector3 vector4 = transform.position;
            float num5 = number4;
            transform.position = vector4 = new Vector3(num5, vector4.y, vector4.z);
        }
        if (Input.GetKey(KeyCode.D)) {
            float number5 = transform.position.x + Screen.width * Time.deltaTime * 0.01f;
            Vector3 vector5 = transform.position;
            float num6 = number5;
            transform.position = vector5 = new Vector3(num6, vector5.y, vector5.z);
        }
        audio.pitch = Time.timeScale / 2 + 0.5f;
        int i = 0;
        foreach (Touch j in Input.touches)
            if (j.phase != TouchPhase.Ended && j.phase != TouchPhase.Canceled)
                i++;
        if (i == 2 && !Swipe && !Rotate) {
            float num8 = Vector3.Distance((Vector3)Input.touches[0].position, (Vector3)Input.touches[1].position);
            if (waitFrame > 3) {
                Zoom = true;
                ZoomSpeed = (num8 - ZoomPinchDistance) * Time.deltaTime * 2;
            }
            ZoomPinchDistance = Vector3.Distance((Vector3)Input.touches[0].position, (Vector3)Input.touches[1].position);
        }
        if (ZoomSpeed != 0) {
            transform.Translate(Vector3.forward * ZoomSpeed);
            if (!(transform.position.y <= 20))
                transform.Translate(Vector3.forward * ZoomSpeed * -1);
            if (!(transform.position.y >= 5))
                transform.Translate(Vector3.forward * ZoomSpeed * -1);
            ZoomSpeed *= 0.9f;
            if (!(ZoomSpeed <= -0.01f) && !(ZoomSpeed >= 0.01f))
                ZoomSpeed = 0;
        }
        if (!Zoom && !Rotate && i == 1)
            if (!(Input.touches[0].position.y <= Screen.height * 0.15f))
                if (!(Input.touches[0].position.y >= Screen.height * 0.8f)) {
                    if (waitFrame > 3) {
                        Swipe = true;
                        VerticalSpeed = Time.deltaTime * (SwipePreviousTouch.y - Input.touches[0].position.y);
                        HorizontalSpeed = Time.deltaTime * (SwipePreviousTouch.x - Input.touches[0].position.x);
                    }
                    SwipePreviousTouch = (Vector3)Input.touches[0].position;
                }
        if (!(transform.position.z >= -8)) {
            int number6 = -8;
            Vector3 vector6 = transform.position;
            float num9 = number6;
            transform.position = vector6 = new Vector3(vector6.x, vector6.y, num9);
        }
        if (!(transform.position.z <= 13 + 15 * (1 - (transform.position.y - 4.5f) / 19))) {
            float number7 = 13 + 15 * (1 - (transform.position.y - 4.5f) / 19);
            Vector3 vector7 = transform.position;
            float num10 = number7;
            transform.position = vector7 = new Vector3(vector7.x, vector7.y, num10);
        }
        if (!(transform.position.x >= 0)) {
            int number8 = 0;
            Vector3 vector8 = transform.position;
            float num11 = number8;
            transform.position = vector8 = new Vector3(num11, vector8.y, vector8.z);
        }
        if (!(transform.position.x <= 32)) {
            int number9 = 32;
            Vector3 vector9 = transform.position;
            float num12 = number9;
            transform.position = vector9 = new Vector3(num12, vector9.y, vector9.z);
        }
        float num13 = transform.position.y;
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
                float number10 = num13;
                Vector3 vector10 = transform.position;
                float num14 = number10;
                transform.position = vector10 = new Vector3(vector10.x, num14, vector10.z);
            } else {
                VerticalSpeed = 0;
                HorizontalSpeed = 0;
            }
        }
        if (!Zoom && !Swipe && i == 1)
            if (!(Input.touches[0].position.y <= Screen.height * 0.8f)) {
                if (waitFrame > 3) {
                    Rotate = true;
                    RotateSpeed = Time.deltaTime * 3 * (SwipePreviousTouch.x - Input.touches[0].position.x);
                }
                SwipePreviousTouch = (Vector3)Input.touches[0].position;
            }
        if (RotateSpeed != 0) {
            transform.RotateAround(TargetCenterRotation.transform.position, Vector3.up, RotateSpeed);
            RotateSpeed *= 0.9f;
            if (!(RotateSpeed <= -0.01f) && !(RotateSpeed >= 0.01f))
                RotateSpeed = 0;
        }
        if (i == 0)
            StartCoroutine(Reset());
        else
            waitFrame++;
        if (Zoom || Swipe || Rotate) {
            GameObject[] array = null;
            array = GameObject.FindGameObjectsWithTag("Player");
            for (int k = 0; k < array.Length; k++) {
                Character character = null;
                character = (Character)array[k].GetComponent(typeof(Character));
                character.Move = false;
            }
        }
        if (Target != null) {
            TargetTimer += Time.deltaTime * 1;
            transform.position = Vector3.Slerp(transform.position, Target.transform.position + new Vector3(0, 20, -10), Time.deltaTime * 4);
            transform.rotation = Quaternion.Slerp(transform.rotation, IniRotation, Time.deltaTime * 3.1f);
            if (TargetTimer > 1 || !(Vector3.Distance(transform.position, Target.transform.position + new Vector3(0, 20, -10)) >= 0.3f)) {
                Target = null;
                TargetTimer = 0;
            }
        }
    }

    public virtual IEnumerator Reset()
    {
        waitFrame = 0;
        yield return new WaitForSeconds(0.1f);
        Zoom = false;
        Swipe = false;
        Rotate = false;
    }
}
