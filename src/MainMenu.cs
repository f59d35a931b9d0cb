/*
 * Draws a portrait, immediate-mode main menu whose page is picked by MenuStage: splash, title,
 * main buttons, options, credits and class selection. A button sets Stage and Offset. OnGUI then
 * slides every element right by ScreenXOffset until it reaches the screen width, switches
 * MenuStage to Stage and slides back to zero, so the new page enters from the right. Start stores
 * eight class templates in PlayerPrefs and parses them into the stat arrays shown on the class
 * page, where Scrolling picks the class. Begin resets the save and waits on a story animation,
 * timed by Update, before spawning a scene loader.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	public bool isDemo;
	public LoadingScript LoadingAnimation;
	public AudioClip ButtonSound;

	public Camera CharCamera;

	public Texture[] Flag;
	public Texture SplashScreen;
	public Texture[] ClassPic;
	public string[] Language;

	public GUIStyle Standard;
	public Texture[] Button;

	/// <summary>
	/// Page OnGUI currently draws (0 splash, 1 title, 2 main buttons, 3 options, 5 credits, 6 class
	/// selection). It changes only when a slide-out finishes or in Start.
	/// </summary>
	private int MenuStage=0;

	public string[] StartWord;
	public string[] Bio;
	public string[] Continue;
	public string[] NewGame;
	public string[] Options;
	public string[] Store;
	public string[] Credits;
	public string[] Back;
	public string[] Begin;

	public string[] ClassName;
	public string[] ClassName2;
	public string[] ClassName3;

	public string[] Stats;
	public string[] Health;
	public string[] Damage;
	public string[] AtackSpeed;
	public string[] Range;
	/// <summary>
	/// Index into the class stat arrays and Bio. Scrolling keeps it in 0..Nclasses-1 by wrapping.
	/// </summary>
	private int CurrentClass=0;
	private int LanguageChosen=0;
	/// <summary>
	/// Horizontal shift added to every page element. At 0 the page shows in place; at Screen.width
	/// it is pushed fully past the right edge.
	/// </summary>
	public float ScreenXOffset;
	/// <summary>
	/// While true, OnGUI slides the page out. When the slide ends, this is cleared and MenuStage
	/// takes the value of Stage.
	/// </summary>
	public bool Offset=false;
	/// <summary>
	/// Target page that is copied into MenuStage when the current slide-out completes.
	/// </summary>
	public int Stage=0;
	public float SFXVolume=0;
	public float MusicVolume=1;
	/// <summary>
	/// Slider knob position in pixels from the left end of the track. The track is half the screen
	/// wide, so volume = offset / (0.5 * Screen.width).
	/// </summary>
	public float MusicButtonOffset=1;
	public float SFXButtonOffset=0;

	private float OpcMojo=0;
	/// <summary>
	/// Extra horizontal offsets for alternating main-page buttons. Start sets them far off screen,
	/// and OnGUI shrinks them by 10% per call so the buttons fly in from both sides.
	/// </summary>
	private float ButtonOffsetL=0;
	private float ButtonOffsetR=0;
	private float TimerMojo=0;
	public Animator BriroDor;
	/// <summary>
	/// Seconds since Begin was pressed. Update advances it and Begin resets it.
	/// </summary>
	private float WaitTimer=0;
	public Animator endStory;

	private bool LoadAlmanac=false;
	private bool LoadLevel=false;
	public string[] TextPanels;
	private int StoryInt=0;
	private float StoryOPC=0;
	private float StoryOPC2=0;
	private float StoryOPC3=0;

	/// <summary>
	/// Set by Begin. It freezes ScreenXOffset at the off-screen position and starts polling the
	/// story animator for the end of its StartGame state.
	/// </summary>
	private bool startStory=false;

	/// <summary>
	/// Latch that lets one swipe change the class only once, until every touch is lifted.
	/// </summary>
	private bool Done=false;
	private float HorizontalSpeed=0;
	/// <summary>
	/// Position of the first touch on the previous Scrolling call. The zero vector means no touch
	/// was down.
	/// </summary>
	private Vector3 SwipePreviousTouch;

	/// <summary>
	/// Number of selectable classes. It sizes the stat arrays and bounds the wrap-around. It must
	/// not exceed the eight Class templates that SetCharacterStats writes; otherwise SplitString
	/// reads an empty string and indexing its parts fails.
	/// </summary>
	public int Nclasses=0;
	public float[] ClassHealth;
	public float[] ClassDamage;
	public float[] ClassAtackSpeed;
	public float[] ClassRange;

	/// <summary>
	/// Runs once per GUI event, which can be several times per frame, so the slide and the 0.9
	/// button decay advance per call rather than per frame. Only the page that matches MenuStage is
	/// built.
	/// </summary>
	public void OnGUI () {
		if(MenuStage==1 || MenuStage==2)GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), Button[5]);
		if(Offset){
			// The slide-out grows by twice the screen width per second of deltaTime. For example,
			// at width 600 and deltaTime 0.02 the offset grows 24 px per call.
			ScreenXOffset=ScreenXOffset+Time.deltaTime*Screen.width*2;
			// Once the page is fully off screen, clamp to the width and switch pages. Because
			// Offset is now false, the following calls take the slide-back branch.
			if(ScreenXOffset>Screen.width){
				ScreenXOffset=Screen.width;
				MenuStage=Stage;
				Offset=false;
			}
		}else if (ScreenXOffset>0 && startStory==false){
			ScreenXOffset=ScreenXOffset-Time.deltaTime*Screen.width*2;
		}
		else if(startStory==false)ScreenXOffset=0;
		// Splash page. After half a second of game time, it waits until the BriroDor animator has
		// left its "Base Layer.Brirodor" state, then slides to the title page. The null check
		// covers the case where Start has already destroyed that animator.
		if(MenuStage==0){
			if(BriroDor!=null){
				if(Time.time>0.5f){
					if(!BriroDor.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Brirodor")){
						Stage=1;
						Offset=true;
					}
				}
			}
		}
		if(MenuStage==1){
			Standard.fontSize=Mathf.RoundToInt(Screen.width/12);
			Standard.alignment=TextAnchor.MiddleCenter;
			GUI.DrawTexture (new Rect (ScreenXOffset+0, Screen.height*0.1f, Screen.width, Screen.height*0.3f), SplashScreen);
			GUI.DrawTexture (new Rect (ScreenXOffset-Screen.width*0.75f+Screen.width, Screen.height*0.55f, Screen.width*0.5f, Screen.height*0.125f), Button[0] );
			// The start button moves to the main buttons page and destroys the object found with
			// the "Ad" tag.
			if(GUI.Button (new Rect (ScreenXOffset-Screen.width*0.75f+Screen.width, Screen.height*0.5f, Screen.width*0.5f, Screen.height*0.2f), ""+StartWord[PlayerPrefs.GetInt("Language")], Standard)){
				audio.PlayOneShot(ButtonSound);
				Stage=2;
				Offset=true;
				Destroy(GameObject.FindGameObjectWithTag("Ad"));
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width*0.1f, Screen.height-Screen.width*0.35f, Screen.width*0.1f, Screen.width*0.1f), Button[19] );
			Standard.alignment=TextAnchor.UpperLeft;
			GUI.Label (new Rect (ScreenXOffset-Screen.width*0.8f+Screen.width, Screen.height-Screen.width*0.35f, Screen.width*0.75f, Screen.width*0.25f), "@NorthwindPlays", Standard);
			// Invisible button (empty text, empty style) laid over the handle label and its icon.
			// A tap opens the external profile page.
			if(GUI.Button(new Rect (ScreenXOffset-Screen.width*0.9f+Screen.width, Screen.height-Screen.width*0.25f, Screen.width*0.8f, Screen.width*0.25f), "", "")){
				audio.PlayOneShot(ButtonSound);
				Application.OpenURL("https://social.example/NorthwindPlays");
			}
			Standard.alignment=TextAnchor.MiddleCenter;
		}
		if(MenuStage==2){
			// Decay the fly-in offsets by 10% per call. At width 600, ButtonOffsetL starts at 1200
			// and is about 418 after ten calls.
			ButtonOffsetR=ButtonOffsetR*0.9f;
			ButtonOffsetL=ButtonOffsetL*0.9f;
			Standard.fontSize=Mathf.RoundToInt(Screen.width/12);
			GUI.DrawTexture (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.8f+Screen.width, Screen.height*0.05f, Screen.width*0.6f, Screen.height*0.15f), Button[0] );
			// Continue starts a slide-out without changing Stage. If slot Player0 holds a saved
			// string longer than five characters, it sets LoadLevel so the end of this method
			// loads MainBase.
			if(GUI.Button (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.75f+Screen.width, Screen.height*0.05f, Screen.width*0.5f, Screen.height*0.15f), ""+Continue[PlayerPrefs.GetInt("Language")], Standard)){
				audio.PlayOneShot(ButtonSound);
				Offset=true;
				var LoadGame=PlayerPrefs.GetString("Player" + 0);
				if(LoadGame.Length>5){
					LoadLevel=true;
				}
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+ButtonOffsetR-Screen.width*0.8f+Screen.width, Screen.height*0.25f, Screen.width*0.6f, Screen.height*0.15f), Button[1] );
			if(GUI.Button (new Rect (ScreenXOffset+ButtonOffsetR-Screen.width*0.75f+Screen.width, Screen.height*0.25f, Screen.width*0.5f, Screen.height*0.15f), ""+NewGame[PlayerPrefs.GetInt("Language")], Standard)){
				Stage=6;
				audio.PlayOneShot(ButtonSound);
				Offset=true;
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.8f+Screen.width, Screen.height*0.45f, Screen.width*0.6f, Screen.height*0.15f), Button[2] );
			if(GUI.Button (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.75f+Screen.width, Screen.height*0.45f, Screen.width*0.5f, Screen.height*0.15f), ""+Options[PlayerPrefs.GetInt("Language")], Standard)){
				Stage=3;
				audio.PlayOneShot(ButtonSound);
				Offset=true;
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+ButtonOffsetR-Screen.width*0.8f+Screen.width, Screen.height*0.65f, Screen.width*0.6f, Screen.height*0.15f), Button[3] );
			// Store does not slide. It sets LoadAlmanac, which is handled at the end of this
			// method.
			if(GUI.Button (new Rect (ScreenXOffset+ButtonOffsetR-Screen.width*0.75f+Screen.width, Screen.height*0.65f, Screen.width*0.5f, Screen.height*0.15f), ""+Store[PlayerPrefs.GetInt("Language")], Standard)){
				LoadAlmanac=true;
				audio.PlayOneShot(ButtonSound);
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.8f+Screen.width, Screen.height*0.85f, Screen.width*0.6f, Screen.height*0.15f), Button[0] );
			if(GUI.Button (new Rect (ScreenXOffset+ButtonOffsetL-Screen.width*0.75f+Screen.width, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), ""+Credits[PlayerPrefs.GetInt("Language")], Standard)){
				Offset=true;
				audio.PlayOneShot(ButtonSound);
				Stage=5;
			}
		}
		// Options page with two volume sliders that share the same mapping.
		if(MenuStage==3){
			GUI.DrawTexture (new Rect (ScreenXOffset+0, 0, Screen.width, Screen.height), Button[6] );
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.DrawTexture (new Rect (ScreenXOffset, 0, Screen.width, Screen.height*0.1f), Button[9] );
			GUI.Button (new Rect (ScreenXOffset, 0, Screen.width, Screen.height*0.1f), ""+Options[PlayerPrefs.GetInt("Language")], Standard);
			Standard.fontSize=Mathf.RoundToInt(Screen.width/20);
			GUI.Label (new Rect (ScreenXOffset+Screen.width*0.25f, Screen.height*0.2f, Screen.width*0.5f, Screen.height*0.1f), "Music Volume", Standard);
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width*0.25f, Screen.height*0.3f-Screen.height*0.025f, Screen.width*0.5f, Screen.height*0.05f), Button[7]);
			GUI.DrawTexture (new Rect (ScreenXOffset+MusicButtonOffset+Screen.width*0.25f-Screen.width*0.05f, Screen.height*0.3f-Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.1f), Button[8]);
			// RepeatButton reports true on every call while held over the knob, so the knob
			// follows the pointer. Only an x within the track (0.25 to 0.75 of the width) is
			// accepted.
			if(GUI.RepeatButton(new Rect (ScreenXOffset+MusicButtonOffset+Screen.width*0.25f-Screen.width*0.1f, Screen.height*0.3f-Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.2f), "", Standard)){
				if(Input.mousePosition.x>=Screen.width*0.25f)
				if(Input.mousePosition.x<=Screen.width*0.75f){
					// Example at width 600: a pointer at x 375 gives offset 225 and volume 225/300
					// = 0.75. Anything under 0.05 (an offset below 15 px here) snaps to silence.
					// The value is saved to PlayerPrefs at once.
					MusicButtonOffset=Mathf.RoundToInt(Input.mousePosition.x-Screen.width*0.25f);
					MusicVolume=MusicButtonOffset/(Screen.width*0.5f);
					if(MusicVolume<0.05f)MusicVolume=0;
					PlayerPrefs.SetFloat("MusicVolume",MusicVolume);
				
				}
			}
			GUI.Label (new Rect (ScreenXOffset+Screen.width*0.25f, Screen.height*0.4f, Screen.width*0.5f, Screen.height*0.1f), "SFX Volume", Standard);
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width*0.25f, Screen.height*0.5f-Screen.height*0.025f, Screen.width*0.5f, Screen.height*0.05f), Button[7]);
			GUI.DrawTexture (new Rect (ScreenXOffset+SFXButtonOffset+Screen.width*0.25f-Screen.width*0.05f, Screen.height*0.5f-Screen.width*0.05f, Screen.width*0.1f, Screen.width*0.1f), Button[8]);
			if(GUI.RepeatButton(new Rect (ScreenXOffset+SFXButtonOffset+Screen.width*0.25f-Screen.width*0.1f, Screen.height*0.5f-Screen.width*0.1f, Screen.width*0.2f, Screen.width*0.2f), "", Standard)){
				if(Input.mousePosition.x>=Screen.width*0.25f)
				if(Input.mousePosition.x<=Screen.width*0.75f){
					// Same mapping for sound effects. Start reads this key back and sets the
					// button AudioSource volume from it.
					SFXButtonOffset=Mathf.RoundToInt(Input.mousePosition.x-Screen.width*0.25f);
					SFXVolume=SFXButtonOffset/(Screen.width*0.5f);
					if(SFXVolume<0.05f)SFXVolume=0;
					PlayerPrefs.SetFloat("SFXVolume",SFXVolume);
				}
			}
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.DrawTexture (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), Button[0] );
			if(GUI.Button (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), ""+Back[PlayerPrefs.GetInt("Language")], Standard)){
				audio.PlayOneShot(ButtonSound);
				Offset=true;
				Stage=2;
			}
		}
		// Credits page with fixed text. Back returns to the main buttons.
		if(MenuStage==5){
			GUI.DrawTexture (new Rect (ScreenXOffset+0, 0, Screen.width, Screen.height), Button[6] );
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.DrawTexture (new Rect (ScreenXOffset, 0, Screen.width, Screen.height*0.1f), Button[9] );
			GUI.Button (new Rect (ScreenXOffset, 0, Screen.width, Screen.height*0.1f), ""+Credits[PlayerPrefs.GetInt("Language")], Standard);
			Standard.fontSize=Mathf.RoundToInt(Screen.width/15);
			GUI.Label (new Rect (ScreenXOffset+Screen.width*0.1f, Screen.height*0.1f, Screen.width*0.8f, Screen.height*0.8f), "A BriroDor Games Creation: \n\n Alex Morgan \n&&\n Jamie Rivers  \n\n\n Character Artist: \n\n Robin Hale", Standard);
			GUI.DrawTexture (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), Button[0] );
			if(GUI.Button (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), ""+Back[PlayerPrefs.GetInt("Language")], Standard)){
				audio.PlayOneShot(ButtonSound);
				Stage=2;
				Offset=true;
			}
		}
		// Class selection page. Scrolling runs first, so the class shown below already reflects
		// this call's swipe or key.
		if(MenuStage==6){
			Scrolling();
			GUI.DrawTexture (new Rect (ScreenXOffset+0, 0, Screen.width, Screen.height), Button[4] );
			GUI.DrawTexture (new Rect (ScreenXOffset+Mathf.Sin(Time.time*5)*Screen.width*0.1f+Screen.width*0.25f, Screen.height*0.55f-Screen.width*0.125f, Screen.width*0.5f, Screen.width*0.25f), Button[10]);
			GUI.DrawTexture (new Rect (ScreenXOffset+0, 0, Screen.width, Screen.height*0.1f), Button[9] );
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.Button (new Rect (ScreenXOffset+0, 0, Screen.width, Screen.height*0.1f), ""+NewGame[PlayerPrefs.GetInt("Language")], Standard);
			Standard.fontSize=Mathf.RoundToInt(Screen.width/15);
			// The preview camera's screen rect follows ScreenXOffset, so the 3D view slides with
			// the GUI page.
			CharCamera.pixelRect= new Rect (ScreenXOffset+Screen.width*0.1f, Screen.height*0.4f, Screen.width*0.4f, Screen.height*0.5f);
			// Classes 0, 1 and 2 move the camera to x 0, 2 or 4 and show their localized name. A
			// CurrentClass above 2 matches none of these branches.
			if(CurrentClass==0){
				var CamPos=CharCamera.transform.position;
				CamPos.x= 0;
				CharCamera.transform.position=CamPos;
				GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.475f, Screen.height*0.1f, Screen.width*0.35f, Screen.height*0.15f), ""+ClassName[PlayerPrefs.GetInt("Language")], Standard);
			}
			if(CurrentClass==1){
				var CamPos=CharCamera.transform.position;
				CamPos.x= 2;
				CharCamera.transform.position=CamPos;
				GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.475f, Screen.height*0.1f, Screen.width*0.35f, Screen.height*0.15f), ""+ClassName2[PlayerPrefs.GetInt("Language")], Standard);
			}
			if(CurrentClass==2){
				var CamPos=CharCamera.transform.position;
				CamPos.x= 4;
				CharCamera.transform.position=CamPos;
				GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.475f, Screen.height*0.1f, Screen.width*0.35f, Screen.height*0.15f), ""+ClassName3[PlayerPrefs.GetInt("Language")], Standard);
			}
			Standard.fontSize=Mathf.RoundToInt(Screen.width/20);
			Standard.alignment=TextAnchor.MiddleLeft;
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width-Screen.width*0.5f, Screen.height*0.2f, Screen.width*0.08f, Screen.width*0.08f), Button[14] );
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width-Screen.width*0.5f, Screen.height*0.25f, Screen.width*0.08f, Screen.width*0.08f), Button[13] );
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width-Screen.width*0.5f, Screen.height*0.3f, Screen.width*0.08f, Screen.width*0.08f), Button[16] );
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width-Screen.width*0.5f, Screen.height*0.35f, Screen.width*0.08f, Screen.width*0.08f), Button[15] );
			// Stat values come from the arrays that SplitString filled from the Class templates,
			// indexed by CurrentClass.
			GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.4f, Screen.height*0.15f, Screen.width*0.4f, Screen.height*0.15f), ""+Health[PlayerPrefs.GetInt("Language")]+": "+ClassHealth[CurrentClass], Standard);
			GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.4f, Screen.height*0.2f, Screen.width*0.4f, Screen.height*0.15f), ""+Damage[PlayerPrefs.GetInt("Language")]+": "+ClassDamage[CurrentClass], Standard);
			GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.4f, Screen.height*0.25f, Screen.width*0.4f, Screen.height*0.15f), ""+AtackSpeed[PlayerPrefs.GetInt("Language")]+": "+ClassAtackSpeed[CurrentClass], Standard);
			GUI.Label (new Rect (ScreenXOffset+Screen.width-Screen.width*0.4f, Screen.height*0.3f, Screen.width*0.4f, Screen.height*0.15f), ""+Range[PlayerPrefs.GetInt("Language")]+": "+ClassRange[CurrentClass], Standard);
			Standard.alignment=TextAnchor.UpperLeft;
			Standard.fontSize=Mathf.RoundToInt(Screen.width/25);
			// Bio holds one entry per class index.
			GUI.Label (new Rect (ScreenXOffset+Screen.width*0.1f, Screen.height*0.65f, Screen.width*0.8f, Screen.height*0.3f), ""+Bio[CurrentClass], Standard);
			Standard.alignment=TextAnchor.MiddleCenter;
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.DrawTexture (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), Button[0] );
			if(GUI.Button (new Rect (ScreenXOffset+0, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), ""+Back[PlayerPrefs.GetInt("Language")], Standard)){
				audio.PlayOneShot(ButtonSound);
				Offset=true;
				Stage=2;
			}
			GUI.DrawTexture (new Rect (ScreenXOffset+Screen.width*0.5f, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), Button[3] );
			if(GUI.Button (new Rect (ScreenXOffset+Screen.width*0.5f, Screen.height*0.85f, Screen.width*0.5f, Screen.height*0.15f), ""+Begin[PlayerPrefs.GetInt("Language")], Standard)){
				// Each Begin branch wipes all PlayerPrefs, then writes back the volumes, the class
				// templates and the language before saving the new hero, so these survive the
				// reset. Only classes 0 to 2 have a branch.
				audio.PlayOneShot(ButtonSound);
				//SaveChar stats per Playerpref
				if(CurrentClass==0){
					PlayerPrefs.DeleteAll();
					PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
					PlayerPrefs.SetFloat("SFXVolume", SFXVolume);
					SetCharacterStats();
					PlayerPrefs.SetInt("Language", LanguageChosen);
					// Fields are joined by 'z' with a leading 'z'. Splitting on 'z' gives an empty
					// first part, then name, health, damage, attack speed, range, 0, 0, health
					// again, 0, 0. For example, class 0 with its template values gives
					// "zCopz50z7z1z8z0z0z50z0z0".
					PlayerPrefs.SetString("Player" + 0,"z"+"Cop"+"z"+ClassHealth[CurrentClass]+"z"+ClassDamage[CurrentClass]+"z"+ClassAtackSpeed[CurrentClass]+"z"+ClassRange[CurrentClass]+"z"+0+"z"+0+"z"+ClassHealth[CurrentClass]+"z"+0+"z"+0);
				}
				if(CurrentClass==1){
					PlayerPrefs.DeleteAll();
					PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
					PlayerPrefs.SetFloat("SFXVolume", SFXVolume);
					SetCharacterStats();
					PlayerPrefs.SetInt("Language", LanguageChosen);
					PlayerPrefs.SetString("Player" + 0,"z"+"Runner"+"z"+ClassHealth[CurrentClass]+"z"+ClassDamage[CurrentClass]+"z"+ClassAtackSpeed[CurrentClass]+"z"+ClassRange[CurrentClass]+"z"+0+"z"+0+"z"+ClassHealth[CurrentClass]+"z"+0+"z"+0);
				}
				if(CurrentClass==2){
					PlayerPrefs.DeleteAll();
					PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
					PlayerPrefs.SetFloat("SFXVolume", SFXVolume);
					SetCharacterStats();
					PlayerPrefs.SetInt("Language", LanguageChosen);
					PlayerPrefs.SetString("Player" + 0,"z"+"Redneck"+"z"+ClassHealth[CurrentClass]+"z"+ClassDamage[CurrentClass]+"z"+ClassAtackSpeed[CurrentClass]+"z"+ClassRange[CurrentClass]+"z"+0+"z"+0+"z"+ClassHealth[CurrentClass]+"z"+0+"z"+0);
				}
				// A new save starts with zero Suplies and LvlProgress 1.
				PlayerPrefs.SetInt("Suplies",0);
				PlayerPrefs.SetInt("LvlProgress",1);
				//Restart squad
				for(var i=1;i<50;i++)PlayerPrefs.SetString("Player" + i,"");
				PlayerPrefs.SetString("CurrentTeam",""+0+"z");
				// Reset the timer and start the story animation. Offset slides the class page out,
				// and startStory then keeps it off screen.
				WaitTimer=0;
				startStory=true;
				endStory.gameObject.SetActive(true);
				endStory.SetTrigger("Start");
				Offset=true;
				// Demo builds also get an Army unit in slot 1. This must come after the clearing
				// loop, which would otherwise blank it.
				if(isDemo==true)
					PlayerPrefs.SetString("Player" + 1,"z"+"Army"+"z"+40+"z"+5+"z"+0.6f+"z"+8+"z"+0+"z"+0+"z"+40+"z"+0+"z"+0);
			}
		}
		// The one-second wait gives the animator time to enter StartGame after the trigger, so the
		// state check cannot pass too early. Once the animator has left that state, a loader is
		// spawned for Tutorial, and the story object and this component are destroyed.
		if(startStory==true){
			if(WaitTimer>1){
				if(!endStory.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.StartGame")){
					LoadingScript loader=(LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
					loader.Level="Tutorial";
					Destroy(endStory.gameObject);	
					Destroy(this);
				}
			}
		}
		// Draw a loading screen, spawn the loader for the named scene and destroy this component.
		// Destroy takes effect after the current frame, so this call still runs to the end.
		if(LoadAlmanac==true){
			GUI.color=new Color(1,1,1,1);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Button[21]);
			GUI.DrawTexture (new Rect (Screen.width*0.1f, Screen.height*0.5f-Screen.width*0.4f, Screen.width*0.8f, Screen.width*0.8f), Button[20]);
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.Label (new Rect (0, Screen.height*0.5f+Screen.width*0.2f, Screen.width, Screen.height*0.1f), "Loading", Standard);
			LoadingScript loader=(LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
			loader.Level="Alamanac";
			Destroy(this);
		}
		// Same as the almanac path, but the loader targets the MainBase scene.
		if(LoadLevel==true){
			GUI.color=new Color(1,1,1,1);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Button[21]);
			GUI.DrawTexture (new Rect (Screen.width*0.1f, Screen.height*0.5f-Screen.width*0.4f, Screen.width*0.8f, Screen.width*0.8f), Button[20]);
			Standard.fontSize=Mathf.RoundToInt(Screen.width/10);
			GUI.Label (new Rect (0, Screen.height*0.5f+Screen.width*0.2f, Screen.width, Screen.height*0.1f), "Loading", Standard);
			LoadingScript loader=(LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
			loader.Level="MainBase";
			Destroy(this);
		}
	}

	/// <summary>
	/// Changes CurrentClass by one per swipe or key press, wrapping around Nclasses.
	/// </summary>
	public void Scrolling () {
		//Count the number of touches
		var NumTouchs=0;
		// Count the touches still down. Ended or cancelled touches do not count.
		foreach(var touch in Input.touches)
			if(touch.phase!=TouchPhase.Ended && touch.phase!=TouchPhase.Canceled)NumTouchs ++;
		// Swipe speed is the x movement of the first touch since the previous call. Touches in the
		// bottom 20% of the screen, where Back and Begin sit, are ignored, because Unity touch y
		// starts at the bottom. The first call of a new touch is also ignored, since no previous
		// position is stored yet.
		if(SwipePreviousTouch!=new Vector3(0,0,0))
			if(Done==false)
			if(Input.touches.Length>0 && Input.touches[0].position.y>Screen.height*0.2f)
			HorizontalSpeed=Input.touches[0].position.x-SwipePreviousTouch.x;

		// Left or A goes back, right or D goes forward, with wrapping. With Nclasses 3, class 0
		// goes back to 2 and class 2 goes forward to 0.
		if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)){
			CurrentClass--;
			if(CurrentClass==-1)CurrentClass=Nclasses-1;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)){
			CurrentClass++;
			if(CurrentClass==Nclasses)CurrentClass=0;
		}

		// A leftward drag (negative speed) selects the next class and a rightward drag the
		// previous one. Done blocks further changes until all touches lift.
		if(HorizontalSpeed<0 && Done==false){
			Done=true;
			CurrentClass++;
			HorizontalSpeed=0;
			if(CurrentClass==Nclasses)CurrentClass=0;
		}
		if(HorizontalSpeed>0 && Done==false){
			Done=true;
			CurrentClass--;
			HorizontalSpeed=0;
			if(CurrentClass==-1)CurrentClass=Nclasses-1;
		}

		// Remember the first touch for the next call, or clear the latch and the stored position
		// once no touch is down. A touch at exactly (0,0) reads as no touch.
		if(NumTouchs>0)
			SwipePreviousTouch=Input.touches[0].position;
		else{
			Done=false;
			SwipePreviousTouch=new Vector3(0,0,0);
		}
	}

	public void Start () {
		// During the first second after the app starts, the splash animation plays. Later, the
		// splash animator is destroyed and the menu opens on the main buttons page.
		BriroDor.SetTrigger("Start");
		if(Time.realtimeSinceStartup>1){
			Destroy(BriroDor.gameObject);
			MenuStage=2;
		}

		// On desktop editors and players, force a windowed 2:3 portrait size. At height 900 the
		// width becomes 600.
		if(Application.platform==RuntimePlatform.OSXEditor || Application.platform==RuntimePlatform.OSXPlayer || Application.platform==RuntimePlatform.WindowsEditor || Application.platform==RuntimePlatform.WindowsPlayer)Screen.SetResolution(Screen.height*2/3, Screen.height, false);
		// Reset the time scale so the deltaTime-driven slides run at normal speed.
		Time.timeScale=1;
		// Stores LanguageChosen, which nothing in this class changes from 0, as the Language pref
		// that indexes the localized text.
		PlayerPrefs.SetInt("Language",LanguageChosen);
		// Missing keys default to full volume. The knob offsets below invert the slider mapping: a
		// stored 0.75 at width 600 puts the knob 225 px along.
		MusicVolume=PlayerPrefs.GetFloat("MusicVolume",1);
		SFXVolume=PlayerPrefs.GetFloat("SFXVolume",1);
		MusicButtonOffset=1;
		SFXButtonOffset=1;
		if(!PlayerPrefs.HasKey("MusicVolume"))MusicButtonOffset=Screen.width*0.5f;
		else MusicButtonOffset=Screen.width*0.5f*PlayerPrefs.GetFloat("MusicVolume");
		if(!PlayerPrefs.HasKey("SFXVolume"))SFXButtonOffset=Screen.width*0.5f;
		else SFXButtonOffset=Screen.width*0.5f*PlayerPrefs.GetFloat("SFXVolume");
		// Button clicks play through this object's AudioSource, set slightly below the SFX volume.
		if(audio!=null)audio.volume=SFXVolume*0.9f;
		// Start the main-page buttons far off screen on both sides for the fly-in.
		ButtonOffsetL=Screen.width*2;
		ButtonOffsetR=-Screen.width*3;
		// The arrays are sized by Nclasses and filled only after SetCharacterStats has written the
		// templates that SplitString reads, so this order must hold.
		ClassHealth=new float[Nclasses];
		ClassDamage=new float[Nclasses];
		ClassAtackSpeed=new float[Nclasses];
		ClassRange=new float[Nclasses];
		SetCharacterStats();
		SplitString();
	}
	/// <summary>
	/// Writes eight class templates, Class0 to Class7, in the same 'z'-separated format as hero
	/// saves. They are rewritten on every Start and after the DeleteAll in Begin.
	/// </summary>
	public void SetCharacterStats () {
		//Set unit stats
		PlayerPrefs.SetString("Class"+0,"z"+"Cop"+"z"+50+"z"+7+"z"+1+"z"+8+"z"+0+"z"+0+"z"+50+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+1,"z"+"Runner"+"z"+25+"z"+7+"z"+0.5f+"z"+8+"z"+0+"z"+0+"z"+25+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+2,"z"+"Redneck"+"z"+35+"z"+9+"z"+1.2f+"z"+10+"z"+0+"z"+0+"z"+35+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+3,"z"+"Mechanic"+"z"+15+"z"+5+"z"+1+"z"+6+"z"+0+"z"+0+"z"+15+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+4,"z"+"Farmer"+"z"+40+"z"+5+"z"+0.6f+"z"+8+"z"+0+"z"+0+"z"+40+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+5,"z"+"Chemical"+"z"+35+"z"+5+"z"+1+"z"+8+"z"+0+"z"+0+"z"+35+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+6,"z"+"Medic"+"z"+15+"z"+5+"z"+1+"z"+6+"z"+0+"z"+0+"z"+15+"z"+0+"z"+0);
		PlayerPrefs.SetString("Class"+7,"z"+"Army"+"z"+40+"z"+5+"z"+0.6f+"z"+8+"z"+0+"z"+0+"z"+40+"z"+0+"z"+0);
	}
	/// <summary>
	/// Frame-time counter read by the story wait in OnGUI.
	/// </summary>
	public void Update () {
		WaitTimer=WaitTimer+Time.deltaTime*1;
	}

	/// <summary>
	/// Parses health, damage, attack speed and range from parts 2 to 5 of each Class template. Part
	/// 0 is empty because the strings start with 'z', and part 1 is the name. float.Parse throws if
	/// a part is not a number.
	/// </summary>
	public void SplitString () {
		for(var i=0;i<Nclasses;i++){
			var s = PlayerPrefs.GetString("Class" + i);
			var sl = s.Split ( "z"[0] );
			ClassHealth[i]=float.Parse(sl[2]);
			ClassDamage[i]=float.Parse(sl[3]);
			ClassAtackSpeed[i]=float.Parse(sl[4]);
			ClassRange[i]=float.Parse(sl[5]);
		}
	}

}
