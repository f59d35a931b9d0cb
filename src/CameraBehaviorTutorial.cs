/*
 * Runs a staged touch tutorial for the camera and player. OnGUI shows the localized instruction
 * for the current TuTStage and advances the stage when that stage's goal is met. Update turns
 * two-finger pinches, one-finger drags and drags in the bottom screen strip into decaying zoom,
 * pan and orbit speeds, but only for the gestures the current stage teaches; stage 6 allows all
 * three. The two methods share TuTStage, the timers and the speed fields: Update builds up
 * RotateTimer and SwipeTimer for OnGUI to check, and stage 5 in OnGUI zeroes the speeds.
 */
using UnityEngine;

public class CameraBehaviorTutorial : MonoBehaviour {

	public string[] PinchTut;
	public string[] RotateTut;
	public string[] CamMoveTut;
	public string[] SelectTut;
	public string[] MoveTut;
	public string[] GetOutTut;
	public string[] ZombieTalk;

	public float RotateTimer;
	public float SwipeTimer;
	/// <summary>
	/// Ranges 0 to 6. OnGUI tests the stages in separate ifs in order, so a stage that advances
	/// also runs the next stage's block in the same call.
	/// </summary>
	public int TuTStage;

	public GameObject Zombiee;
	public GameObject Car;

	/// <summary>
	/// Captured in Start; stage 3 eases the camera back to this rotation and InitialPos.
	/// </summary>
	public Quaternion InitialRotation;
	public Vector3 InitialPos;

	public Texture[] VisualAids;

	/// <summary>
	/// Counts consecutive frames with at least one active touch. A gesture applies speed only once
	/// this exceeds 1, so the first frames of a touch just record a reference position rather than
	/// measuring from a stale one.
	/// </summary>
	private int waitFrame;
	private float ZoomPinchDistance;
	private Vector3 SwipePreviousTouch;
	private Vector3 PreviousTransform;

	public GUIStyle Standard;
	public bool Zoom;
	public bool Swipe;
	public bool Rotate;

	public GameObject TargetCenterRotation;

	private float ZoomSpeed;
	private float VerticalSpeed;
	private float HorizontalSpeed;
	private float RotateSpeed;

	// Use this for initialization
	public virtual void Start()
	{
		InitialRotation = transform.rotation;
		InitialPos = transform.position;
	}

	public virtual void OnGUI()
	{

		// Tutorial UI and stage logic start only after more than one second of the level has
		// passed.
		if (Time.timeSinceLevelLoad > 1)
		{

			GameObject Player = GameObject.FindGameObjectWithTag("Player");

			Player.GetComponent<Character>().isTuT = true;

			//ZOOM!
			if (TuTStage == 0)
			{
				Player.GetComponent<Character>().Selected = false;
				// Screen.width / 20 is integer division, so a 1280 px wide screen gives font size
				// 64.
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 20);
				// The label starts at 10% of the width (width - 0.9·width), spans 80% of it, and
				// sits at 20% of the height. The text is picked by the "Language" PlayerPrefs
				// index.
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + PinchTut[PlayerPrefs.GetInt("Language")], Standard);
				
				// Update undoes any zoom step that takes the camera above y = 20, so zooming can
				// push y past 19 to finish this stage.
				if (transform.position.y > 19) TuTStage = 1;
			}

			if (TuTStage == 1)
			{
				Player.GetComponent<Character>().Selected = false;
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 20);
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + RotateTut[PlayerPrefs.GetInt("Language")], Standard);
				// The aid image covers the bottom strip, from 85% of the height down. Update
				// treats one-finger drags that start in the bottom 15% as rotation.
				GUI.DrawTexture(new Rect(0, Screen.height * 0.85f, Screen.width, Screen.height * 0.14f), VisualAids[0]);
				// RotateTimer grows only while RotateSpeed is nonzero, so this needs more than 3
				// seconds of orbiting in total.
				if (RotateTimer > 3) TuTStage = 2;
			}

			if (TuTStage == 2)
			{
				Player.GetComponent<Character>().Selected = false;
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 20);
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + CamMoveTut[PlayerPrefs.GetInt("Language")], Standard);
				
				if (SwipeTimer > 3) TuTStage = 3;
			}
			
			if (TuTStage == 3)
			{
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + SelectTut[PlayerPrefs.GetInt("Language")], Standard);
				// Each call moves a fraction (deltaTime·2) of the remaining distance, so the
				// motion eases out. OnGUI can run several times per frame, once per GUI event, and
				// each run adds a step.
				transform.rotation = Quaternion.Slerp(transform.rotation, InitialRotation, Time.deltaTime * 2); 
				transform.position = Vector3.Slerp(transform.position, InitialPos, Time.deltaTime * 2); 

				Player.GetComponent<Character>().TutN = 4;
				
				if (Player.GetComponent<Character>().Selected == true)
				{

					TuTStage = 4;
					Player.GetComponent<Character>().TutN = 5;
				}
			}
			
			if ( TuTStage == 4 )
			{
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + MoveTut[PlayerPrefs.GetInt("Language")], Standard);
				GameObject[] targets = GameObject.FindGameObjectsWithTag("Marker");
				GameObject target = null;
				// Every Marker named "target" is shown, and the last one found becomes the goal.
				for (int i = 0, len = targets.Length; i < len; i++) if (targets[i].name == "target" ) { targets[i].renderer.enabled = true; target = targets[i]; }

				// Within 0.4 units of the goal, all Marker renderers are hidden, not only the
				// goal's, and the stage moves on.
				if(Vector3.Distance(Player.transform.position, target.transform.position) < 0.4f)
				{
					for (int i = 0, len = targets.Length; i < len; i++) targets[i].renderer.enabled = false;
					Player.GetComponent<Character>().TutN = 6;
					Player.GetComponent<Character>().Selected = false;
					TuTStage = 5;
				}

			}

			if( TuTStage == 5 )
			{
				Player.GetComponent<Character>().Selected = false;
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + ZombieTalk[PlayerPrefs.GetInt("Language")], Standard);
				// A destroyed Unity object compares equal to null, so the stage ends once the
				// Zombiee object is gone.
				if (Zombiee == null) TuTStage = 6;
				// The camera follows the player at an offset of (0, 7, -4). The speeds are zeroed
				// so Update's leftover momentum can't move it.
				transform.position = Vector3.Slerp(transform.position, Player.transform.position + new Vector3(0, 7, -4), Time.deltaTime * 2); 
				VerticalSpeed = 0;
				HorizontalSpeed = 0;
				RotateSpeed = 0;
				ZoomSpeed = 0;

				if (Zombiee != null)
				{
					Zombiee.gameObject.GetComponent<Zombie>().enabled = true;
					Zombiee.GetComponentInChildren<Renderer>().enabled = true;
				}
			}

			if( TuTStage == 6 )
			{
				GUI.Label(new Rect(Screen.width - Screen.width * 0.9f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.2f), string.Empty + GetOutTut[PlayerPrefs.GetInt("Language")], Standard);
				GameObject[] targets = GameObject.FindGameObjectsWithTag("Marker");
				for (int i = 0, len = targets.Length; i < len; i++) if (targets[i].name == "targetCar" ) targets[i].renderer.enabled = true;
				Player.GetComponent<Character>().TutN = 6;
				
				// Reaching within 1 unit of Car saves LvlProgress = 1 and loads the "MainBase"
				// scene.
				if(Vector3.Distance(Player.transform.position, Car.transform.position) < 1)
				{
					PlayerPrefs.SetInt("LvlProgress",1);
					Application.LoadLevel("MainBase");
				}

			}

		}
	}
	// Update is called once per frame
	public virtual void Update()
	{
		
		// Counts only touches that have not ended or been cancelled.
		int touchCount = 0;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				touchCount++;
		}

		if (TuTStage == 0 || TuTStage == 6)
		{
			// A pinch can start only when no pan or rotation is in progress.
			if (touchCount == 2 && !Swipe && !Rotate)
			{
				float pinchDistance = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);

				if (waitFrame > 1)
				{
					Zoom = true;
					// The change in finger spacing since the last frame sets the speed. For
					// example, a 30 px spread at deltaTime 0.02 gives 30·0.02·2 = 1.2 units
					// forward. Pinching the fingers together gives a negative speed, which moves
					// the camera back.
					ZoomSpeed = (pinchDistance - ZoomPinchDistance) * Time.deltaTime * 2;
				}
				// Stored every frame, including the frames waitFrame skips, so the next delta is
				// measured from here.
				ZoomPinchDistance = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
			}
			
			if (ZoomSpeed != 0)
			{
				transform.Translate(Vector3.forward * ZoomSpeed);
				// The height is checked after the move; a step that leaves the 5 to 20 range is
				// reversed.
				if (transform.position.y > 20) transform.Translate(Vector3.forward * ZoomSpeed * -1);
				if (transform.position.y < 5) transform.Translate(Vector3.forward * ZoomSpeed * -1);
				
				// The speed decays by 10% per frame and snaps to 0 below 0.01 in size. For
				// example, 1.2 reaches zero after about 46 frames.
				ZoomSpeed = ZoomSpeed * 0.9f;
				if (ZoomSpeed > -0.01f && ZoomSpeed < 0.01f) ZoomSpeed = 0;
			}
		}

		if (TuTStage == 2 || TuTStage == 6)
		{
			// Panning uses a single finger above the bottom 15% of the screen.
			if (!Zoom && !Rotate)
			if (touchCount == 1)
				if (Input.touches[0].position.y > Screen.height * 0.15f)
				{
					if (waitFrame > 1)
					{
						Swipe = true;
						// Previous minus current position, so the camera moves opposite to the
						// drag along its own up and right axes.
						VerticalSpeed = Time.deltaTime * (SwipePreviousTouch.y - Input.touches[0].position.y);
						HorizontalSpeed = Time.deltaTime * (SwipePreviousTouch.x - Input.touches[0].position.x);
					}
						SwipePreviousTouch = Input.touches[0].position;
				}
			
			// Clamps x to 4..28 and z to -4..28. This runs before this frame's move, so it limits
			// the previous frame's result.
			if (transform.position.z < -4) transform.position = new Vector3(transform.position.x, transform.position.y, -4);
			if (transform.position.z > 28) transform.position = new Vector3(transform.position.x, transform.position.y, 28);
			if (transform.position.x < 4) transform.position = new Vector3(4, transform.position.y, transform.position.z);
			if (transform.position.x > 28) transform.position = new Vector3(28, transform.position.y, transform.position.z);

			// The height is saved because moving along the camera's local up axis also changes y.
			// It is restored below unless a zoom is active.
			float Ypos = transform.position.y;
			if (VerticalSpeed != 0 || HorizontalSpeed != 0)
			{

				SwipeTimer += Time.deltaTime * 1;
				transform.Translate(Vector3.up * VerticalSpeed);
				VerticalSpeed = VerticalSpeed * 0.9f;
				if (VerticalSpeed > -0.1f && VerticalSpeed < 0.1f) VerticalSpeed = 0;
			
				transform.Translate(Vector3.right * HorizontalSpeed);
				HorizontalSpeed = HorizontalSpeed * 0.9f;
				if (HorizontalSpeed > -0.1f && HorizontalSpeed < 0.1f) HorizontalSpeed = 0;
			
				if (!Zoom)
				{
				transform.position = new Vector3(transform.position.x, Ypos, transform.position.z);
				}
				else
				{
					// Pan momentum is dropped as soon as a zoom has taken over.
					VerticalSpeed = 0;
					HorizontalSpeed = 0;
				}
			}
		}

		if (TuTStage == 1 || TuTStage == 6)
		{
			if (!Zoom && !Swipe)
				if (touchCount == 1)
					if (Input.touches[0].position.y < Screen.height * 0.15f)
					{
						if (waitFrame > 1)
						{
							Rotate = true;
							// Three times the horizontal drag per frame, scaled by deltaTime,
							// becomes degrees around TargetCenterRotation's vertical axis. For
							// example, 20 px at 0.02 gives 1.2°.
							RotateSpeed = Time.deltaTime * 3 * (SwipePreviousTouch.x - Input.touches[0].position.x);
						}
						SwipePreviousTouch = Input.touches[0].position;
					}
			
			if (RotateSpeed != 0)
			{

				RotateTimer += Time.deltaTime * 1;
				transform.RotateAround(TargetCenterRotation.transform.position, Vector3.up, RotateSpeed);
				RotateSpeed = RotateSpeed * 0.9f;
				if (RotateSpeed > -0.01f && RotateSpeed < 0.01f) RotateSpeed = 0;
			}
			
		}


		// Lifting all fingers resets waitFrame and unlocks the gestures. The speeds are kept, so
		// momentum carries on.
		if (touchCount == 0)
		{
			waitFrame = 0;
			Zoom = false;
			Swipe = false;
			Rotate = false;
		}
		else
		{
			waitFrame = waitFrame + 1;
		}

		// While any gesture flag is set, Move is cleared on every Character tagged Player.
		if (Zoom == true || Swipe == true || Rotate == true)
		{
			GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
			for (var cnt = 0; cnt < Players.Length; cnt++)
			{
				Character unit = (Character)Players[cnt].GetComponent(typeof(Character));
				unit.Move = false;
			}
		}
	}
}
