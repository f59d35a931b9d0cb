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
		ScreenXOffset = Screen.width;
	}

	public virtual void Update ()
	{
		TimerToStart += Time.deltaTime * (float)1;
		if (TimerToStart > (float)1)
		{
			if (ExtraSize != 0)
			{
				float screenHeight = Screen.height;
				ExtraSize = screenHeight * 0.2f;
			}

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
		bool  isTrue = true;
		if (TimerToStart <= (float)1)
		{
		}
		else if (ShowUI != isTrue)
		{
		}
		else
		{
			if (ScreenXOffset <= (float)0)
			{
			}
			else
			{
				if (Time.timeScale <= 0.05f)
				{
				}
				else
				{
					Time.timeScale -= 5f * Time.deltaTime;
				}

				if (Time.timeScale >= 0.05f)
				{
				}
				else
				{
					Time.timeScale = 0.05f;
				}

				ScreenXOffset -= Time.deltaTime * (float)Screen.width * 3f;
			}

			if (DestroyText != isTrue)
			{
			}
			else
			{
				if (Time.timeScale >= 1f)
				{
					Time.timeScale = 1f;
				}
				else
				{
					Time.timeScale += 5f * Time.deltaTime;
				}

				ScreenXOffset -= Time.deltaTime * (float)Screen.width * 3f;
				if (ScreenXOffset >= (float)-Screen.width)
				{
				}
				else
				{
					if (NextText != null)
					{
						NextText.SetActive(true);
					}

					Destroy(gameObject);
				}

			}

			GUI.DrawTexture(new Rect(ScreenXOffset,(float)Screen.height * 0.05f,(float)Screen.width,(float)Screen.height * 0.75f + ExtraSize),Background);
			Default.alignment = TextAnchor.UpperCenter;
			float titleFontSize = (float)(Screen.width / 12);
			Default.fontSize = Mathf.RoundToInt(titleFontSize);
			GUI.Label(new Rect(ScreenXOffset,(float)Screen.height * 0.15f,(float)Screen.width,(float)Screen.height * 0.2f),string.Empty + Title[0],Default);
			float subtitleFontSize = (float)(Screen.width / 15);
			Default.fontSize = Mathf.RoundToInt(subtitleFontSize);
			for (int  i = 1; i < Title.Length; i++)
			{
				GUI.Label(new Rect(ScreenXOffset,(float)Screen.height * 0.25f * (float)i,(float)Screen.width,(float)Screen.height * 0.2f),string.Empty + Title[i],Default);
			}

			Default.alignment = TextAnchor.UpperCenter;
			float textFontSize = (float)(Screen.width / 17);
			Default.fontSize = Mathf.RoundToInt(textFontSize);
			for (int  i = 0; i < Text.Length; i++)
			{
				GUI.Label(new Rect(ScreenXOffset + (float)Screen.width * 0.2f,(float)Screen.height * 0.25f * (float)(i + 1) + (float)Screen.height * 0.07f - ExtraSize * 0.3f,(float)Screen.width * 0.6f,(float)Screen.height * 0.2f),string.Empty + Text[i],Default);
			}

			if (TakeToStore == isTrue)
			{
				Default.fontSize = Mathf.RoundToInt((float)(Screen.width / 12));
				float pulse = Mathf.Sin(Time.time * (float)100) / 2f + 0.5f;
				Color color = GUI.color;
				float alphaValue = pulse;
				float alpha = alphaValue;
				color.a = alpha;
				Color newColor = color;
				GUI.color = newColor;
				if (GUI.Button(new Rect(ScreenXOffset,(float)Screen.height * 0.6f,(float)Screen.width,(float)Screen.height * 0.1f),"Go To The Store",Default))
				{
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tutorialgame&hl=en_GB");
				}

			}

			if (GUI.Button(new Rect(ScreenXOffset,(float)Screen.height * 0.05f,(float)Screen.width,(float)Screen.height * 0.75f),string.Empty,string.Empty))
			{
				DestroyText = true;
			}

		}

	}

}
