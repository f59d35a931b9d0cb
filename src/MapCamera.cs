/*
 * Runs a level-select map. The camera glides above a chosen map icon while info panels slide in
 * and out by pixel offsets, and Go switches to a team screen where saved characters are dragged
 * between a roster grid and a top team strip. Awake spawns one model per consecutive saved
 * "Player" slot and reads the saved team. OnGUI draws and handles every button and drag, while
 * Update animates the offsets, clears drags when no touch is down and lines team members up in
 * front of the camera. The team is a string of slot indices, each followed by 'z' (e.g. "0z3z"),
 * mirrored into CharOnTeam and saved with supplies when a level is launched through a spawned
 * LoadingScript.
 */
using UnityEngine;

[System.Serializable]
public class MapCamera : MonoBehaviour
{

	public  bool Demo;
	public  bool CharScreenLoaded;
	public Animator FadeToBlack;
	public LoadingScript LoadingAnimation;
	/// <summary>
	/// Sounds[0] plays when a member leaves the team, [1] when one joins, [2] on Go and Back
	/// presses.
	/// </summary>
	public AudioClip[] Sounds;
	public GameObject Target;
	public GUIStyle Standard;
	/// <summary>
	/// Go, Back and the other text arrays are indexed by the saved "Language" pref.
	/// </summary>
	public string[] Go;
	public string[] Back;
	public string[] NotEnoughSupplies;
	public string[] SupliesWord;
	public string PlayersToTake;
	public MapCameraBehavior CameraMovementScript;
	/// <summary>
	/// Indexed by player slot; rebuilt from PlayersToTake during each team-screen OnGUI pass and
	/// read by Update to lay out the team.
	/// </summary>
	public bool[] CharOnTeam;
	public Texture2D[] TexturesExtra;
	public bool ShowCharSelect;
	/// <summary>
	/// Slot of a team member being dragged out of the top strip, or -1; BottomIconToDrag does the
	/// same for a roster icon being dragged in.
	/// </summary>
	private int IconToDrag = -1;
	private int BottomIconToDrag = -1;
	private bool ShowUI;
	private Animator ThisAnim;
	private bool LoadLevel;
	private bool LoadBase;
	private bool TurnedOFF;
	/// <summary>
	/// Camera pose saved when Go opens the team screen, and restored by Back.
	/// </summary>
	private Vector3 PreviousPosition;
	/// <summary>
	/// Pixel offsets added to panel rectangles: -Screen.height for the top panel or +Screen.height
	/// for the bottom panel keeps it off screen, and 0 shows it; OffsetDOWN2 moves only the Back
	/// button.
	/// </summary>
	private float OffsetUP;
	private float OffsetDOWN;
	private float OffsetDOWN2;
	private Vector3 PreviousRot;
    public int fingerCount;

	public void Awake ()
	{
		// In demo builds, saved level progress above 6 is capped to 7.
		if (Demo && PlayerPrefs.GetInt ("LvlProgress") > 6)
			PlayerPrefs.SetInt ("LvlProgress", 7);
		ThisAnim = (Animator)gameObject.GetComponent (typeof(Animator));
		Time.timeScale = 1;
		// Panels start fully off screen; Update slides them in once a Target is set.
		OffsetUP = -Screen.height;
		OffsetDOWN = Screen.height;
		OffsetDOWN2 = Screen.height;
		if (audio != null)
			audio.volume = PlayerPrefs.GetFloat ("MusicVolume") * 0.5f;
		BottomIconToDrag = -1;
		IconToDrag = -1;
		SpawnPlayers ();
		PlayersToTake = PlayerPrefs.GetString ("CurrentTeam");
		PreviousPosition = transform.position;
		PreviousRot = transform.rotation.eulerAngles;
		Application.targetFrameRate = 60;
	}

	public void OnGUI ()
	{
		// Font sizes scale with screen width, e.g. 1080 px wide gives 54.
		Standard.fontSize = Mathf.RoundToInt (Screen.width / 20);
		if (!ShowCharSelect){
			CameraMovementScript.enabled = true;
		}
		Standard.alignment = TextAnchor.MiddleCenter;
		// The info panel draws while a map icon is targeted, or while ShowUI lets it finish
		// sliding out.
		if (Target != null || ShowUI) {
			MapIcons icon = (MapIcons)Target.GetComponent (typeof(MapIcons));
			if (!ShowCharSelect || ShowUI) {
				GUI.DrawTexture (new Rect (0, OffsetUP + Screen.width * 0.25f, Screen.width * 0.3f, Screen.width * 0.1f), TexturesExtra [3]);
				GUI.DrawTexture (new Rect (0, OffsetUP + Screen.width * 0.25f, Screen.width * 0.1f, Screen.width * 0.1f), TexturesExtra [2]);
				Standard.alignment = TextAnchor.MiddleLeft; 
				GUI.Label (new Rect (Screen.width * 0.1f, OffsetUP + Screen.width * 0.2f, Screen.width * 0.2f, Screen.width * 0.2f), ": " + PlayerPrefs.GetInt ("Suplies"), Standard);
				Standard.alignment = TextAnchor.MiddleCenter;
				GUI.DrawTexture (new Rect (0, OffsetDOWN + Screen.height * 0.5f, Screen.width, Screen.height * 0.5f), icon.Background);
				GUI.DrawTexture (new Rect (0, OffsetUP + Screen.height * 0.05f, Screen.width, Screen.height * 0.1f), TexturesExtra [1]);
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 12);
				GUI.Label (new Rect (0, OffsetUP + Screen.height * 0.05f, Screen.width, Screen.height * 0.1f), icon.Description [PlayerPrefs.GetInt ("Language")], Standard);
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 22);
				Standard.alignment = TextAnchor.UpperCenter;
				// The cost line is shown only for levels with a nonzero SupplyCost.
				if (icon.SupplyCost != 0)
					GUI.Label (new Rect (Screen.width * 0.025f, OffsetDOWN + Screen.height * 0.65f, Screen.width - Screen.width * 0.05f, Screen.height * 0.5f), "Supply Cost:" + icon.SupplyCost + "\n" + icon.Title [PlayerPrefs.GetInt ("Language")], Standard);
				else
					GUI.Label (new Rect (Screen.width * 0.025f, OffsetDOWN + Screen.height * 0.65f, Screen.width - Screen.width * 0.05f, Screen.height * 0.5f), icon.Title [PlayerPrefs.GetInt ("Language")], Standard);
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 10);
				Standard.alignment = TextAnchor.MiddleCenter;
			}
			if (ShowCharSelect) {
                    CameraMovementScript.enabled = false;
				GUI.DrawTexture (new Rect (0, OffsetUP, Screen.width, Screen.width * 0.2f), TexturesExtra [0]);
				// Splitting "0z3z" gives {"0","3",""}, so the loops below stop at Length - 1 to
				// drop the trailing empty piece.
				string team = PlayersToTake;
				string[] tchars = null;
				if (team != null)
					tchars = team.Split ("z" [0]);
				if (PlayersToTake != null) {
					for (int k = 0; k < tchars.Length - 1; k++) {
						int charIndex = 0;
						int.TryParse (tchars [k], out charIndex);
						CharOnTeam [charIndex] = true;
						if (IconToDrag != charIndex)
							GUI.DrawTexture (new Rect (k * Screen.width * 0.2f, OffsetUP, Screen.width * 0.2f, Screen.width * 0.2f), Icons [charIndex]);
						// RepeatButton is true on every frame the press is held, so a drag starts
						// as soon as the icon is pressed.
						if (GUI.RepeatButton (new Rect (k * Screen.width * 0.2f, OffsetUP, Screen.width * 0.2f, Screen.width * 0.2f), string.Empty, string.Empty))
							IconToDrag = charIndex;
						if (IconToDrag == charIndex)
							GUI.DrawTexture (new Rect (Input.mousePosition.x - Screen.width * 0.1f, OffsetDOWN + Screen.height - Screen.width * 0.1f - Input.mousePosition.y, Screen.width * 0.2f, Screen.width * 0.2f), Icons [charIndex]);
						// Input.mousePosition.y counts from the bottom, so the strip is the top
						// 0.2 × width pixels; dragging below it removes the member at once,
						// without waiting for a release.
						if (IconToDrag != -1) if (!(Input.mousePosition.y >= (Screen.height - Screen.width * 0.2f))) {
							string newTeam = null;
							// Every listed flag is cleared; the remaining members are flagged
							// again on the next pass from the rebuilt string.
							for (int j = 0; j < tchars.Length - 1; j++) {
								int otherIndex = 0;
								int.TryParse (tchars [j], out otherIndex);
								if (otherIndex != IconToDrag) {
									newTeam = newTeam + tchars [j] + "z";
								}
								CharOnTeam [otherIndex] = false;
							}
							audio.PlayOneShot (Sounds [0]);
							((Animator)Players [IconToDrag].GetComponent (typeof(Animator))).SetTrigger ("JumpOut");
							// WaitTimer 0 holds Update's layout for 0.75 s, and lerpTimer -2.25
							// reaches 0 at the same moment, so the remaining members then glide
							// into new places.
							WaitTimer = 0;
							lerpTimer = -2.25f;
							PlayersToTake = newTeam;
							IconToDrag = -1;
							// tchars no longer matches PlayersToTake, so the loop stops here.
							break;
						}
					}
				}
				// Slots 0–4 sit in a row three icon heights above the bottom, and later slots sit
				// in a row two heights above it at column k - 5 (k = 7 gives column 2).
				for (int k = 0; k < Icons.Length; k++) if (Icons [k] != null) {
					// The dim tint marks team members, and the white-colour checks below keep them
					// from being dragged in again.
					if (CharOnTeam [k])
						GUI.color = new Color (0.5f, 0.3f, 0.3f, 0.5f);
					else
						GUI.color = new Color (1, 1, 1);
					if (k < 5 && BottomIconToDrag != k) {
						GUI.DrawTexture (new Rect (k * Screen.width * 0.2f, OffsetDOWN + Screen.height - Screen.width * 0.2f * 3, Screen.width * 0.2f, Screen.width * 0.2f), Icons [k]);
						if (GUI.RepeatButton (new Rect (k * Screen.width * 0.2f, OffsetDOWN + Screen.height - Screen.width * 0.2f * 3, Screen.width * 0.2f, Screen.width * 0.2f), string.Empty, string.Empty))
							if (GUI.color == new Color (1, 1, 1))
								BottomIconToDrag = k;
					} else if (BottomIconToDrag != k) {
						GUI.DrawTexture (new Rect ((k - 5) * Screen.width * 0.2f, OffsetDOWN + Screen.height - Screen.width * 0.2f * 2, Screen.width * 0.2f, Screen.width * 0.2f), Icons [k]);
						if (GUI.RepeatButton (new Rect ((k - 5) * Screen.width * 0.2f, OffsetDOWN + Screen.height - Screen.width * 0.2f * 2, Screen.width * 0.2f, Screen.width * 0.2f), string.Empty, string.Empty))
							if (GUI.color == new Color (1, 1, 1))
								BottomIconToDrag = k;
					}
					if (BottomIconToDrag == k) {
						// GUI y runs top-down, so the mouse y is flipped to keep the icon under
						// the pointer.
						GUI.DrawTexture (new Rect (Input.mousePosition.x - Screen.width * 0.1f, OffsetDOWN + Screen.height - Input.mousePosition.y - Screen.width * 0.1f, Screen.width * 0.2f, Screen.width * 0.2f), Icons [k]);
						// The drop is skipped unless the pointer is in the top strip and the team
						// is empty or has fewer than five members; with a null team, tchars is
						// never read because the pointer test short-circuits first.
						if (Input.mousePosition.y <= Screen.height - Screen.width * 0.2f || !(team == null)) if (Input.mousePosition.y <= Screen.height - Screen.width * 0.2f || tchars.Length - 1 >= 5)
							continue;
						audio.PlayOneShot (Sounds [1]);
						PlayersToTake = PlayersToTake + BottomIconToDrag.ToString () + "z";
						// WaitTimer 1 lets layout run at once, and lerpTimer 0 lets the new member
						// move in over about a third of a second.
						WaitTimer = 1;
						lerpTimer = 0;
						((Animator)Players [BottomIconToDrag].GetComponent (typeof(Animator))).SetTrigger ("RestartAnim");
						BottomIconToDrag = -1;
					}
				}
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 12);
			}
            GUI.color = new Color(1, 1, 1);
        if (PlayerPrefs.GetInt ("Suplies") >= icon.SupplyCost || PlayerPrefs.HasKey (Target.name)) {
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 10);
				GUI.DrawTexture (new Rect (Screen.width * 0.5f, OffsetDOWN + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), TexturesExtra [4]);
				// On the team screen, Go launches the level and needs a non-null team.
				if (ShowCharSelect && PlayersToTake != null)
				if (GUI.Button (new Rect (Screen.width * 0.5f, OffsetDOWN + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), string.Empty + Go [PlayerPrefs.GetInt ("Language")], Standard)) {
					audio.PlayOneShot (Sounds [2]);
					// Supplies are charged only on the first launch, and only nonzero-cost levels
					// get a paid key.
					if (!PlayerPrefs.HasKey (Target.name))
						PlayerPrefs.SetInt ("Suplies", PlayerPrefs.GetInt ("Suplies") - icon.SupplyCost);
					if (icon.SupplyCost != 0)
						PlayerPrefs.SetInt (Target.name, 1);
					PlayerPrefs.SetString ("CurrentTeam", PlayersToTake);
					LoadLevel = true;
				}
				// On the map, Go opens the team screen and saves the camera pose that Back
				// restores.
				if (!ShowCharSelect)
				if (GUI.Button (new Rect (Screen.width * 0.5f, OffsetDOWN + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), string.Empty + Go [PlayerPrefs.GetInt ("Language")], Standard)) {
					audio.PlayOneShot (Sounds [2]);
					ShowUI = true;
					ThisAnim.SetTrigger ("load");
					ShowCharSelect = true;
					PreviousPosition = transform.position;
					PreviousRot = transform.rotation.eulerAngles;
					for (int k = 0; k < Players.Length; k++) if (Players [k] != null)
						((Animator)Players [k].GetComponent (typeof(Animator))).SetTrigger ("RestartAnim");
				}
			} else {
				Standard.fontSize = Mathf.RoundToInt (Screen.width / 15);
				GUI.DrawTexture (new Rect (Screen.width * 0.5f, OffsetDOWN + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), TexturesExtra [4]);
				GUI.color = Color.red;
				GUI.Label (new Rect (Screen.width * 0.5f, OffsetDOWN + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), "Need " + icon.SupplyCost + " Supplies", Standard);
			}
		}
		GUI.color = new Color (1, 1, 1);
		Standard.fontSize = Mathf.RoundToInt (Screen.width / 10);
		GUI.DrawTexture (new Rect (0, OffsetDOWN2 + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), TexturesExtra [3]);
		if (GUI.Button (new Rect (0, OffsetDOWN2 + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), string.Empty + Back [PlayerPrefs.GetInt ("Language")], Standard)) {
			audio.PlayOneShot (Sounds [2]);

			// With a target, Back restores the pose, leaves the team screen and uses ShowUI to
			// slide the panels out; without one, it loads "MainBase".
			if (Target != null) {
				transform.position = PreviousPosition;
				Vector3 previousAngles = PreviousRot;
				Quaternion rotation = transform.rotation;
				rotation.eulerAngles = previousAngles;
				transform.rotation = rotation;
				ShowCharSelect = false;
				TurnedOFF = false;
				ShowUI = true;
			} else
				LoadBase = true;
		}
		// Loading is handed to a spawned LoadingScript, and this component destroys itself.
		if (LoadBase) {
			LoadingScript loader = (LoadingScript)Instantiate (LoadingAnimation, transform.position, transform.rotation);
			loader.Level = "MainBase";
			Destroy (this);
		}
		if (LoadLevel) {
			LoadingScript loader = (LoadingScript)Instantiate (LoadingAnimation, transform.position, transform.rotation);
			loader.Level = Target.name;
			Destroy (this);
		}
	}

	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Hide branch: the panels leave at 3 screen heights per second, which takes about a third
		// of a second from fully shown.
		if (Target == null || ShowUI)
		{
			// Multiplying by 0.9 each frame leaves about 12% after 20 frames, so the Back button
			// eases in.
			OffsetDOWN2 *= 0.9f;
				if (!(OffsetDOWN >= Screen.height)) {
					OffsetDOWN += Screen.height * Time.deltaTime * 3;
					OffsetUP -= Screen.height * Time.deltaTime * 3;
				} else {
					ShowUI = false;
					// Target is kept while the team screen is open, so Go still knows which level
					// to load.
					if (!ShowCharSelect)
						Target = null;
				}
        } else {
			// Show branch: both panels ease toward offset 0 by the same 0.9 per-frame decay.
			OffsetUP *= 0.9f;
			OffsetDOWN *= 0.9f;
		}
        
        // One-time team-screen setup when CharScreenLoaded is raised: with fewer than six saved
        // characters the team becomes all of them (NPlayers 3 gives "0z1z2z"), and the camera
        // jumps to a fixed pose near the row the models were spawned at.
        if (CharScreenLoaded && !TurnedOFF) {
            if (NPlayers < 6)
            {
                PlayersToTake = null;
                for (int i = 0; i < NPlayers; i++)
				PlayersToTake = PlayersToTake + i.ToString() + "z";
                PlayerPrefs.SetString("CurrentTeam", PlayersToTake);
            }
            transform.position = new Vector3(0, -9.5f, -1);
            Vector3 angles = new Vector3(25, 0, 0);
            Quaternion rotation = transform.rotation;
            rotation.eulerAngles = angles;
            transform.rotation = rotation;
            TurnedOFF = true;
			CharScreenLoaded = false;
		}
		
		// Whenever no touch is active, both drag indices are cleared, so a drag lasts only while a
		// finger stays down.
		fingerCount = 0;
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
			fingerCount++;
		}
			if(fingerCount == 0){
			BottomIconToDrag = -1;
			IconToDrag = -1;
			}
		
		// The camera eases toward a point 30 units above and 5 behind the target.
		if(Target != null && !ShowCharSelect)
			transform.position = Vector3.Slerp(transform.position, Target.transform.position + new Vector3(0, 30, -5), Time.deltaTime*10);
        if(ShowCharSelect == true)
			Background.SetActive(true);
        else
        	Background.SetActive(false);
		// lerpTimer reaches 1 a third of a second after a reset to 0, and WaitTimer counts real
		// seconds.
		lerpTimer += Time.deltaTime*3;
		WaitTimer += Time.deltaTime*1;
        
        int nchars = 0;
        // nb counts down once per non-null non-member, so i + nb is a slot's place among the
        // line-up.
        int nb = 0;
        for (int i = 0; i < CharOnTeam.Length; i++)
            if (CharOnTeam[i] == true)
                nchars++;
        int HP = 0;
        // Layout waits until WaitTimer passes 0.75; outside the team screen every model takes the
        // else branch.
        if (WaitTimer > 0.75f)
	        for (int i = 0; i < Players.Length; i++)  if (Players[i] != null)
		{
            if (CharOnTeam[i] == true && ShowCharSelect == true){
	            	HP ++;
	            	// Members move to layer 0 together with every child transform and are tagged
	            	// "NeedsShadow".
	            	if(Players[i].layer != 0){
	 					Players[i].layer = 0;
	 					Component[] children = Players[i].GetComponentsInChildren(typeof(Transform)); for(int c = 0; c < children.Length; c ++) children[c].gameObject.layer = 0;
					} 
					Players[i].tag = "NeedsShadow";
	                int x = i+nb;
	                // With three or fewer members, the line shifts right to stay centred: two
	                // members at slots 0 and 1 get x = 1 and 2.
	                if (nchars <= 3) x+= (3 - nchars);
	                // The first three stand at z = 3 - x·0.5 turned by (2 - x)·20 degrees; the
	                // fourth and fifth stand at z = 3 - (4 - x)·0.5, e.g. x = 3 gives z 2.5, with
	                // yaw 180 + (3 - HP)·20.
	                if (HP < 4)
	                {
	                    Players[i].transform.position = Vector3.Lerp(Players[i].transform.position, transform.position + new Vector3((-0.6f + x*(0.3f)), -1.1f, (3 - x * 0.5f)), lerpTimer);
	                    int RotToAdd = 180 + (2 - x) * 20;
	                    Vector3 angles = Players[i].transform.eulerAngles;
	                    angles.y = RotToAdd;
	                    Players[i].transform.eulerAngles = angles;
	                }
	                else
	                {
	                	Players[i].transform.position = Vector3.Lerp(Players[i].transform.position, transform.position + new Vector3((-0.6f + x*(0.3f)), -1.1f, (3 - (4 - x) * 0.5f)), lerpTimer);
	                    int RotToAdd = 180 + (3 - HP) * 20;
	                    Vector3 angles = Players[i].transform.eulerAngles;
	                    angles.y = RotToAdd;
	                    Players[i].transform.eulerAngles = angles;
	                }
	            }
	            else
	            {	
	            	nb--;
	            	// Non-members move to layer 13 with all children and lose their tag.
	            	if(Players[i].layer != 13){
	 					Players[i].layer = 13;
	 					Component[] children = Players[i].GetComponentsInChildren(typeof(Transform)); for(int c = 0; c < children.Length; c ++) children[c].gameObject.layer = 13;
	 				}
	 				Players[i].tag = "Untagged";
	            }
	        }
    }
    public void SpawnPlayers()
    {
		// Reads slots from NPlayers up to 99 and stops at the first slot whose saved string is
		// three characters or shorter, including a missing key, which returns an empty string.
		for (int i = NPlayers; i < 100; i++)
		{
			string playerData = PlayerPrefs.GetString ("Player" + i);
			// Field 1 of the 'z'-separated record is the class name.
			string[] tchars = playerData.Split ("z" [0]);
			GameObject XPlayer = null;
			if (playerData.Length > 3) {
				// An unrecognised class leaves that slot's model and icon unassigned.
				if (tchars [1] == "Cop" || tchars [1] == "Farmer" || tchars [1] == "Runner" || tchars [1] == "Mechanic" || tchars [1] == "Redneck" || tchars [1] == "Medic" || tchars [1] == "Chemical" || tchars [1] == "Army") {
					// Models spawn 2 units apart along x at y -10.
					Vector3 spawnPos = new Vector3 (2 * i, -10, 0);
					if (tchars [1] == "Cop") {
						// Each class uses the same index in StockIcons and in Classes.
						Icons [i] = StockIcons [0];
						XPlayer = (GameObject)Instantiate (Classes [0], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Runner") {
						Icons [i] = StockIcons [1];
						XPlayer = (GameObject)Instantiate (Classes [1], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Mechanic") {
						Icons [i] = StockIcons [3];
						XPlayer = (GameObject)Instantiate (Classes [3], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Redneck") {
						Icons [i] = StockIcons [2];
						XPlayer = (GameObject)Instantiate (Classes [2], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Farmer") {
						Icons [i] = StockIcons [4];
						XPlayer = (GameObject)Instantiate (Classes [4], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Medic") {
						Icons [i] = StockIcons [5];
						XPlayer = (GameObject)Instantiate (Classes [5], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Chemical") {
						Icons [i] = StockIcons [6];
						XPlayer = (GameObject)Instantiate (Classes [6], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					if (tchars [1] == "Army") {
						Icons [i] = StockIcons [7];
						XPlayer = (GameObject)Instantiate (Classes [7], spawnPos, Quaternion.Euler (0, 0, 0));
					}
					Players [i] = XPlayer;
				}
			
			} else {
				// NPlayers becomes the count of consecutive saved slots; if all 100 are filled it
				// keeps its previous value.
				NPlayers = i;
				break;
			}
		}
    }
    public int NPlayers;
    public Texture2D[] StockIcons;
    public Texture2D[] Icons;
    public GameObject[] Players;
    public GameObject Background;
    public GameObject[] Classes;
    private float lerpTimer;
    private float WaitTimer;
}
