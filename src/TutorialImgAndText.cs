/*
 * Shows a full-screen tutorial panel using IMGUI. After one second, Update either shows it, when
 * the saved LvlProgress equals LevelToShow or LevelToShow is -1, or destroys it together with
 * ListOfOBjs. While it is shown, OnGUI slides the panel in from the right and slows game time to
 * 0.05. A tap sets DestroyText, which slides the panel off to the left, brings time back to 1 and
 * activates NextText so panels can chain.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialImgAndText : MonoBehaviour
{
	public bool TakeToStore;
	public int LevelToShow;
	public Texture Background;
	public GUIStyle Default;
	public string[] Title;
	public string[] Text;
	public bool ShowUI;
	public GameObject NextText;
	public GameObject[] ListOfOBjs;
	public float ExtraSize;
	float TimerToStart;
	float ScreenXOffset;
	bool DestroyText;

	public virtual void Awake ()
	{
		// The panel starts one full screen width to the right, off screen.
		ScreenXOffset = Screen.width;
	}

	public virtual void Update ()
	{
		TimerToStart += Time.deltaTime * 1;
		if (TimerToStart > 1)
		{
			// ExtraSize works as a switch: any nonzero inspector value is replaced by 20% of the
			// screen height, which enlarges the background.
			if (ExtraSize != 0)
			{
				ExtraSize = Screen.height * 0.2f;
			}

			// The early return keeps the object alive, and ShowUI is set again every frame.
			if (PlayerPrefs.GetInt("LvlProgress") == LevelToShow || LevelToShow == -1)
			{
				ShowUI = true;
				return;
			}

			for (int  i = 0; i < ListOfOBjs.Length; i++)
			{
				Destroy(ListOfOBjs[i]);
			}

			Destroy(gameObject);
		}

	}

	public virtual void OnGUI ()
	{
		if (TimerToStart > 1 && ShowUI)
		{
			if (ScreenXOffset > 0)
			{
				if (Time.timeScale > 0.05f)
				{
					// Time.deltaTime is scaled, so the slowdown itself slows as timeScale falls.
					// The clamp below stops it at 0.05.
					Time.timeScale -= 5f * Time.deltaTime;
				}

				if (Time.timeScale < 0.05f)
				{
					Time.timeScale = 0.05f;
				}

				// The panel moves left at three screen widths per scaled second until its offset
				// reaches 0 or goes slightly below.
				ScreenXOffset -= Time.deltaTime * Screen.width * 3f;
			}

			if (DestroyText)
			{
				if (Time.timeScale >= 1f)
				{
					Time.timeScale = 1f;
				}
				else
				{
					Time.timeScale += 5f * Time.deltaTime;
				}

				ScreenXOffset -= Time.deltaTime * Screen.width * 3f;
				// The panel is fully off screen once it is more than one width to the left. At
				// that point the next panel is shown and this one is removed.
				if (ScreenXOffset < -Screen.width)
				{
					if (NextText != null)
					{
						NextText.SetActive(true);
					}

					Destroy(gameObject);
				}

			}

			GUI.DrawTexture(new Rect(ScreenXOffset,Screen.height * 0.05f,Screen.width,Screen.height * 0.75f + ExtraSize),Background);
			Default.alignment = TextAnchor.UpperCenter;
			Default.fontSize = Mathf.RoundToInt(Screen.width / 12);
			GUI.Label(new Rect(ScreenXOffset,Screen.height * 0.15f,Screen.width,Screen.height * 0.2f),string.Empty + Title[0],Default);
			Default.fontSize = Mathf.RoundToInt(Screen.width / 15);
			for (int  i = 1; i < Title.Length; i++)
			{
				// Extra titles are placed in steps of 25% of the screen height: Title[1] at 0.25
				// and Title[2] at 0.5.
				GUI.Label(new Rect(ScreenXOffset,Screen.height * 0.25f * i,Screen.width,Screen.height * 0.2f),string.Empty + Title[i],Default);
			}

			Default.alignment = TextAnchor.UpperCenter;
			Default.fontSize = Mathf.RoundToInt(Screen.width / 17);
			for (int  i = 0; i < Text.Length; i++)
			{
				// Body lines sit in the middle 60% of the width. Line i starts at 0.25 × (i + 1) +
				// 0.07 of the screen height and is raised by 30% of ExtraSize.
				GUI.Label(new Rect(ScreenXOffset + Screen.width * 0.2f,Screen.height * 0.25f * (i + 1) + Screen.height * 0.07f - ExtraSize * 0.3f,Screen.width * 0.6f,Screen.height * 0.2f),string.Empty + Text[i],Default);
			}

			if (TakeToStore)
			{
				Default.fontSize = Mathf.RoundToInt(Screen.width / 12);
				// The alpha swings between 0 and 1 following a sine of time.
				float pulse = Mathf.Sin(Time.time * 100) / 2f + 0.5f;
				Color color = GUI.color;
				color.a = pulse;
				GUI.color = color;
				if (GUI.Button(new Rect(ScreenXOffset,Screen.height * 0.6f,Screen.width,Screen.height * 0.1f),"Go To The Store",Default))
				{
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tutorialgame&hl=en_GB");
				}

			}

			// An unstyled, invisible button covers the panel area, so a tap anywhere on it starts
			// the dismissal.
			if (GUI.Button(new Rect(ScreenXOffset,Screen.height * 0.05f,Screen.width,Screen.height * 0.75f),string.Empty,string.Empty))
			{
				DestroyText = true;
			}

		}

	}

}
