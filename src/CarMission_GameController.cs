/*
 * Runs one driving mission. Each frame it advances the trip Timer, spawns road, roadside decor and
 * lane obstacles at z 30–31, and turns swipe or arrow-key input into a one-lane step that Movement
 * animates. The mission ends either in a crash outcome from Collided or in the trip-complete
 * payout from EndGame. Lanes sit at x = -1, 0 and 1, and a lane change is accepted only while
 * MoveTimer is 0. CarMission_Zombie writes ScreenEffectSlow and NZombiesKilt here, which
 * ScreenEffect and OnGUI then act on, and OnGUI draws the fading HUD and both end screens before
 * handing control to a LoadingScript.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CarMission_GameController : UnityEngine.MonoBehaviour
{
	public LoadingScript LoadingAnimation;
	public UnityEngine.AudioClip[] Audioclips;
	public int TripDuration;
	public float Speed;
	public UnityEngine.GameObject[] Road;
	public UnityEngine.GameObject[] Decor;
	public UnityEngine.GameObject[] Obstacles;
	/// <summary>
	/// Seconds since the mission began. It stops once GameOver is set, and is compared with
	/// TripDuration for the obstacle window, the HUD progress marker and the end of the trip.
	/// </summary>
	public float Timer = 0;
	public CarMission_Camera CameraScript;
	public CarMission_Car Player;
	public bool SpecialMission = false;
	public int Suplies = 0;
	/// <summary>
	/// Screen position of the first touch on the previous frame. The zero vector stands for "no
	/// touch last frame", so swipe deltas only build up between two consecutive touched frames.
	/// </summary>
	private UnityEngine.Vector3 SwipePreviousTouch;
	/// <summary>
	/// Accumulated horizontal swipe distance in pixels. Scrolling starts a lane change once it
	/// passes ±2 and clears it afterwards.
	/// </summary>
	public float HorizontalSpeed = 0;
	private float ObstaclesSpawnTimer = 0;
	public bool ScreenEffectSlow = false;
	private float ScreenEffectTimer = 0;
	private float StartSpeed = 0;
	private float InitialFieldOfView;
	public bool Destroyed = false;
	public UnityEngine.AudioClip carCrash;
	public bool PlayedSpecialMission = false;
	/// <summary>
	/// Extra outward offsets for the next decor piece on each side. They step 0, 2, 4, 6 and then
	/// wrap back to 0.
	/// </summary>
	private int CounterLeft;
	private int CounterRight;
	public UnityEngine.GameObject LastDecor = null;
	public bool GameOver = false;
	public UnityEngine.GameObject LastRoad = null;
	public int NZombiesKilt = 0;
	public bool EndGameMenu = false;
	public bool BadEndGameMenu = false;
	public UnityEngine.Texture[] Textures;
	public float GuiColorAlpha = 0;
	public int mapLvl = 0;
	public float EGMGuiColorAlpha = 0;
	public bool MoveRight;
	public bool MoveLeft;
	/// <summary>
	/// Progress of the current lane change from 0 to 1. A value of 0 means idle, and every input
	/// branch requires it.
	/// </summary>
	public float MoveTimer = 0;
	public UnityEngine.Vector3 CarLastPos;
	public UnityEngine.GUIStyle Standard;
	public virtual void  Start()
	{
		if (audio != null)
			audio.volume = UnityEngine.PlayerPrefs.GetFloat("SFXVolume") * 0.4f;
		mapLvl = ((Arrays) FindObjectOfType(typeof(Arrays))).lvl;
		// The field of view and the inspector Speed are cached before ScreenEffect can alter
		// either, because the slowdown scales both relative to these starting values.
		InitialFieldOfView = UnityEngine.Camera.main.fieldOfView;
		StartSpeed = Speed;
		Player = (CarMission_Car) FindObjectOfType(typeof(CarMission_Car));
		CameraScript = (CarMission_Camera) FindObjectOfType(typeof(CarMission_Camera));
	}
	
	public virtual void  Update()
	{
		// Re-read every frame so the HUD supply count follows whatever is stored in PlayerPrefs.
		Suplies = UnityEngine.PlayerPrefs.GetInt("Suplies");
		
		///main timer///
		if (!GameOver)
			Timer += UnityEngine.Time.deltaTime * 1;
		
		// Road is topped up first. Obstacles spawn only between 6 s and TripDuration - 3 s, which
		// leaves the road clear at the start and just before arrival.
		CreateRoad();
		if ((Timer > 6)&&(!GameOver)&&(Timer<TripDuration - 3))
			CreateObstacles();
		Scrolling();
		CreateDecor();
		Movement();
		ScreenEffect();

		// Collided and EndGame run last so they see this frame's Timer and GameOver values.
		Collided();
		EndGame();
	}
	
	public virtual void  Scrolling()
	{
		var touches = 0;
		// Touches that have ended or been cancelled are not counted, so the swipe origin is
		// dropped on the frame a finger lifts.
		foreach (UnityEngine.Touch contact in UnityEngine.Input.touches)
		{
			if (!((contact.phase == UnityEngine.TouchPhase.Ended)||(contact.phase == UnityEngine.TouchPhase.Canceled)))
				touches++;
		}
		if (SwipePreviousTouch != new UnityEngine.Vector3(0, 0, 0))
		{
			// Adds this frame's horizontal movement of touch 0. For example, a finger moving 1.5
			// px and then 1 px gives 2.5, which is enough to trigger a right move.
			var swipeMoveVal = UnityEngine.Input.touches[0].position.x - SwipePreviousTouch.x;
			HorizontalSpeed += swipeMoveVal;
			
		}
		// One random clip is picked per frame and shared by whichever branch fires.
		var rndr = UnityEngine.Random.Range(0,Audioclips.Length);
		// A left move needs the car right of x = -1, more than 2 px of leftward swipe, no move in
		// progress, no game over and the camera's start animation finished. HorizontalSpeed is
		// reset so that one swipe moves only one lane.
		if (!(Player.transform.position.x <= -1)&&(!(HorizontalSpeed >= -2)&&((MoveTimer == 0)&&((!GameOver)&&(CameraScript.StartAnimationCheck == true)))))
		{
			audio.PlayOneShot(Audioclips[rndr]);
			HorizontalSpeed = 0;
			CarLastPos = Player.transform.position;
			MoveLeft = true;
		}
		if (!(Player.transform.position.x >= 1)&&(!(HorizontalSpeed <= 2)&&((MoveTimer == 0)&&((!GameOver)&&(CameraScript.StartAnimationCheck == true)))))
		{
			audio.PlayOneShot(Audioclips[rndr]);
			HorizontalSpeed = 0;
			CarLastPos = Player.transform.position;
			MoveRight = true;
		}
		if (!(Player.transform.position.x <= -1)&&((MoveTimer == 0)&&((!GameOver)&&(CameraScript.StartAnimationCheck == true))))
		{
			// Keys act on release, so holding a key moves only one lane.
			if ((UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftArrow))||(UnityEngine.Input.GetKeyUp("a")))
			{
				audio.PlayOneShot(Audioclips[rndr]);
				CarLastPos = Player.transform.position;
				MoveLeft = true;
				
			}
		}
		if (!(Player.transform.position.x >= 1)&&((MoveTimer == 0)&&((!GameOver)&&(CameraScript.StartAnimationCheck == true))))
		{
			if ((UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightArrow))||(UnityEngine.Input.GetKeyUp("d")))
			{
				audio.PlayOneShot(Audioclips[rndr]);
				CarLastPos = Player.transform.position;
				MoveRight = true;
				
			}
		}
		// Swipe distance gathered during a lane change is discarded instead of being queued.
		if (MoveTimer != 0)
			HorizontalSpeed = 0;
		if (touches > 0)
			SwipePreviousTouch = UnityEngine.Input.touches[0].position;
		else
			SwipePreviousTouch = new UnityEngine.Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// Brief speed dip after a zombie hit. ScreenEffectTimer rises 10 per second, so for 0.1 s
	/// Speed eases toward 98% of StartSpeed and for the next 0.1 s back to StartSpeed, and the
	/// effect ends at 2. The field of view is scaled by Speed/StartSpeed using last frame's speed;
	/// for example, 60 at 98% gives 58.8.
	/// </summary>
	public virtual void  ScreenEffect()
	{
		if (ScreenEffectSlow)
		{
			UnityEngine.Camera.main.fieldOfView = InitialFieldOfView * (Speed/StartSpeed);
			ScreenEffectTimer += UnityEngine.Time.deltaTime * 10;
			
			if (!(ScreenEffectTimer > 1))
				Speed = UnityEngine.Mathf.Lerp(Speed,StartSpeed*0.98f,ScreenEffectTimer);
			else
				Speed = UnityEngine.Mathf.Lerp(Speed,StartSpeed,ScreenEffectTimer-1);
			
			if (ScreenEffectTimer >= 2)
			{
				ScreenEffectTimer = 0;
				ScreenEffectSlow = false;
			}
		}
	}
	
	/// <summary>
	/// Runs once after GameOver becomes true, guarded by Destroyed. Range(0,100) yields 0–99, so
	/// values 71–99 give about a 29% chance of the special mission, which can happen only once per
	/// run; otherwise the crash screen opens. Both outcomes reset the camera script's Timer.
	/// </summary>
	public virtual void  Collided()
	{
		if (GameOver&&(Destroyed == false))
		{
			var specialMission = UnityEngine.Random.Range(0,100);
			audio.clip = carCrash;
			audio.Play();
			if ((specialMission > 70)&&(PlayedSpecialMission == false))
			{
				PlayedSpecialMission = true;
				SpecialMission = true;
				Destroyed = true;
				CameraScript.Timer = 0;
			}
			else
			{
				BadEndGameMenu = true;
				Destroyed = true;
				SpecialMission = false;
				CameraScript.Timer = 0;
			}
		}
	}
	
	/// <summary>
	/// Spawns one obstacle every Speed * 0.06 seconds; for example, Speed 20 gives 1.2 s. Integer
	/// Range(-1,2) picks lane -1, 0 or 1, and each obstacle appears at z = 30.
	/// </summary>
	public virtual void  CreateObstacles()
	{
		ObstaclesSpawnTimer += UnityEngine.Time.deltaTime * 1;
		if ((ObstaclesSpawnTimer >= Speed*0.06f))
		{
			ObstaclesSpawnTimer = 0;
			var i = UnityEngine.Random.Range(0,Obstacles.Length);
			int rand = UnityEngine.Random.Range(-1,2);
			UnityEngine.Object.Instantiate(Obstacles[i],new UnityEngine.Vector3(rand,0,30),Obstacles[i].transform.rotation);
			
		}
	}
	
	/// <summary>
	/// Spawns one decor piece, on a random side and with a random yaw, whenever the previous piece
	/// has reached z 29 or closer. Integer Range excludes its maximum, so x is exactly -4 -
	/// CounterRight or 3 + CounterLeft. That gives -4, -6, -8, -10 on the negative side and 3, 5,
	/// 7, 9 on the positive side before each counter passes 7 and wraps to 0.
	/// </summary>
	public virtual void  CreateDecor()
	{
		int rand;
		if ((LastDecor != null))
		{
			if (!(LastDecor.transform.position.z > 29))
			{
				var go  = (UnityEngine.GameObject) null;
				var i = UnityEngine.Random.Range(0,Decor.Length);
				var rand1 = UnityEngine.Random.Range(0,100);
				if (rand1 >= 50)
				{
					rand = UnityEngine.Random.Range(-4-CounterRight,-3-CounterRight);
					go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Decor[i],new UnityEngine.Vector3(rand,0,30),Decor[i].transform.rotation);
					var rotR = UnityEngine.Random.Range(0,360);
					var rotation = go.transform.rotation;
					var eulerF = rotation.eulerAngles;
					eulerF.y = rotR;
					rotation.eulerAngles = eulerF;
					go.transform.rotation = rotation;
					CounterRight += 2;
				}
				else
				{
					rand = UnityEngine.Random.Range(3+CounterLeft,4+CounterLeft);
					go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Decor[i],new UnityEngine.Vector3(rand,0,30),Decor[i].transform.rotation);
					var rotR1 = UnityEngine.Random.Range(0,360);
					var rotation = go.transform.rotation;
					var eulerF1 = rotation.eulerAngles;
					eulerF1.y = rotR1;
					rotation.eulerAngles = eulerF1;
					go.transform.rotation = rotation;
					CounterLeft += 2;
				}
				LastDecor = go;
			}
		}
		else
		{
			// The very first piece always uses Decor[0] on the positive side.
			rand = UnityEngine.Random.Range(3+CounterLeft,4+CounterLeft);
			var go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Decor[0],new UnityEngine.Vector3(rand,0,30),Decor[0].transform.rotation);
			var rotR1 = UnityEngine.Random.Range(0,360);
			var rotation = go.transform.rotation;
			var eulerF = rotation.eulerAngles;
			eulerF.y = rotR1;
			rotation.eulerAngles = eulerF;
			go.transform.rotation = rotation;
			CounterLeft += 2;
			LastDecor = go;
		}
		if (CounterRight >= 7)
			CounterRight = 0;
		if (CounterLeft >= 7)
			CounterLeft = 0;
	}
	
	/// <summary>
	/// Appends a random road piece 2 units beyond the last one, minus one frame of travel at Speed,
	/// as soon as the last one reaches z 29 or closer. At most one piece is added per frame, and
	/// with no road yet Road[0] is placed at z = 31.
	/// </summary>
	public virtual void  CreateRoad()
	{
		if ((LastRoad != null))
		{
			if (!(LastRoad.transform.position.z > 29))
			{
				var i = UnityEngine.Random.Range(0,Road.Length);
				var go = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Road[i],new UnityEngine.Vector3(0,0,LastRoad.transform.position.z + 2 - UnityEngine.Time.deltaTime * Speed),Road[i].transform.rotation);
				LastRoad = go;
				return;
			}
		}
		if (LastRoad == null)
		{
			var go1 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Road[0],new UnityEngine.Vector3(0,0,31),Road[0].transform.rotation);
			LastRoad = go1;
			return;
		}
	}
	
	/// <summary>
	/// Pays out once, when Timer passes TripDuration, at 5 XP per zombie hit. Each PlayerPrefs slot
	/// "Player0" to "Player99" is split on 'z'. For records with more than two fields, field 6 is
	/// parsed (0 if unparsable) and increased, field 8 is set to field 2, and the first 11 fields
	/// are written back, each followed by 'z'.
	/// </summary>
	public virtual void  EndGame()
	{
		if ((Timer > TripDuration)&&(EndGameMenu == false))
		{
			var addXp = 5*NZombiesKilt;
			for (int i = 0; i <= 99; i++)
			{
				var playerInfo = UnityEngine.PlayerPrefs.GetString("Player" + i);
				var playerInfoItem = playerInfo.Split("z"[0]);
				if (playerInfoItem.Length > 2)
				{
					int xp;
					System.Int32.TryParse(playerInfoItem[6], out xp);
					xp += addXp;
					playerInfoItem[6] = string.Empty + xp;
					playerInfoItem[8] = playerInfoItem[2];
					UnityEngine.PlayerPrefs.SetString("Player" + i,playerInfoItem[0] + "z" + playerInfoItem[1] + "z" + playerInfoItem[2] + "z" + playerInfoItem[3] + "z" + playerInfoItem[4] + "z" + playerInfoItem[5] + "z" + playerInfoItem[6] + "z" + playerInfoItem[7] + "z" + playerInfoItem[8] + "z" + playerInfoItem[9] + "z" + playerInfoItem[10] + "z");
				}
			}
			EndGameMenu = true;
		}
	}
	
	public virtual void  OnGUI()
	{
		// The HUD fades in at 0.5 per second once Timer passes 4 while the mission runs, and fades
		// out after a crash or on arrival.
		if ((GameOver == false)&&((EndGameMenu == false)&&(Timer>4)))
		{
			if (!(GuiColorAlpha >= 1))
				GuiColorAlpha += UnityEngine.Time.deltaTime*0.5f;
		}
		else
		{
			if (!(GuiColorAlpha < 0))
				GuiColorAlpha -= UnityEngine.Time.deltaTime*0.5f;
		}
		if (GuiColorAlpha>0)
		{
			var color = UnityEngine.GUI.color;
			color.a = GuiColorAlpha;
			UnityEngine.GUI.color = color;
			Standard.fontSize = UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.width/10);
			Standard.alignment = UnityEngine.TextAnchor.UpperLeft;
			UnityEngine.GUI.color = new UnityEngine.Color(0.2f,1,0.2f,GuiColorAlpha);
			// The same underscore strings are drawn green and then grey slightly lower, giving the
			// track line a shadow.
			UnityEngine.GUI.Label(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.025f,UnityEngine.Screen.width*2,UnityEngine.Screen.height*0.05f),"___________________________________",Standard);
			UnityEngine.GUI.Label(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.025f,UnityEngine.Screen.width*2,UnityEngine.Screen.height*0.05f),".____________________________________",Standard);
			UnityEngine.GUI.color = new UnityEngine.Color(0.2f,0.2f,0.2f,GuiColorAlpha);
			UnityEngine.GUI.Label(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.03f,UnityEngine.Screen.width*2,UnityEngine.Screen.height*0.05f),"___________________________________",Standard);
			UnityEngine.GUI.Label(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.03f,UnityEngine.Screen.width*2,UnityEngine.Screen.height*0.05f),".____________________________________",Standard);
			UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,GuiColorAlpha);
			// The progress marker slides from 0.05 to 0.65 of screen width as Timer goes from 0 to
			// TripDuration; halfway places it at 0.35.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width*0.05f + UnityEngine.Screen.width*0.6f*(Timer/TripDuration),UnityEngine.Screen.height*0.07f-UnityEngine.Screen.width*0.05f,UnityEngine.Screen.width*0.25f,UnityEngine.Screen.width*0.1f),Textures[2]);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,UnityEngine.Screen.width*0.075f,UnityEngine.Screen.width,UnityEngine.Screen.width*0.12f),Textures[3]);
			Standard.alignment = UnityEngine.TextAnchor.MiddleLeft;
			Standard.fontSize = UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.width/25);
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width*0.1f,0,UnityEngine.Screen.width*0.2f,UnityEngine.Screen.width*0.26f)," : "+this.Suplies,Standard);
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width*0.75f,0,UnityEngine.Screen.width*0.25f,UnityEngine.Screen.width*0.26f),"Bonus XP: "+(NZombiesKilt * 5),Standard);
			Standard.alignment = UnityEngine.TextAnchor.MiddleRight;
			// Textures[1] sweeps back and forth across 0 to 0.7 of screen width, following a sine
			// of time.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width*0.7f*((UnityEngine.Mathf.Sin(UnityEngine.Time.time*2)/2)+0.5f),UnityEngine.Screen.height-UnityEngine.Screen.width*0.2f,UnityEngine.Screen.width*0.3f,UnityEngine.Screen.width*0.2f),Textures[1]);
		}
		// Arrival screen: the black overlay grows 0.15 per second while the camera backs away 2
		// units per second. Above 1, Textures[4] fades in. At 2, about 13 s, mapLvl is saved as
		// LvlProgress if it is higher, and MainBase is loaded.
		if (EndGameMenu)
		{
			UnityEngine.GUI.color = new UnityEngine.Color(0,0,0,EGMGuiColorAlpha);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0,UnityEngine.Screen.width,UnityEngine.Screen.height),Textures[0]);
			if (!(EGMGuiColorAlpha <= 1))
			{
				UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,EGMGuiColorAlpha-1);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.5f-UnityEngine.Screen.width*0.5f,UnityEngine.Screen.width,UnityEngine.Screen.width),Textures[4]);
			}
			
			if (!(EGMGuiColorAlpha >= 2))
			{
				EGMGuiColorAlpha += UnityEngine.Time.deltaTime*0.15f;
				var camPos = UnityEngine.Camera.main.transform.position;
				UnityEngine.Camera.main.transform.position = new UnityEngine.Vector3(camPos.x,camPos.y,camPos.z - (UnityEngine.Time.deltaTime * 2));
			}
			else
			{
				if (mapLvl > UnityEngine.PlayerPrefs.GetInt("LvlProgress"))
					UnityEngine.PlayerPrefs.SetInt("LvlProgress",mapLvl);
				var loadingAnim = (LoadingScript) UnityEngine.Object.Instantiate(LoadingAnimation,transform.position,transform.rotation);
				loadingAnim.Level = "MainBase";
				UnityEngine.Object.Destroy(this);
				enabled = false;
			}
			
		}
		// Crash screen: the overlay grows 0.1 per second up to 2.2. After about 10 s, once it
		// passes 1, Retry reloads the current scene and Main Base loads MainBase.
		if (BadEndGameMenu)
		{
			UnityEngine.GUI.color = new UnityEngine.Color(0,0,0,EGMGuiColorAlpha);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0,UnityEngine.Screen.width,UnityEngine.Screen.height),Textures[0]);
			if (!(EGMGuiColorAlpha <= 1))
			{
				UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,EGMGuiColorAlpha-1);
				Standard.fontSize = UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.width/10);
				Standard.alignment = UnityEngine.TextAnchor.MiddleCenter;
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.5f-UnityEngine.Screen.width*0.5f,UnityEngine.Screen.width,UnityEngine.Screen.width),Textures[5]);
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width*0.5f,UnityEngine.Screen.height*0.8f,UnityEngine.Screen.width*0.5f,UnityEngine.Screen.height*0.2f),Textures[6]);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width*0.55f,UnityEngine.Screen.height*0.8f,UnityEngine.Screen.width*0.4f,UnityEngine.Screen.height*0.2f),"Retry",Standard))
				{
					var loadingAnim = (LoadingScript) UnityEngine.Object.Instantiate(LoadingAnimation,transform.position,transform.rotation);
					loadingAnim.Level = UnityEngine.Application.loadedLevelName;
					UnityEngine.Object.Destroy(this);
				}
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,UnityEngine.Screen.height*0.8f,UnityEngine.Screen.width*0.5f,UnityEngine.Screen.height*0.2f),Textures[7]);
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width*0.05f,UnityEngine.Screen.height*0.8f,UnityEngine.Screen.width*0.4f,UnityEngine.Screen.height*0.2f),"Main Base",Standard))
				{
					var loadingAnim1 = (LoadingScript) UnityEngine.Object.Instantiate(LoadingAnimation,transform.position,transform.rotation);
					loadingAnim1.Level = "MainBase";
					UnityEngine.Object.Destroy(this);
				}
			}
			if (!(EGMGuiColorAlpha >= 2.2f))
				EGMGuiColorAlpha += UnityEngine.Time.deltaTime*0.1f;
		}
	}
	
	/// <summary>
	/// Animates the lane change. MoveTimer rises 4 per second, so a move takes 0.25 s; 0.02 s
	/// frames add 0.08 each. Position lerps one unit from CarLastPos, and yaw tilts toward ±15° in
	/// the first half and back to 0 in the second.
	/// </summary>
	public virtual void  Movement()
	{
		if (MoveRight)
		{
			MoveTimer += UnityEngine.Time.deltaTime * 4;
			Player.transform.position = UnityEngine.Vector3.Lerp(CarLastPos,CarLastPos + new UnityEngine.Vector3(1,0,0),MoveTimer);
			if (!(MoveTimer < 0.5f))
			{
				var rotation = Player.transform.rotation;
				rotation.eulerAngles = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(0,15,0),new UnityEngine.Vector3(0,0,0),(MoveTimer-0.5f)*2);
				Player.transform.rotation = rotation;
			}
			else
			{
				var rotation = Player.transform.rotation;
				rotation.eulerAngles = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(0,0,0),new UnityEngine.Vector3(0,15,0),MoveTimer*2);
				Player.transform.rotation = rotation;
			}
		}
		if (MoveLeft)
		{
			MoveTimer += UnityEngine.Time.deltaTime * 4;
			Player.transform.position = UnityEngine.Vector3.Lerp(CarLastPos,CarLastPos - new UnityEngine.Vector3(1,0,0),MoveTimer);
			if (!(MoveTimer < 0.5f))
			{
				var rotation = Player.transform.rotation;
				rotation.eulerAngles = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(0,-15,0),new UnityEngine.Vector3(0,0,0),(MoveTimer-0.5f)*2);
				Player.transform.rotation = rotation;
			}
			else
			{
				var rotation = Player.transform.rotation;
				rotation.eulerAngles = UnityEngine.Vector3.Lerp(new UnityEngine.Vector3(0,0,0),new UnityEngine.Vector3(0,-15,0),MoveTimer*2);
				Player.transform.rotation = rotation;
			}
		}
		// On completion, x is rounded to the nearest whole lane, and the timer and both flags are
		// cleared so input is accepted again.
		if (!(MoveTimer < 1))
		{
			UnityEngine.Vector3 position = Player.transform.position;
			position.x = UnityEngine.Mathf.RoundToInt(Player.transform.position.x);
			Player.transform.position = position;
			MoveTimer = 0;
			MoveRight = false;
			MoveLeft = false;
		}
	}
	
	public virtual void  Main()
	{
	}
}
