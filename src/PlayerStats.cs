/*
 * A per-character MonoBehaviour that shows a three-page, horizontally swipeable stats and ability
 * screen for the Character on the same object, and moves that character around between tagged
 * targets when idle. OnGUI lays out the pages from widthOffset, which Update shifts by
 * HorizontalSpeed taken from arrow/A/D keys or a touch drag. Ability buttons raise TechTree1Lvl or
 * TechTree2Lvl on the shared Character, and while the screen is open the whole character is
 * written to PlayerPrefs. When Target is null and IdleTimer runs out, Update picks a random target
 * and GrabPath adds a PathFind component. Movement later copies that component's finished path,
 * destroys the component and walks the path point by point.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerStats : MonoBehaviour
{
	public AudioClip AudioAbility;

	public AudioClip ButtonAudio;

	public GUIStyle Standard;

	public bool ShowUI;

	/// <summary>
	/// The Character on this object, fetched in Start; every stat shown, bought or saved here is
	/// read from or written to it.
	/// </summary>
	public Character Script;

	/// <summary>
	/// This and the other string arrays below are localized text, indexed by the PlayerPrefs
	/// "Language" value.
	/// </summary>
	public string[] PickAbility;

	public string[] ClassName;

	public string[] Rank;

	public string[] Stats;

	public string[] Health;

	public string[] Damage;

	public string[] AtackSpeed;

	public string[] Range;

	public string[] Back;

	public string[] Experience;

	public Texture ClassPic;

	public Texture[] Background;

	public Texture[] newAbilityBar;

	public bool CanPickAbility;

	/// <summary>
	/// Horizontal scroll of the pages in pixels: 0 shows page one, -Screen.width page two,
	/// -2*Screen.width page three. OnGUI clamps it to that range.
	/// </summary>
	public float widthOffset;

	public float widthOffsetPage2;

	public float widthOffsetPage3;

	public Texture Plank;

	public bool TechTree;

	public string[] AbilityTitle;

	public string[] Abilitylvl1;

	public string[] Abilitylvl2;

	public string[] Abilitylvl3;

	public string[] Ability2Title;

	public string[] Ability2lvl1;

	public string[] Ability2lvl2;

	public string[] Ability2lvl3;

	public Texture[] AbilityTexture1;

	public Texture[] AbilityTexture2;

	public float MoveSpeed;

	public Animator AnimatorScript;

	public float IdleTimer;

	public Arrays ArrayList;

	/// <summary>
	/// A zero vector means no touch was held on the previous frame.
	/// </summary>
	private Vector3 SwipePreviousTouch;

	/// <summary>
	/// Scroll velocity in pixels per frame. Ability buttons only react while it is exactly zero.
	/// </summary>
	public float HorizontalSpeed;

	private bool IsTalking;

	private float TalkTimer;

	/// <summary>
	/// Scales the talk distance (1.5 * Multiplies). It is 0 until Movement first walks and sets it
	/// to 1, and a distance is never below 0, so no conversation can start before that. Each
	/// conversation multiplies it by 0.8, so the next one needs a closer approach.
	/// </summary>
	private float Multiplies;

	public Vector3[] path;

	/// <summary>
	/// Index into path of the point being walked to. Movement treats next == path.Length - 1 as
	/// arrival.
	/// </summary>
	public int next;

	public PathFind checkComp;

	public GameObject Target;

	public GameObject[] TargetList;

	public virtual void OnGUI()
	{
		// A lower depth draws this GUI on top of GUI scripts with a higher depth.
		GUI.depth = -1;
		if (ShowUI)
		{
			// Page one's content is skipped once it has scrolled a full screen width off to the
			// left.
			if (!(widthOffset <= - Screen.width))
			{
				GUI.DrawTexture(new Rect(widthOffset, 0f, Screen.width, Screen.height), Background[0]);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width * 0.25f + Mathf.Sin(Time.time * 2.5f) * Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.15f), Background[3]);
				Standard.alignment = TextAnchor.UpperCenter;
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 10);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width * 0.5f - Screen.width * 0.38f / 2f, Screen.height * 0.2f, Screen.width * 0.38f, Screen.width * 0.38f), ClassPic);
				GUI.DrawTexture(new Rect(widthOffset, 0f, Screen.width, Screen.height * 0.1f), Background[4]);
				GUI.Label(new Rect(widthOffset, Screen.height * 0.01f, Screen.width, Screen.height * 0.1f), RuntimeServices.op_Addition(string.Empty, ClassName[PlayerPrefs.GetInt("Language")]), Standard);
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 15);
				GUI.Label(new Rect(widthOffset, Screen.height * 0.1f, Screen.width, Screen.height * 0.1f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Rank[PlayerPrefs.GetInt("Language")]), ":"), Script.Level), Standard);
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 20);
				Standard.alignment = TextAnchor.MiddleCenter;
				// Progress within the current five-level block. For example, Level 7 gives 2, a
				// 0.4 bar fill and "Next Ability In 3 Ranks". The bar is hidden from Level 15 on.
				float rankProgress = Script.Level % 5;
				float progressFraction = rankProgress / 5f;
				if (Script.Level < 15)
				{
					GUI.color = new Color(1f, 1f, 1f, 0.5f);
					GUI.DrawTexture(new Rect(widthOffset + Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.05f), newAbilityBar[0]);
					// Green grows with the progress fraction. Blue pulses between 0.25 and 0.75.
					GUI.color = new Color(0.1f, progressFraction + 0.5f, 0.5f + Mathf.Sin(Time.time * 5) / 4);
					GUI.DrawTexture(new Rect(widthOffset + Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.8f * progressFraction, Screen.height * 0.05f), newAbilityBar[0]);
					GUI.color = new Color(0f, 0f, 0f);
					GUI.Label(new Rect(widthOffset, Screen.height * 0.45f, Screen.width, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Next Ability In ", 5 - rankProgress), " Ranks"), Standard);
				}
				GUI.color = new Color(1f, 1f, 1f);
				Standard.alignment = TextAnchor.MiddleLeft;
				GUI.DrawTexture(new Rect(widthOffset + Screen.width - Screen.width * 0.9f, Screen.height * 0.55f, Screen.width * 0.08f, Screen.width * 0.08f), Background[6]);
				GUI.Label(new Rect(widthOffset + Screen.width - Screen.width * 0.8f, Screen.height * 0.5f, Screen.width * 0.8f, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Health[PlayerPrefs.GetInt("Language")]), ": "), Script.MaxHealth.ToString("#.0")), Standard);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width - Screen.width * 0.9f, Screen.height * 0.6f, Screen.width * 0.08f, Screen.width * 0.08f), Background[5]);
				GUI.Label(new Rect(widthOffset + Screen.width - Screen.width * 0.8f, Screen.height * 0.55f, Screen.width * 0.8f, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Damage[PlayerPrefs.GetInt("Language")]), ": "), Script.Damage.ToString("#.0")), Standard);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width - Screen.width * 0.9f, Screen.height * 0.65f, Screen.width * 0.08f, Screen.width * 0.08f), Background[8]);
				// Attack speed is shown as its reciprocal. For example, AtackSpeed 0.5 is shown as
				// "2.0".
				GUI.Label(new Rect(widthOffset + Screen.width - Screen.width * 0.8f, Screen.height * 0.6f, Screen.width * 0.8f, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, AtackSpeed[PlayerPrefs.GetInt("Language")]), ": "), (1 / Script.AtackSpeed).ToString("#.0")), Standard);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width - Screen.width * 0.9f, Screen.height * 0.7f, Screen.width * 0.08f, Screen.width * 0.08f), Background[7]);
				GUI.Label(new Rect(widthOffset + Screen.width - Screen.width * 0.8f, Screen.height * 0.65f, Screen.width * 0.8f, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Range[PlayerPrefs.GetInt("Language")]), ": "), Script.Range.ToString("#.0")), Standard);
				GUI.DrawTexture(new Rect(widthOffset + Screen.width - Screen.width * 0.9f, Screen.height * 0.75f, Screen.width * 0.08f, Screen.width * 0.08f), Background[9]);
				// The experience target shown is (Level + 1) * 100. For example, Level 3 shows
				// "/400".
				GUI.Label(new Rect(widthOffset + Screen.width - Screen.width * 0.8f, Screen.height * 0.7f, Screen.width * 0.8f, Screen.height * 0.15f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Experience[PlayerPrefs.GetInt("Language")]), ": "), Script.Experience), "/"), (Script.Level + 1) * 100), Standard);
				Standard.fontSize = Mathf.RoundToInt(Screen.width / 10);
			}
			Standard.alignment = TextAnchor.MiddleCenter;
			// Pages two and three are placed directly right of page one and are drawn even when
			// page one is skipped.
			widthOffsetPage2 = widthOffset + Screen.width;
			widthOffsetPage3 = widthOffset + Screen.width * 2;
			GUI.DrawTexture(new Rect(widthOffsetPage2, 0f, Screen.width, Screen.height), Background[1]);
			GUI.DrawTexture(new Rect(widthOffsetPage3, 0f, Screen.width, Screen.height), Background[2]);
			Standard.fontSize = Mathf.RoundToInt(Screen.width / 10);
			GUI.DrawTexture(new Rect(widthOffsetPage2, 0f, Screen.width, Screen.height * 0.17f), Background[4]);
			GUI.DrawTexture(new Rect(widthOffsetPage3, 0f, Screen.width, Screen.height * 0.17f), Background[4]);
			// Page two uses the Ability2* texts but is driven by TechTree1Lvl and AbilityTexture1.
			// Page three uses the Ability* texts with TechTree2Lvl and AbilityTexture2.
			GUI.Label(new Rect(widthOffsetPage2, 0f, Screen.width, Screen.height * 0.17f), RuntimeServices.op_Addition(string.Empty, Ability2Title[PlayerPrefs.GetInt("Language")]), Standard);
			GUI.Label(new Rect(widthOffsetPage3, 0f, Screen.width, Screen.height * 0.17f), RuntimeServices.op_Addition(string.Empty, AbilityTitle[PlayerPrefs.GetInt("Language")]), Standard);
			Standard.alignment = TextAnchor.UpperLeft;
			Standard.fontSize = Mathf.RoundToInt(Screen.width / 25);
			// Alpha pulses between about 0.33 and 0.99.
			float pulseAlpha = Mathf.Sin(Time.time * 5) / 3 + 0.66f;
			int abilityIndex;
			for (abilityIndex = 0; abilityIndex < 3; abilityIndex++)
			{
				// Pulses the row only if it is this tree's next step and a pick is free. The n-th
				// pick (n = 0..3) unlocks at Level >= 5n. For example, Level 7 with picks 1 + 0
				// gives sum 1, which needs Level 5, so row 1 pulses. Other rows go red, and rows
				// already taken are overridden to green.
				if (Script.Level >= 0 && Script.TechTree1Lvl + Script.TechTree2Lvl == 0 && abilityIndex == Script.TechTree1Lvl || (Script.Level >= 5 && Script.TechTree1Lvl + Script.TechTree2Lvl == 1 && abilityIndex == Script.TechTree1Lvl || (Script.Level >= 10 && Script.TechTree1Lvl + Script.TechTree2Lvl == 2 && abilityIndex == Script.TechTree1Lvl || Script.Level >= 15 && Script.TechTree1Lvl + Script.TechTree2Lvl == 3 && abilityIndex == Script.TechTree1Lvl)))
				{
					GUI.color = new Color(1f, 1f, 1f, pulseAlpha);
				}
				else
				{
					GUI.color = new Color(1f, 0.3f, 0.3f);
				}
				if (Script.TechTree1Lvl - 1 >= abilityIndex)
				{
					GUI.color = new Color(0f, 1f, 0f);
				}
				if (abilityIndex == 0)
				{
					GUI.Label(new Rect(widthOffsetPage2 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Ability2lvl1[PlayerPrefs.GetInt("Language")]), Standard);
				}
				else if (abilityIndex == 1)
				{
					GUI.Label(new Rect(widthOffsetPage2 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Ability2lvl2[PlayerPrefs.GetInt("Language")]), Standard);
				}
				else if (abilityIndex == 2)
				{
					GUI.Label(new Rect(widthOffsetPage2 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Ability2lvl3[PlayerPrefs.GetInt("Language")]), Standard);
				}
				// Owned rows switch back to white so their icon button is drawn untinted. Other
				// rows keep their red or pulsing tint.
				if (Script.TechTree1Lvl - 1 >= abilityIndex)
				{
					GUI.color = new Color(1f, 1f, 1f);
				}
				// GUI.Button is evaluated first, so the icon is always drawn. A click only counts
				// on the tree's next row while the pages are not moving. Rows only go up to index
				// 2, so each tree stops at 3.
				if (GUI.Button(new Rect(widthOffsetPage2 + Screen.width * 0.1f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.height * 0.15f, Screen.height * 0.15f), AbilityTexture1[abilityIndex], Standard) && Script.TechTree1Lvl == abilityIndex && HorizontalSpeed == 0f)
				{
					// Same gate as canPickAbility. After the fourth pick (sum 4) no branch
					// matches, so at most four picks are made in total across both trees.
					if (Script.Level >= 0 && Script.TechTree1Lvl + Script.TechTree2Lvl == 0 || (Script.Level >= 5 && Script.TechTree1Lvl + Script.TechTree2Lvl == 1 || (Script.Level >= 10 && Script.TechTree1Lvl + Script.TechTree2Lvl == 2 || Script.Level >= 15 && Script.TechTree1Lvl + Script.TechTree2Lvl == 3)))
					{
						Script.TechTree1Lvl = Script.TechTree1Lvl + 1;
						audio.PlayOneShot(AudioAbility);
					}
				}
				// Mirrors the tree-one highlighting above for tree two on page three.
				if (Script.Level >= 0 && Script.TechTree1Lvl + Script.TechTree2Lvl == 0 && abilityIndex == Script.TechTree2Lvl || (Script.Level >= 5 && Script.TechTree1Lvl + Script.TechTree2Lvl == 1 && abilityIndex == Script.TechTree2Lvl || (Script.Level >= 10 && Script.TechTree1Lvl + Script.TechTree2Lvl == 2 && abilityIndex == Script.TechTree2Lvl || Script.Level >= 15 && Script.TechTree1Lvl + Script.TechTree2Lvl == 3 && abilityIndex == Script.TechTree2Lvl)))
				{
					GUI.color = new Color(1f, 1f, 1f, pulseAlpha);
				}
				else
				{
					GUI.color = new Color(1f, 0.3f, 0.3f);
				}
				if (Script.TechTree2Lvl - 1 >= abilityIndex)
				{
					GUI.color = new Color(0f, 1f, 0f);
				}
				if (abilityIndex == 0)
				{
					GUI.Label(new Rect(widthOffsetPage3 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Abilitylvl1[PlayerPrefs.GetInt("Language")]), Standard);
				}
				else if (abilityIndex == 1)
				{
					GUI.Label(new Rect(widthOffsetPage3 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Abilitylvl2[PlayerPrefs.GetInt("Language")]), Standard);
				}
				else if (abilityIndex == 2)
				{
					GUI.Label(new Rect(widthOffsetPage3 + Screen.width * 0.4f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.width * 0.5f, Screen.height * 0.18f), RuntimeServices.op_Addition(string.Empty, Abilitylvl3[PlayerPrefs.GetInt("Language")]), Standard);
				}
				if (Script.TechTree2Lvl - 1 >= abilityIndex)
				{
					GUI.color = new Color(1f, 1f, 1f);
				}
				if (GUI.Button(new Rect(widthOffsetPage3 + Screen.width * 0.1f, Screen.height * 0.2f + Screen.height * 0.2f * abilityIndex, Screen.height * 0.15f, Screen.height * 0.15f), AbilityTexture2[abilityIndex], Standard) && Script.TechTree2Lvl == abilityIndex && HorizontalSpeed == 0f)
				{
					if (Script.Level >= 0 && Script.TechTree1Lvl + Script.TechTree2Lvl == 0 || (Script.Level >= 5 && Script.TechTree1Lvl + Script.TechTree2Lvl == 1 || (Script.Level >= 10 && Script.TechTree1Lvl + Script.TechTree2Lvl == 2 || Script.Level >= 15 && Script.TechTree1Lvl + Script.TechTree2Lvl == 3)))
					{
						Script.TechTree2Lvl = Script.TechTree2Lvl + 1;
						audio.PlayOneShot(AudioAbility);
					}
				}
			}
			// Saves the character under "Player" + ID as values each preceded by "z": Name,
			// MaxHealth, Damage, AtackSpeed, Range, Experience, Level, Health, TechTree1Lvl,
			// TechTree2Lvl. Splitting on "z" therefore yields an empty first field. This runs on
			// every OnGUI call while the screen is open, so picks are stored as soon as they are
			// made.
			PlayerPrefs.SetString(RuntimeServices.op_Addition("Player", Script.ID), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("z", Script.Name), "z"), Script.MaxHealth), "z"), Script.Damage), "z"), Script.AtackSpeed), "z"), Script.Range), "z"), Script.Experience), "z"), Script.Level), "z"), Script.Health), "z"), Script.TechTree1Lvl), "z"), Script.TechTree2Lvl));
			Standard.alignment = TextAnchor.MiddleCenter;
			Standard.fontSize = Mathf.RoundToInt(Screen.width / 10);
			GUI.color = new Color(1f, 1f, 1f);
			GUI.DrawTexture(new Rect(0f, Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), Plank);
			// The buy-level icon is tinted red when fewer than 50 supplies are stored, and it is
			// only drawn below Level 10.
			if (PlayerPrefs.GetInt("Suplies") < 50)
			{
				GUI.color = Color.red;
			}
			if (Script.Level < 10)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.5f + Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), Background[10]);
			}
			// The button is only created when affordable and below Level 10, so otherwise the icon
			// is not clickable. A purchase costs 50. For example, 120 supplies become 70 and Level
			// 4 becomes 5.
			if (PlayerPrefs.GetInt("Suplies") >= 50 && Script.Level < 10 && GUI.Button(new Rect(Screen.width * 0.5f + Screen.height * 0.075f, Screen.height * 0.85f, Screen.height * 0.15f, Screen.height * 0.15f), string.Empty, string.Empty))
			{
				audio.PlayOneShot(AudioAbility);
				Script.Level = Script.Level + 1;
				PlayerPrefs.SetInt("Suplies", PlayerPrefs.GetInt("Suplies") - 50);
			}
			GUI.color = new Color(1f, 1f, 1f, 1f);
			PlayerSpawner spawner;
			// Back closes this screen and lets the PlayerSpawner render its UI again.
			if (GUI.Button(new Rect(0f, Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), RuntimeServices.op_Addition(string.Empty, Back[PlayerPrefs.GetInt("Language")]), Standard))
			{
				audio.PlayOneShot(ButtonAudio);
				ShowUI = !ShowUI;
				spawner = (PlayerSpawner)FindObjectOfType(typeof(PlayerSpawner));
				spawner.DontRenderUI = false;
			}
		}
		// The clamp runs even while the screen is hidden, keeping widthOffset within [-2 *
		// Screen.width, 0].
		if (!(widthOffset <= 0))
		{
			widthOffset = 0;
		}
		if (!(widthOffset >= - Screen.width * 2))
		{
			widthOffset = - Screen.width * 2;
		}
	}

	public virtual void Start()
	{
		// OnGUI, Update and Talk all depend on Script, so this must run before them.
		Script = (Character)GetComponent(typeof(Character));
		if (audio != null)
		{
			// Effects play at 70% of the stored SFX volume.
			audio.volume = PlayerPrefs.GetFloat("SFXVolume") * 0.7f;
		}
		// The target list is captured once here, so objects tagged "AItarget" later are not
		// picked.
		TargetList = GameObject.FindGameObjectsWithTag("AItarget");
		AnimatorScript = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
		ArrayList = (Arrays)FindObjectOfType(typeof(Arrays));
		AnimatorScript.SetFloat("MoveSpeed", MoveSpeed * 0.8f);
	}

	public virtual void Update()
	{
		// The character stays still for the first 4 seconds after a level load.
		if (Time.timeSinceLevelLoad > 4)
		{
			Movement();
			Talk();
			if (Target == null)
			{
				IdleTimer -= Time.deltaTime * 1;
				// When the countdown passes below zero, a random tagged target is chosen and
				// pathfinding is requested toward it.
				if (!(IdleTimer >= 0))
				{
					int targetIndex = Random.Range(0, TargetList.Length);
					Target = TargetList[targetIndex];
					GrabPath();
				}
			}
		}
		// Counts fingers that are still down this frame.
		int activeTouches = 0;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				activeTouches++;
			}
		}
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
		{
			// Left input gives positive speed, which moves the pages right toward page one.
			HorizontalSpeed = Screen.width * 0.02f;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
		{
			HorizontalSpeed = - Screen.width * 0.02f;
		}
		// While a finger was held last frame, its horizontal movement since then becomes the
		// speed, overriding the keys.
		if (SwipePreviousTouch != new Vector3(0f, 0f, 0f))
		{
			HorizontalSpeed = Input.touches[0].position.x - SwipePreviousTouch.x;
		}
		widthOffset += HorizontalSpeed;
		// Speed decays by 5% per frame and snaps to zero below 1 pixel. For example, a key speed
		// of 20 (a screen 1000 px wide) stops after 59 frames.
		HorizontalSpeed *= 0.95f;
		if (!(HorizontalSpeed >= 1) && !(HorizontalSpeed <= -1))
		{
			HorizontalSpeed = 0;
		}
		// Stored after use, so the next frame measures the drag from here.
		if (activeTouches > 0)
		{
			SwipePreviousTouch = Input.touches[0].position;
		}
		else
		{
			SwipePreviousTouch = new Vector3(0f, 0f, 0f);
		}
		canPickAbility();
	}

	public virtual void canPickAbility()
	{
		// A pick is available when exactly n have been made and Level >= 5n, for n from 0 to 3.
		if (Script.Level >= 0 && Script.TechTree1Lvl + Script.TechTree2Lvl == 0 || (Script.Level >= 5 && Script.TechTree1Lvl + Script.TechTree2Lvl == 1 || (Script.Level >= 10 && Script.TechTree1Lvl + Script.TechTree2Lvl == 2 || Script.Level >= 15 && Script.TechTree1Lvl + Script.TechTree2Lvl == 3)))
		{
			CanPickAbility = true;
		}
		else
		{
			CanPickAbility = false;
		}
		// Time.time % 1 drops below deltaTime about once per second, so LevelUp is called roughly
		// once a second.
		if (Time.time % 1 < Time.deltaTime)
		{
			Script.LevelUp();
		}
	}

	public virtual void Talk()
	{
		// The check only runs once TalkTimer has expired. A conversation then holds it off for
		// IdleTimer + 2 seconds.
		TalkTimer -= Time.deltaTime * 1;
		if (!(TalkTimer >= 0))
		{
			for (int i = 0; i < ArrayList.targets.Length; i++)
			{
				// Looks for the first other target closer than 1.5 * Multiplies. A farther target
				// in between resets IsTalking, but the loop stops at the first close one.
				if (ArrayList.targets[i] != gameObject)
				{
					if (!(Vector3.Distance(transform.position, ArrayList.targets[i].transform.position) >= 1.5f * Multiplies))
					{
						// Starts a conversation only when the character was not already talking on
						// the previous check, so staying near someone does not restart it.
						if (!IsTalking)
						{
							Multiplies *= 0.8f;
							// The int overload of Random.Range gives 2, 3 or 4.
							IdleTimer = Random.Range(2, 5);
							// An empty path with next = -1 makes the next Movement call treat the
							// path as finished and stop walking.
							path = new Vector3[0];
							next = path.Length - 1;
							TalkTimer = IdleTimer + 2;
							AnimatorScript.SetBool("Walk", false);
							AnimatorScript.SetBool("Idle", true);
							Script.RandomBlaBla(10, Script.Audio_BlaBla[0], false);
							Script.RandomBlaBla(10, Script.Audio_BlaBla[1], false);
							Script.RandomBlaBla(10, Script.Audio_BlaBla[2], false);
							Script.RandomBlaBla(10, Script.Audio_BlaBla[3], false);
							Script.RandomBlaBla(3, Script.Audio_BlaBla[4], false);
							Script.RandomBlaBla(3, Script.Audio_BlaBla[5], false);
							Target = null;
							// Turns to face the character being talked to.
							transform.LookAt(ArrayList.targets[i].transform.position);
						}
						IsTalking = true;
						break;
					}
					IsTalking = false;
				}
			}
		}
	}

	public virtual void OnMouseDown()
	{
		// Closes the screen on every other tagged player that has this component, then toggles
		// this one, so only one screen is open at a time.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i] != gameObject && enabled)
			{
				PlayerStats playerStats = (PlayerStats)players[i].GetComponent(typeof(PlayerStats));
				playerStats.ShowUI = false;
				playerStats.TechTree = false;
			}
		}
		ShowUI = !ShowUI;
	}

	public virtual void Movement()
	{
		// When an attached PathFind reports Done, its path is taken over and the component is
		// destroyed, so GrabPath can add a fresh one.
		checkComp = (PathFind)gameObject.GetComponent(typeof(PathFind));
		if (checkComp != null && checkComp.Done)
		{
			path = new Vector3[checkComp.path.Length];
			path = checkComp.path;
			UnityEngine.Object.Destroy((PathFind)GetComponent(typeof(PathFind)));
		}
		// On reaching the last index the character idles, drops its target and gets an IdleTimer
		// of two summed 0..4 integers, giving 0 to 8 seconds.
		if (next == path.Length - 1)
		{
			AnimatorScript.SetBool("Walk", false);
			AnimatorScript.SetBool("Idle", true);
			Target = null;
			IdleTimer = Random.Range(0, 5);
			IdleTimer += Random.Range(0, 5);
		}
		// Walks toward path[next] until within 0.05, then advances next. For a path of length 3,
		// next goes 0, 1, 2, 3, and walking stops at 3. With an empty path and next 0, neither
		// branch changes anything.
		if (path.Length != 0 && next != path.Length && !(Vector3.Distance(transform.position, path[next]) < 0.05f))
		{
			AnimatorScript.SetBool("Walk", true);
			AnimatorScript.SetBool("Idle", false);
			Multiplies = 1;
			transform.LookAt(path[next]);
			transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
		}
		else if (next != path.Length)
		{
			next++;
		}
	}

	public virtual void GrabPath()
	{
		checkComp = (PathFind)gameObject.GetComponent(typeof(PathFind));
		// Only one PathFind exists at a time. If one is already attached, this call destroys it
		// instead, and a later call adds a new one.
		if (checkComp == null)
		{
			path = new Vector3[0];
			next = 0;
			gameObject.AddComponent(typeof(PathFind));
			PathFind pathFind = (PathFind)gameObject.GetComponent(typeof(PathFind));
			// The path is requested toward the target's position at this moment, and the target is
			// not followed if it moves.
			pathFind.Target = Target.transform.position;
		}
		else
		{
			UnityEngine.Object.Destroy((PathFind)GetComponent(typeof(PathFind)));
		}
	}

	public virtual void Main()
	{
	}
}
