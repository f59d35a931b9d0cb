/*
 * Runs the squad side of a mission or base scene. Start links this object to the scene's Arrays,
 * RandomLevel, GoToMap and GridCheck components, copies the mission flags and, one frame later,
 * SplitString builds the squad from PlayerPrefs records. Update tracks the start countdown,
 * damaged fences, waves and priority targets, turns touch and key input into the portrait scroll
 * value MoveButton, and decides through GoToMap when the map ends. OnGUI draws the loading cover,
 * portrait bar, objective text, countdown and pause screen, and turns taps and swipes into
 * selection. When Menu or Map is chosen it swaps in a loading prefab. MainBase switches between
 * the mission layout and the base roster carousel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerSpawner:MonoBehaviour {
    /// <summary>
    /// Prefab created in OnGUI when leaving the scene; its Level is set to "MainMenu" or "Map".
    /// </summary>
    public LoadingScript LoadingAnimation;
    /// <summary>
    /// Indexes as used below: 0 deselect, 1 select, 2 button press, 3 countdown tick.
    /// </summary>
    public AudioClip[] SelectSounds;
    /// <summary>
    /// When true, the countdown numbers and wave banner are not drawn during ArraysList.wait.
    /// </summary>
    public bool IsBespoke;
	/// <summary>
	/// Start sets OffsetUP to Screen.height and OffsetDOWN to its negative, and Update multiplies
	/// both by 0.9 every frame, so the bottom and top bars slide into place; from 1000 px the
	/// offset is under 100 px after about 22 frames.
	/// </summary>
	private float OffsetUP=0;
	private float OffsetDOWN=0;
	//creates a gameobject array variable in which I will store all of my classes
	public GameObject[] Classes;
    /// <summary>
    /// Indexes as used in OnGUI: 0 mission bottom panel, 1 selection ring, 3 ability blink, 4 top
    /// bar, 5 pulsing loading image, 6 full-screen cover, 7 swipe hint, 8 map or pause button, 9
    /// resume button, 10 dead overlay.
    /// </summary>
    public Texture[] TexturesExtra;
	//if MainBase== true the script is runing on my base
	public bool MainBase=false;
	//my characters textures
	public Texture[] CharTextures;
	/// <summary>
	/// Filled per squad slot by SplitString from CharTextures, so index i matches Players[i].
	/// </summary>
	public Texture[] CharPortraits;
	//my characters stored are stored here 
	public GameObject[] Players;
	//NPlayers, amount of characters character
	public int NPlayers=0;
	//my GUIstyle
	public GUIStyle Default;
	//save the amount of suplies the player has
	public int Suplies;
	//the suplies gui text
	public string[] SupliesWord;
	//camera target.
	public GameObject TargetCam;
    /// <summary>
    /// Drawn under each mission portrait, with its width scaled by Health/MaxHealth.
    /// </summary>
    public Texture HealthBar;
    /// <summary>
    /// When true, spawned characters are reset to unit scale and the front-row depth offset is
    /// scaled by this object's localScale.x/10.
    /// </summary>
    public bool ScaleUp=false;
	public Arrays ArraysList;
    public bool IsFenceFix=false;
    public bool IsSupplyRun=false;
    public bool IsCivilianSave=false;
    public bool IsWaveBased=false;
    public bool IsTimeBased=false;
    public bool IsDefend=false;
	/// <summary>
	/// Largest number of PriorityTarget-tagged objects seen so far; it never goes down, so the UI
	/// can show survivors left against it.
	/// </summary>
	public int PriorityTargets=0;
	/// <summary>
	/// Grows to the largest number of fences seen with Health below 50 at once.
	/// </summary>
	public int FenceTargets=0;
	public GridCheck Grid;
	public GoToMap EndObject;
	/// <summary>
	/// Largest NWaves of any spawner seen so far; with CurrentWaves it picks the wave banner and
	/// the "Wave: x/y" text.
	/// </summary>
	public int TotalWaves=0;
	public int CurrentWaves=0;
	public RandomLevel RandomLvl;
	public Texture2D[] Wave;
    /// <summary>
    /// Rounded countdown from the start of the frame, compared after the decrement to spot when the
    /// shown digit changes.
    /// </summary>
    private int LastNumber=0;
    private int fingerCount=0;
    private int CurrentFences=0;
    /// <summary>
    /// Swings between -0.15 and 0.85 of screen width, moving the base swipe hint from side to side.
    /// </summary>
    private float SwipeOffSet=0;
    /// <summary>
    /// Screen x where a swipe in the bottom 15% of the screen began; 0 means no gesture is pending.
    /// </summary>
    public float FirstTouch=0;
    public float LastTouch=0;
    /// <summary>
    /// Negative per-frame drag of the first touch in the base; it is added to MoveButton and decays
    /// by 5% a frame, so the roster keeps gliding after release.
    /// </summary>
    public float HorizontalSpeed=0;
    /// <summary>
    /// The zero vector means no touch last frame, so no drag speed is computed from it.
    /// </summary>
    private Vector3 SwipePreviousTouch;
	/// <summary>
	/// Seconds since Grid.done; the end-of-mission survivor check waits until it passes 1.
	/// </summary>
	private float DoneTimer=0;
	private float DoneTimer2=0;
	
    /// <summary>
    /// Seconds since Start; outside the base, the squad-wiped check only runs after 1 second.
    /// </summary>
    private float timeSinceAlive=0;
    private int CurrentN=0;
    public bool isTut=false;
    
    private float yCam=0;
    /// <summary>
    /// A second tap on the same portrait within 0.2 s (DoubleClickTimer) counts as a double click
    /// and pans the camera.
    /// </summary>
    private bool WaitForDoubleClick=false; 
    private bool Camerapan=false; 
    private float DoubleClickTimer=0; 
    /// <summary>
    /// Scroll position of the portrait row in slot widths; slot i is drawn at (i - MoveButton) *
    /// 20% of screen width.
    /// </summary>
    public float MoveButton=0;
    	private Character PlayerScript;
	/// <summary>
	/// Pulses between about 0.33 and 0.99 ten radians per second; it is used as alpha for blinking
	/// overlays.
	/// </summary>
	private float Blink=0;
	private GameObject[] targets;
	private PlayerStats Script2;
    /// <summary>
    /// Once set by OnGUI it keeps the loading cover up until the grid is done and the cover has
    /// slid off screen.
    /// </summary>
    private bool ShowLoading=false;
    private float OffsetLoading=0;
    private float OPCBackground=0;
	//hint
	public string[] Hint;
    /// <summary>
    /// Grows by one per second; the mission bottom panel is tinted (1, B, B, B + 0.5), so it fades
    /// from half-clear red at 0 to opaque white at 1.
    /// </summary>
    public float BlockedArea=0;
    private bool Pause=false;
    private bool LoadLevel=false;
    private bool LoadMap=false;
    /// <summary>
    /// Next whole second of RandomLvl.TimeBasedTimer at which a tick plays; it starts at 10 and
    /// drops by one per tick.
    /// </summary>
    private float TimeCountDownSound;
    private int HintToShow=0;

    public bool DontRenderUI=false;
    public float Scale2=2;
    public Texture2D[] Numbers;
    /// <summary>
    /// Start countdown; 4.49 rounds to 4 and -0.49 ends it, so the digits 4 to 0 each show for
    /// about 1.43 s at the 0.7 per second rate.
    /// </summary>
    public float CountDown=0;
    /// <summary>
    /// Counter handed out to each character spawned for the team, in spawn order.
    /// </summary>
    public int TempID=0;

	// Use this for initialization
    public IEnumerator  Start () {
        OffsetUP=Screen.height;
        OffsetDOWN=-Screen.height;
        DontRenderUI=false;
        TimeCountDownSound=10f;
        HintToShow=Random.Range(0,Hint.Length);
        if (audio!=null)
        {
            // Sound effects play at half the stored SFXVolume setting.
            audio.volume = PlayerPrefs.GetFloat("SFXVolume")*0.5f;
        }
         OPCBackground=0.4f;
        CountDown=4.49f;
        Scale2=2f;
    // Arrays must exist with its tag, and Grid must be found, because Update and OnGUI use both
    // without null checks.
    ArraysList=(Arrays)GameObject.FindGameObjectWithTag("Arrays").GetComponent(typeof(Arrays));
    RandomLvl=(RandomLevel)FindObjectOfType(typeof(RandomLevel));
	EndObject=(GoToMap)FindObjectOfType(typeof(GoToMap));
    Grid=(GridCheck)FindObjectOfType(typeof(GridCheck));
        // RandomLevel is optional; without it the fence, time and wave flags keep their inspector
        // values.
        if (RandomLvl!=null){
        IsFenceFix=RandomLvl.IsFenceFix;
        IsTimeBased=RandomLvl.isTimeBased;
        IsWaveBased=RandomLvl.isWaveBased;
        }
        IsSupplyRun =Grid.IsSuplyRun;
        IsCivilianSave=Grid.IsPriority;
        IsDefend=Grid.IsDefend;

        // The camera follows this spawner until a double click pans it elsewhere.
        CameraBehavior CameraScript=(CameraBehavior)Camera.main.gameObject.GetComponent(typeof(CameraBehavior));
        if(CameraScript!=null){
            CameraScript.Target=gameObject;
        }
        // Waiting one frame lets the other scene objects run their own Start before the squad is
        // spawned.
        yield return null;
        SplitString();
    }

	// Update is called once per frame
	public void  Update (){
        // The bars slide in as the offsets fall toward zero, the same fraction each frame.
        OffsetDOWN*=0.9f;
        OffsetUP*=0.9f;
        BlockedArea+=Time.deltaTime*1;
    // While ArraysList.wait holds, each displayed digit starts at Scale2 = 2 and shrinks 1.4 per
    // second until the rounded CountDown changes; after it passes -0.49 the values reset and wait
    // is cleared so play can begin.
    if(ArraysList.wait==true){
    LastNumber=Mathf.RoundToInt(CountDown);
	CountDown-=Time.deltaTime*0.7f;
    Scale2-=Time.deltaTime*1.4f;
    if(LastNumber!=Mathf.RoundToInt(CountDown)){
    Scale2=2;
    }
	if(CountDown<=-0.49f){
    Scale2=2;
    CountDown=4.49f;
    ArraysList.wait=false;
    }
	}
	// Only raises PriorityTargets, so it keeps the highest count seen.
	if(PriorityTargets<GameObject.FindGameObjectsWithTag("PriorityTarget").Length){
		PriorityTargets=GameObject.FindGameObjectsWithTag("PriorityTarget").Length;}
	GameObject[] FencesGrabbed=null;
	FencesGrabbed=GameObject.FindGameObjectsWithTag("Fence");
    // Counts fences below 50 health this frame and raises FenceTargets to match; e.g. with
    // FenceTargets 0 and three such fences, each pass finds FenceTargets <= CurrentFences, so both
    // end at 3.
    CurrentFences=0;
    foreach (GameObject CurrFenceObj in FencesGrabbed) {
    if ((Fence)CurrFenceObj.GetComponent(typeof(Fence))!=null)
    if(((Fence)CurrFenceObj.GetComponent(typeof(Fence))).Health<50){
        
    if (FenceTargets<=CurrentFences){
    FenceTargets++;
    }
    CurrentFences++;
    }
    }

	GameObject[] SpawnPoints=null;
	// TotalWaves keeps the highest NWaves of any spawner; CurrentWaves takes the NWaves of the
	// last spawner in the array with a non-negative value.
	SpawnPoints=GameObject.FindGameObjectsWithTag("Spawner");
	for(int LoopN=0; LoopN<SpawnPoints.Length; LoopN++){
		if(TotalWaves<((SpawnPoint)SpawnPoints[LoopN].GetComponent(typeof(SpawnPoint))).NWaves){
			TotalWaves=((SpawnPoint)SpawnPoints[LoopN].GetComponent(typeof(SpawnPoint))).NWaves;
		}
		if(((SpawnPoint)SpawnPoints[LoopN].GetComponent(typeof(SpawnPoint))).NWaves>=0){
			CurrentWaves=((SpawnPoint)SpawnPoints[LoopN].GetComponent(typeof(SpawnPoint))).NWaves;
		}
	}
	// Supplies are re-read from PlayerPrefs every frame, so the label follows changes made
	// elsewhere.
	Suplies=PlayerPrefs.GetInt("Suplies");
		
		// The double-click window closes 0.2 s after a portrait tap.
		if (WaitForDoubleClick==true){
			DoubleClickTimer+=Time.deltaTime*1;
            if(DoubleClickTimer>0.2f){
				DoubleClickTimer=0;
				WaitForDoubleClick=false;
			}
		}
		
        // The camera is slerped toward a point 3 units above TargetCam and 10 units back along its
        // own forward, and the pan stops within 0.5 units or as soon as CameraBehavior has a
        // Target.
        if(Camerapan==true)
        {
            if(((CameraBehavior)Camera.main.gameObject.GetComponent(typeof(CameraBehavior))).Target==null){
			Camera.main.transform.position=Vector3.Slerp(Camera.main.transform.position, TargetCam.transform.position+new Vector3(0,3,0)-Camera.main.transform.forward*10,Time.deltaTime*4);
            if(Vector3.Distance(Camera.main.transform.position, TargetCam.transform.position+new Vector3(0,3,0)-Camera.main.transform.forward*10)<0.5f){
            Camerapan=false;
            }
            }else{
            Camerapan=false;
            }
        }
        timeSinceAlive+=Time.deltaTime*1;
        // After one second in a mission the squad counts as wiped unless some entry in
        // ArraysList.targets has an enabled Character; a wipe ends the map without setting
        // LevelWon.
        bool LastOfUs=false;
        if (timeSinceAlive>1 && !MainBase ){
        LastOfUs=true;
        }
        for(int i=0;i<ArraysList.targets.Length;i++){
        if(ArraysList.targets[i]!=null){
        if(((Character)ArraysList.targets[i].GetComponent(typeof(Character))).enabled==true){
            LastOfUs=false;
        }
        }
        }
        if(LastOfUs==true){
            // Car missions clean up from this object; other missions from its parent.
            if(!EndObject.ISCARMISSION){
            EndObject.CleanMap(transform.parent.gameObject);
			}else{
            EndObject.CleanMap(gameObject);
            }
			EndObject.EndMap=true;
		}
        
        // A map end flagged in ArraysList counts as a win only after 15 seconds of play.
        if(ArraysList.EndMap==true && timeSinceAlive>15){
			EndObject.LevelWon=true;
            EndObject.CleanMap(transform.parent.gameObject);
			EndObject.EndMap=true;
		}
        bool FenceSuccess=false;
        // Once Grid.Nfence is -1, the fence mission is won unless a fence to unlock with a Fence
        // component is below 50 health.
        if(IsFenceFix==true && Grid.Nfence==-1){
            FenceSuccess=true;
        for (int i=0;i<Grid.FencesToUnlock.length;i++){
        var gameThing=Grid.FencesToUnlock[i] as GameObject;
        if((Fence)gameThing.GetComponent(typeof(Fence))!=null){
        if(((Fence)gameThing.GetComponent(typeof(Fence))).Health<50){
            FenceSuccess=false;
        }
        }
        }
        }
        if(FenceSuccess==true){
            EndObject.LevelWon=true;
            EndObject.CleanMap(transform.parent.gameObject);
			EndObject.EndMap=true;
        }

    	// After the grid is built, when no PriorityTarget remains in a civilian-save mission, and
    	// otherwise in a defend mission, the survivor tagged TargetMove walks right at 5 units per
    	// second with the camera following.
    	if(Grid.done==true){
            DoneTimer+=Time.deltaTime*1;
            GameObject[] PriorityTargetArray=GameObject.FindGameObjectsWithTag("PriorityTarget");
            if(PriorityTargetArray.Length==0 && IsCivilianSave==true && DoneTimer>1){

                DoneTimer2+=Time.deltaTime*1;
                if(DoneTimer2<2){
                // DoneTimer2 goes back to 0 each frame the survivor is found, so the walk goes on
                // until it leaves the map.
                GameObject SurvivorClone = GameObject.FindGameObjectWithTag("TargetMove");
                if(SurvivorClone!=null){
                DoneTimer2=0;
                Grid.CameraScript.Target=SurvivorClone;

                SurvivorClone.transform.Translate(Vector3.right*Time.deltaTime*5);

                // Leaving the 0 to 32 square on x or z ends the map: a win if Grid.SurvivorSafe, a
                // loss if not.
                if(SurvivorClone.transform.position.x>32 || SurvivorClone.transform.position.z>32 || SurvivorClone.transform.position.z<0 || SurvivorClone.transform.position.x<0){
                if(!Grid.SurvivorSafe){ 
                EndObject.LevelWon=false;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                }else{
                EndObject.LevelWon=true;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                }
                }


                }else{
                // No TargetMove object left means the survivor is gone, so the map is lost.
                EndObject.LevelWon=false;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                }
                }
            }
            else if(PriorityTargetArray.Length==0 && IsDefend==true && DoneTimer>1){
           
                // Same survivor walk and outcome as the civilian-save branch; this one runs only
                // when that branch's condition fails.
                DoneTimer2+=Time.deltaTime*1;
                if(DoneTimer2<2){
                GameObject SurvivorClone = GameObject.FindGameObjectWithTag("TargetMove");
                
                if(SurvivorClone!=null){
                DoneTimer2=0;

                Grid.CameraScript.Target=SurvivorClone;
                SurvivorClone.transform.Translate(Vector3.right*Time.deltaTime*5);

                if(SurvivorClone.transform.position.x>32 || SurvivorClone.transform.position.z>32 || SurvivorClone.transform.position.z<0 || SurvivorClone.transform.position.x<0){
                if(!Grid.SurvivorSafe){ 
                EndObject.LevelWon=false;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                }else{
                EndObject.LevelWon=true;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                }
                }


                }else{

                EndObject.LevelWon=false;
                EndObject.CleanMap(transform.parent.gameObject);
                EndObject.EndMap=true;
                
                }
                }
            }
        }
        // Remaining priority targets, shown as "Targets: current/max".
        CurrentN=GameObject.FindGameObjectsWithTag("PriorityTarget").Length;
        Blink=Mathf.Sin(Time.time*10)/3+0.66f;
        // Swings between -0.15 and 0.85.
        SwipeOffSet=Mathf.Sin(Time.time)/2+.35f;
        // Only touches still on the screen are counted; ended or cancelled ones are ignored.
        fingerCount = 0;
		foreach(Touch touch in Input.touches){
		if(touch.phase != TouchPhase.Ended &&  touch.phase != TouchPhase.Canceled)
			fingerCount++;
		}
        // Drag speed is the first touch's x movement since last frame, negated so dragging left
        // scrolls the roster right.
        if(MainBase==true && SwipePreviousTouch!=new Vector3(0,0,0) && fingerCount>0)
        {
            HorizontalSpeed=-(Input.touches[0].position.x-SwipePreviousTouch.x);
        }
        if (MainBase==true){
		// Keys act on release, so each press moves the roster by exactly one slot.
		if(Input.GetKeyUp("left") || Input.GetKeyUp("a")){
			MoveButton-=1;
			
		}
		if(Input.GetKeyUp("right") || Input.GetKeyUp("d")){
			MoveButton+=1;
			
		}
        }
        // Both branches add the same term, so MoveButton always moves by 0.005 of the drag speed.
        if (HorizontalSpeed>=0){
        MoveButton+=HorizontalSpeed*0.005f;
        }
        if (HorizontalSpeed<=0){
        MoveButton+=HorizontalSpeed*0.005f;
        }
        HorizontalSpeed*=0.95f;
        if (MainBase==true)
        {
        // Limits base scrolling to -2 to NPlayers - 3 slots; with 5 characters the roster scrolls
        // from -2 to 2.
        if (MoveButton<-2){
            MoveButton=-2;
        }
        if (MoveButton>NPlayers-3){
            MoveButton=NPlayers-3;
        }
        }
		if (fingerCount>0){
        // Screen y counts up from the bottom, so only touches in the bottom 15% begin or extend a
        // portrait swipe.
        if(FirstTouch==0){
        if (Input.touches[0].position.y<Screen.height*0.15f){
			FirstTouch=Input.touches[0].position.x;
			}}
        if (Input.touches[0].position.y<Screen.height*0.15f){
			LastTouch=Input.touches[0].position.x;
			}
            SwipePreviousTouch=Input.touches[0].position;
        }else{
        // Resetting to zero marks no active touch, so the next touch does not produce a jump in
        // speed.
        SwipePreviousTouch=new Vector3(0,0,0);
        }
	}

	/// <summary>
	/// Draws all HUD layers in order and handles taps; it can run more than once per frame, so its
	/// state changes must hold up to repeats.
	/// </summary>
	void OnGUI (){
		// Outside the base the cover goes up until the grid is done; once the grid is done it
		// fades by 1 per second and slides down 150 px per second, and it drops when it passes the
		// screen width.
		if(Grid.done==false && MainBase==false || ShowLoading==true){
            ShowLoading=true;
            Color LoadingColor=GUI.color;
            LoadingColor.a=OPCBackground;
            GUI.color=LoadingColor;
            GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), TexturesExtra[6]);
            LoadingColor=GUI.color;
            LoadingColor.a=1;
            GUI.color=LoadingColor;
            float Scale;
            // Pulses the loading image between 0.625 and 0.875 of screen width.
            Scale=Mathf.Sin(Time.time*3)/8+.75f;
            if(Grid.done==true){
            OPCBackground-=Time.deltaTime*1;
            OffsetLoading+=Time.deltaTime*150;
            if(OffsetLoading> Screen.width){
                ShowLoading=false;
            }
            }
            Default.alignment= TextAnchor.UpperCenter;
            Default.fontSize=Mathf.RoundToInt(Screen.width/25);
            GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*0.5f*Scale , OffsetUP+Screen.height*0.5f-Screen.width*0.25f+OffsetLoading, Screen.width*Scale, Screen.width*0.5f*Scale), TexturesExtra[5]);
            GUI.Label(new Rect(0, Screen.height*0.7f+OffsetLoading, OffsetUP+Screen.width,Screen.height*0.3f), Hint[HintToShow],Default);
		}
		// The HUD shows in a mission after the grid is done, or always in the base, and is hidden
		// while a stats screen is open (DontRenderUI) or after GoToMap's end animation.
		if(DontRenderUI==false && Grid.done==true || DontRenderUI==false && MainBase==true){
            if(EndObject.AnimationDone ==false){
            GUI.depth=10;
            Default.alignment= TextAnchor.UpperLeft;
            Default.fontSize=Mathf.RoundToInt(Screen.width/20);
            
            if(!MainBase){

                GUI.depth=0;
                // Tinted by BlockedArea, so the panel flashes red and settles to white.
                GUI.color=new Color(1,BlockedArea,BlockedArea,BlockedArea+0.5f);
                GUI.DrawTexture(new Rect(0, OffsetUP+Screen.height-Screen.width*0.5f,Screen.width,Screen.width*0.5f), TexturesExtra[0]);
            }else if(NPlayers>1){
				// The swipe hint is shown only when there are at least two characters to scroll
				// through.
				GUI.DrawTexture(new Rect(Screen.width*SwipeOffSet, OffsetUP+Screen.height-Screen.width*0.15f,Screen.width*0.3f,Screen.width*0.15f), TexturesExtra[7]);
			
			}
            GUI.depth=10;
		for(int LoopN=0; LoopN<Players.Length; LoopN++){
        GUI.color=new Color(1,1,1);
		if(Players[LoopN]!=null){
		PlayerScript=(Character)Players[LoopN].GetComponent(typeof(Character));
        // Damage tints the portrait toward cyan by TookDamage.
        if(PlayerScript.TookDamage>0){
            GUI.color=new Color(1,1-PlayerScript.TookDamage,1-PlayerScript.TookDamage);
        }
        if(!MainBase){
        
		// Mission portraits are 20% of screen width each, shifted left by MoveButton slots.
		GUI.DrawTexture(new Rect((LoopN-MoveButton)*Screen.width*0.2f, OffsetUP+Screen.height-Screen.width*0.25f,Screen.width*0.2f,Screen.width*0.2f), CharPortraits[LoopN]);
        if(PlayerScript.Health<=0){GUI.DrawTexture(new Rect((LoopN-MoveButton)*Screen.width*0.2f, OffsetUP+Screen.height-Screen.width*0.25f,Screen.width*0.2f,Screen.width*0.2f), TexturesExtra[10]);
		}else{
        GUI.color=Color.Lerp(Color.red, Color.green,PlayerScript.Health/PlayerScript.MaxHealth);
        float TempHealth;
        // The ratio is clamped at 0 so negative health draws no bar rather than a reversed one.
        TempHealth=(PlayerScript.Health/PlayerScript.MaxHealth);
        if(TempHealth<0){
        TempHealth=0;}
		GUI.DrawTexture(new Rect((LoopN-MoveButton)*Screen.width*0.2f, OffsetUP+Screen.height-Screen.width*0.04f,Screen.width*0.2f*TempHealth,Screen.width*0.035f), HealthBar);
        }
        
        Default.alignment= TextAnchor.UpperCenter;
         Default.fontSize=Mathf.RoundToInt(Screen.width/25);
        Default.fontSize=Mathf.RoundToInt(Screen.width/25);
		
		if(((PlayerStats)Players[LoopN].GetComponent(typeof(PlayerStats))).CanPickAbility==true){
        GUI.color=new Color(1,1,1,Blink-0.2f);
        GUI.DrawTexture(new Rect((LoopN-MoveButton)*Screen.width*0.2f, OffsetUP+Screen.height-Screen.width*0.25f,Screen.width*0.2f,Screen.width*0.2f), TexturesExtra[3]);
		}
		
        }else{
		float Scale;
		// Base carousel: slot x sets brightness and size, with 1 at x = 0.4w, the centre slot, and
		// less on either side; at w = 1000, x = 200 gives 500/700 ≈ 0.71, x = 800 gives 0.5, and x
		// = -300 gives 0.
		Scale=(LoopN-MoveButton)*Screen.width*0.2f;
		float ScaleColor;
		if(Scale<Screen.width*0.4f){
			ScaleColor=(Scale+Screen.width*0.3f)/(Screen.width*0.7f);
		}else{
			ScaleColor=Screen.width*0.4f/Scale;
		}
		GUI.color=new Color(ScaleColor,ScaleColor,ScaleColor);
		GUI.DrawTexture(new Rect((Scale)+((Screen.width*0.2f-Screen.width*0.2f*ScaleColor)/2), 
        OffsetUP+Screen.height-Screen.width*0.25f*ScaleColor,
        Screen.width*0.2f*ScaleColor,
        Screen.width*0.2f*ScaleColor), CharPortraits[LoopN]);
		
		GUI.color=new Color(1,0.7f,0.3f,1);
		Default.alignment= TextAnchor.UpperCenter;
        Default.fontSize=Mathf.RoundToInt(Screen.width/25*ScaleColor);
		GUI.Label(new Rect((Scale)+((Screen.width*0.2f-Screen.width*0.2f*ScaleColor)/2), 
        OffsetUP+Screen.height-Screen.width*0.05f*ScaleColor,
        Screen.width*0.2f*ScaleColor,
        Screen.width*0.2f*ScaleColor), "Rank "+PlayerScript.Level ,Default);
        Default.fontSize=Mathf.RoundToInt(Screen.width/25);
       if(((PlayerStats)Players[LoopN].GetComponent(typeof(PlayerStats))).CanPickAbility==true){
		GUI.color=new Color(1,1,1,Blink-0.2f);
        GUI.DrawTexture(new Rect((Scale)+((Screen.width*0.2f-Screen.width*0.2f*ScaleColor)/2), 
        OffsetUP+Screen.height-Screen.width*0.25f*ScaleColor,
        Screen.width*0.2f*ScaleColor,
        Screen.width*0.2f*ScaleColor), TexturesExtra[3]);
		}
		
        }
		}
		// An invisible button over each slot, placed without OffsetUP so it is at the final rest
		// position.
		if(Players[LoopN]!=null && GUI.Button(new Rect((LoopN-MoveButton)*Screen.width*0.2f, Screen.height-Screen.width*0.25f,Screen.width*0.2f,Screen.width*0.2f), "","unmarked"))
		{
			if(WaitForDoubleClick==true)
			{
                // Second tap inside the window pans the camera to this character and selects it,
                // but only if the camera has no Target.
                if(DoubleClickTimer<0.2f && ((CameraBehavior)Camera.main.gameObject.GetComponent(typeof(CameraBehavior))).Target==null){
				TargetCam=Players[LoopN];
                Camerapan=true;
                yCam=Camera.main.transform.position.y;
				PlayerScript.Selected=true;
                audio.clip=SelectSounds[1];
                audio.Play();
				}
			}
			WaitForDoubleClick=true;
            // In the base any tap opens that character's stats through PlayerStats.OnMouseDown and
            // hides this HUD.
            if(MainBase==true){
            audio.PlayOneShot(SelectSounds[2]);
            DontRenderUI=true;
			Script2=(PlayerStats)Players[LoopN].GetComponent(typeof(PlayerStats));
            Script2.widthOffset=0;
            Script2.HorizontalSpeed=0;
            Script2.OnMouseDown();
			}
		}
		// When the finger lifts, every slot whose span overlaps the swipe from FirstTouch to
		// LastTouch toggles selection; at w = 1000 a swipe from 150 to 450 toggles slots 0, 1 and
		// 2 through the second test.
		if(FirstTouch!=0 && !MainBase){
			if(Players[LoopN]!=null && (FirstTouch>LoopN*Screen.width*0.2f) && (LastTouch<LoopN*Screen.width*0.2f+Screen.width*0.2f) && fingerCount==0){
				PlayerScript.Selected=!PlayerScript.Selected;
                if(PlayerScript.Selected==true){
                    audio.clip=SelectSounds[1];
                    audio.Play();
                }else{
                    audio.clip=SelectSounds[0];
                    audio.Play();
                }
             }
			else if(Players[LoopN]!=null && (LastTouch>LoopN*Screen.width*0.2f) && (FirstTouch<LoopN*Screen.width*0.2f+Screen.width*0.2f) && fingerCount==0){
				PlayerScript.Selected=!PlayerScript.Selected;
                if(PlayerScript.Selected==true){
                    audio.clip=SelectSounds[1];
                    audio.Play();
                }else{
                    audio.clip=SelectSounds[0];
                    audio.Play();
                }
			}
		
		// The swipe is cleared only after the last slot has been tested, so every slot sees the
		// same swipe.
		if(Players.Length-1==LoopN && fingerCount==0){
				FirstTouch=0;
				LastTouch=0;
		}
		}
		
		}
        
        GUI.color=new Color(1,1,1);
		for(int LoopN=0; LoopN<Players.Length; LoopN++){
		if(Players[LoopN]!=null){
		PlayerScript=(Character)Players[LoopN].GetComponent(typeof(Character));
		// Dead characters lose selection before the ring is drawn.
		if(PlayerScript.Health<=0)
		PlayerScript.Selected=false;
			if(PlayerScript.Selected==true){
				// Selected characters get a blinking ring shaded from red at 0 health to green at
				// full.
				GUI.color=Color.Lerp(new Color(2,0,0,Blink), new Color(0,0.7f,0,Blink),PlayerScript.Health/PlayerScript.MaxHealth);
				GUI.DrawTexture(new Rect((LoopN-MoveButton)*Screen.width*0.2f-Screen.width*0.05f, OffsetUP+Screen.height-Screen.width*0.3f,Screen.width*0.3f,Screen.width*0.3f), TexturesExtra[1]);
			}}
		}
		GUI.color=new Color(1,1,1);
        // Top bar, sliding in with OffsetDOWN.
        GUI.DrawTexture(new Rect(0, OffsetDOWN+Screen.width*0.075f ,Screen.width,Screen.width*0.12f), TexturesExtra[4]);
        if(MainBase==true){
        GUI.color=new Color(1,1,1,Blink*1.5f);
		GUI.DrawTexture(new Rect(Screen.width*0.35f, OffsetDOWN, Screen.width*0.3f, Screen.width*0.3f), TexturesExtra[8]);
		if(GUI.Button(new Rect(Screen.width*0.35f, OffsetDOWN, Screen.width*0.3f, Screen.width*0.3f), "","unmarked")){
            audio.PlayOneShot(SelectSounds[2]);
			LoadMap=true;
		}
		}
        GUI.color=new Color(1,1,1);
        
		Default.alignment= TextAnchor.MiddleLeft;
		// Supplies value from PlayerPrefs, read in Update.
		GUI.Label(new Rect(Screen.width*0.1f, OffsetDOWN, Screen.width*0.2f, Screen.width*0.26f), " : "+Suplies, Default);
		string DisplayedStuff;
        // Starts null; appending to null in C# yields just the appended text, and the null checks
        // put a newline only between entries.
        DisplayedStuff=null;
	if(IsDefend==true){
        DisplayedStuff+="Targets: "+CurrentN+"/"+PriorityTargets;
    }
    if(IsTimeBased==true || IsSupplyRun==true){
    if (DisplayedStuff!=null){
		DisplayedStuff+="\n";
	}
		DisplayedStuff+="Timer:"+Mathf.Round(RandomLvl.TimeBasedTimer);
        // Time-based and supply-run maps are won when the timer reaches zero, except car missions.
        if(RandomLvl.TimeBasedTimer<=0 && !EndObject.ISCARMISSION){
            EndObject.CleanMap(transform.parent.gameObject);
            EndObject.LevelWon=true;
            EndObject.EndMap=true;
        }
    }
    if(IsFenceFix==true){
		if (DisplayedStuff!=null){
		DisplayedStuff+="\n";
	}
		DisplayedStuff+="Fences: "+CurrentFences+"/"+FenceTargets;
	}
    if(IsWaveBased==true){
		if (DisplayedStuff!=null){
		DisplayedStuff+="\n";
	}
		DisplayedStuff+="Wave: "+CurrentWaves+"/"+TotalWaves;
	}
    Default.wordWrap=true;
        // One tick plays as the timer falls past each of its last ten whole seconds; none plays
        // once TimeCountDownSound reaches 0.
        if(RandomLvl!=null && RandomLvl.TimeBasedTimer<TimeCountDownSound){
        if(TimeCountDownSound!=0){
        audio.PlayOneShot(SelectSounds[3]);
        }
        TimeCountDownSound-=1;
        }
        float LerpFast;
        // Rises from 0 to 1 over the last ten seconds, turning the objective text from white to
        // red and its font from w/22 to w/18.
        LerpFast=(1-TimeCountDownSound/10);
        GUI.color=Color.Lerp(Color.white, Color.red,LerpFast);
        Default.alignment= TextAnchor.MiddleRight;
        Default.fontSize=(int)Mathf.Lerp(Screen.width/22, Screen.width/18,LerpFast);
        GUI.Label(new Rect(Screen.width*0.75f, OffsetDOWN, Screen.width*0.25f, Screen.width*0.26f), ""+DisplayedStuff, Default);
        Default.fontSize=Mathf.RoundToInt(Screen.width/22);
        if(MainBase==true){
        if( GUI.Button(new Rect(Screen.width*0.6f, OffsetDOWN, Screen.width*0.4f, Screen.width*0.26f), "Go To Menu",Default)){
            audio.PlayOneShot(SelectSounds[2]);
            LoadLevel=true;}
        }
        Default.wordWrap=false;
        Default.alignment= TextAnchor.MiddleCenter;
        Default.fontSize=Mathf.RoundToInt(Screen.width/5);
        GUI.color=new Color(0,0,0);
        GUI.color=new Color(1,1,1);
        if (ArraysList.wait==true){
        Default.fontSize=Mathf.RoundToInt(Screen.width/5);
        if (IsBespoke==false){
        float temp;
        temp=Screen.width*Scale2;
        // The current digit texture, centred and sized by Scale2, so it starts at twice screen
        // width and shrinks.
        GUI.DrawTexture(new Rect(Screen.width*0.5f-temp/2, Screen.height*0.5f-temp/2,temp,temp), Numbers[Mathf.RoundToInt(CountDown)]);
        if (IsWaveBased==true && CountDown>0){
        // The wave banner is picked by waves done (TotalWaves - CurrentWaves) and shrinks with
        // CountDown/5 until it reaches 0.
        GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.width*1.5f*(CountDown/5)/2, OffsetDOWN+Screen.height*0.2f,Screen.width*1.5f*(CountDown/5),Screen.width*0.47f*(CountDown/5)), Wave[TotalWaves-CurrentWaves]);
        }
        }
        }}}
		
        if(MainBase==false){
        // Pausing sets Time.timeScale to 0; the full-screen resume button sets it back to 1.
        if(Pause==false){
		GUI.DrawTexture(new Rect(Screen.width*0.92f-Screen.height*0.005f, OffsetDOWN+Screen.height*0.005f, Screen.width*0.08f, Screen.width*0.08f), TexturesExtra[8]);
        if (GUI.Button(new Rect(Screen.width*0.92f-Screen.height*0.005f, OffsetDOWN+Screen.height*0.005f, Screen.width*0.08f, Screen.width*0.08f), "","unmarked")){
        Pause=true;
        Time.timeScale=0;
        }
        }
        if(Pause==true){
        GUI.color=new Color(1,1,1,0.6f);
        GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), TexturesExtra[6]);
        GUI.color=new Color(1,1,1,1);
        GUI.DrawTexture(new Rect(Screen.width*0.25f, Screen.height*0.5f-Screen.width*0.25f, Screen.width*0.5f, Screen.width*0.5f), TexturesExtra[9]);
        if (GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.5f-Screen.width*0.25f, Screen.width*0.5f, Screen.width*0.5f), "","unmarked")){
        Pause=false;
        Time.timeScale=1;
        }
        }
        }
        // Each of these creates the loading prefab for the chosen scene, then destroys and
        // disables this component so it does not run again.
        if(LoadLevel==true){
        LoadingScript Parameters;
        Parameters=null;
        Parameters=(LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
        Parameters.Level = "MainMenu";
        Destroy(this);
        enabled=false;}
        if(LoadMap==true){
        LoadingScript Parameters;
        Parameters=(LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
        Parameters.Level = "Map";
        Destroy(this);
        enabled=false;}
	}

    /// <summary>
    /// Spawns the squad from PlayerPrefs. A record is a 'z'-separated string: field 1 is the class
    /// name, 2 to 7 are max health, damage, attack speed, range, experience and level, and 9 and 10
    /// are the tech-tree levels. In a mission it follows the IDs in "CurrentTeam"; in the base it
    /// reads Player0 onward and disables each Character.
    /// </summary>
    public virtual void SplitString (){
		if(!MainBase)
		{
		// Each team entry is an ID looked up as "Player" + ID.
		string[] TempArray = PlayerPrefs.GetString("CurrentTeam").Split("z"[0]);
			for(int i=0; i<(TempArray.Length); i++){
				string TempString=PlayerPrefs.GetString("Player"+TempArray[i]);
				string[] TempString2=TempString.Split("z"[0]);
				GameObject TempObject=null;
                // Records of three characters or fewer count as empty; there NPlayers takes the
                // current index and the loop goes on.
                if(TempString.Length>3){
                        if(TempString2[1]=="Cop" || TempString2[1]=="Farmer"  || TempString2[1]=="Runner"  || TempString2[1]=="Mechanic"  || TempString2[1]=="Redneck"  || TempString2[1]=="Medic"  || TempString2[1]=="Chemical"  || TempString2[1]=="Army"){
				
				// Class name to prefab and portrait index: Cop 0, Runner 1, Redneck 2, Mechanic 3,
				// Farmer 4, Medic 5, Chemical 6, Army 7.
				if(TempString2[1]=="Cop"){	
					TempObject=(GameObject) Instantiate(Classes[0],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[0];
				}
				if(TempString2[1]=="Farmer"){	
					TempObject=(GameObject) Instantiate(Classes[4],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[4];
				}
				if(TempString2[1]=="Runner"){
					TempObject=(GameObject) Instantiate(Classes[1],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[1];	
				}
				if(TempString2[1]=="Mechanic"){
					TempObject=(GameObject) Instantiate(Classes[3],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[3];
				}
				if(TempString2[1]=="Redneck"){
					TempObject=(GameObject) Instantiate(Classes[2],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[2];
				}
				if(TempString2[1]=="Medic"){
					TempObject=(GameObject) Instantiate(Classes[5],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[5];
				}
				if(TempString2[1]=="Chemical"){
					TempObject=(GameObject) Instantiate(Classes[6],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[6];
				}
				if(TempString2[1]=="Army"){
					TempObject=(GameObject) Instantiate(Classes[7],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[7];
				}
				if(ScaleUp==true){
				TempObject.transform.localScale=new Vector3(1,1,1);
				}
				Players[i]=TempObject;	
				// Slots 0 to 2 stand in a front row at x -0.5, 0 and 0.5; later slots go 2.5 units
				// forward from x 0 (slot 3 at 0, slot 4 at 0.5).
				if(i<3)
				{
                if(ScaleUp==true){
				TempObject.transform.position+=new Vector3(0,0,1.5f*(transform.localScale.x/10));
				}else{
                TempObject.transform.position+=new Vector3(0,0,1.5f);}
				TempObject.transform.position+=new Vector3(0.5f*i-0.5f,0,0);
				}
				else
				{
				TempObject.transform.position+=new Vector3(0,0,2.5f);
				TempObject.transform.position+=new Vector3(0.5f*i-1.5f,0,0);
				}
				Character Script;
				Script=(Character)TempObject.GetComponent(typeof(Character));
				Script.Name=TempString2[1];
				Script.MaxHealth=float.Parse(TempString2[2]);
				Script.Damage=float.Parse(TempString2[3]);
				Script.AtackSpeed=float.Parse(TempString2[4]);
				Script.Range=float.Parse(TempString2[5]);
				Script.Experience=(int)float.Parse(TempString2[6]);
				Script.Level=(int)float.Parse(TempString2[7]);
				Script.Health=Script.MaxHealth;
                Script.TechTree1Lvl=(int)float.Parse(TempString2[9]);
				Script.TechTree2Lvl=(int)float.Parse(TempString2[10]);
				int temp;
				temp=0;
				// A team entry that is not an integer gives ID 0.
				int.TryParse(TempArray[i],out temp);
				Script.ID=temp;
                Script.TempID=TempID;
                TempID++;
				if (MainBase==true){
				Script.enabled = false;
				}
			
			}
            }else{
            NPlayers=i;
            }
			}
		}
        if(MainBase==true){
        // Base roster: scans Player records from NPlayers to 99 and stops at the first empty one,
        // so NPlayers becomes the count of consecutive records, e.g. Player0 to Player4 present
        // gives 5.
        for(int i=NPlayers; i<100; i++){
				string TempString=PlayerPrefs.GetString("Player"+i);
				string[] TempString2=TempString.Split("z"[0]);
				GameObject TempObject=null;
                if(TempString.Length>3){
                        if(TempString2[1]=="Cop" || TempString2[1]=="Farmer"  || TempString2[1]=="Runner"  || TempString2[1]=="Mechanic"  || TempString2[1]=="Redneck"  || TempString2[1]=="Medic"  || TempString2[1]=="Chemical"  || TempString2[1]=="Army"){
				
				if(TempString2[1]=="Cop"){	
					TempObject=(GameObject) Instantiate(Classes[0],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[0];
				}
				if(TempString2[1]=="Farmer"){	
					TempObject=(GameObject) Instantiate(Classes[4],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[4];
				}
				if(TempString2[1]=="Runner"){
					TempObject=(GameObject) Instantiate(Classes[1],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[1];	
				}
				if(TempString2[1]=="Mechanic"){
					TempObject=(GameObject) Instantiate(Classes[3],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[3];
				}
				if(TempString2[1]=="Redneck"){
					TempObject=(GameObject) Instantiate(Classes[2],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[2];
				}
				if(TempString2[1]=="Medic"){
					TempObject=(GameObject) Instantiate(Classes[5],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[5];
				}
				if(TempString2[1]=="Chemical"){
					TempObject=(GameObject) Instantiate(Classes[6],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[6];
				}
				if(TempString2[1]=="Army"){
					TempObject=(GameObject) Instantiate(Classes[7],transform.position, transform.rotation);
				CharPortraits[i]=CharTextures[7];
				}
				if(ScaleUp==true){
				TempObject.transform.localScale=new Vector3(1,1,1);
				}
				Players[i]=TempObject;	
				if(i<3)
				{
                if(ScaleUp==true){
				TempObject.transform.position+=new Vector3(0,0,1.5f*(transform.localScale.x/10));
				}else{
                TempObject.transform.position+=new Vector3(0,0,1.5f);}
				TempObject.transform.position+=new Vector3(0.5f*i-0.5f,0,0);
				}
				else
				{
				TempObject.transform.position+=new Vector3(0,0,2.5f);
				TempObject.transform.position+=new Vector3(0.5f*i-1.5f,0,0);
				}
				Character Script;
				Script=(Character)TempObject.GetComponent(typeof(Character));
				Script.Name=TempString2[1];
				Script.MaxHealth=float.Parse(TempString2[2]);
				Script.Damage=float.Parse(TempString2[3]);
				Script.AtackSpeed=float.Parse(TempString2[4]);
				Script.Range=float.Parse(TempString2[5]);
				Script.Experience=(int)float.Parse(TempString2[6]);
				Script.Level=(int)float.Parse(TempString2[7]);
				Script.Health=Script.MaxHealth;
                Script.TechTree1Lvl=(int)float.Parse(TempString2[9]);
				Script.TechTree2Lvl=(int)float.Parse(TempString2[10]);
				
				// In the base the ID is the record index itself.
				Script.ID=i;
				if (MainBase==true){
				Script.enabled = false;
				}
			
			}
            }else{
            NPlayers=i;
            break;
            }
			}
        }
        
	}
	
}
