/*
 * Shows a swipeable gallery of characters or zombies, with a title and description panel for the
 * selected one. Each frame, Update moves the GUI panels up from below by shrinking Offset, or
 * pushes them back down after Back is pressed. Scrolling turns horizontal swipes into a new
 * CurrentChar and slides this object's x toward the chosen object's x. OnGUI draws text for
 * CurrentChar from the array chosen by ShowZombies, plus Back and a toggle button. Once the panels
 * are fully off screen after Back, a LoadingScript copy is made with Level "MainMenu" and this
 * component is removed.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Almanac : MonoBehaviour
{
    public LoadingScript LoadingAnimation;
    public GameObject[] Characters;
    public string[] CharTitle;
    public string[] CharDescript;
    public GameObject[] Zombies;
    public string[] ZombieTitle;
    public string[] ZombieDescript;
    public GUIStyle Standard;
    public string[] Back;
    public int CurrentChar;
    public Texture[] Textures;
    /// <summary>
    /// Vertical pixel shift added to every GUI rect. It starts at one screen height, so the panels
    /// begin hidden below the screen.
    /// </summary>
    private float Offset;
    private bool ShowZombies;
    private bool Done;
    private int current;
    private float timer;
    private float HorizontalSpeed;
    private Vector3 SwipePreviousTouch;
    private bool LoadLevel;

    public virtual void Start()
    {
        Offset = Screen.height;
        if (audio != null)
            audio.volume = PlayerPrefs.GetFloat("MusicVolume") * 0.8f;
    }

    public virtual void Update()
    {
        // Shrinking by 10% a frame eases the panels up (1000, 900, 810 px). After Back it grows by
        // three screen heights per second instead.
        if (!LoadLevel) Offset *= 0.9f;
        else Offset += Screen.height * Time.deltaTime * 3;
        if (ShowZombies) Scrolling(Zombies);
        else Scrolling(Characters);
    }

    public virtual void Scrolling(GameObject[] array)
    {
        int i = 0;
        foreach (Touch j in Input.touches)
            if (j.phase != TouchPhase.Ended && j.phase != TouchPhase.Canceled) {
                i++;
            }
        // A zero vector marks that no touch was recorded last frame, so no speed is taken on the
        // first frame of a touch.
        if (SwipePreviousTouch != new Vector3(0, 0, 0) && !Done)
            HorizontalSpeed = Input.touches[0].position.x - SwipePreviousTouch.x;
        // A move of more than 2 px in one frame counts as a swipe. Rightward steps forward,
        // leftward steps back, clamped to the array bounds. Done blocks further swipes until every
        // finger lifts, and timer > 1 waits for the previous slide to finish.
        if (HorizontalSpeed > 2 && !Done && timer > 1) {
            Done = true;
            HorizontalSpeed = 0;
            current = (int)transform.position.x;
            timer = 0;
            CurrentChar++;
            if (CurrentChar >= array.Length)
                CurrentChar = array.Length - 1;
        }
        if (HorizontalSpeed < -2 && !Done && timer > 1) {
            Done = true;
            HorizontalSpeed = 0;
            current = (int)transform.position.x;
            timer = 0;
            CurrentChar--;
            if (CurrentChar < 0)
                CurrentChar = 0;
        }
        // Lerp clamps its factor to 0..1, so the slide from current to the target x takes half a
        // second and then holds.
        timer += Time.deltaTime * 2;
        transform.position = new Vector3(Mathf.Lerp(current, array[CurrentChar].transform.position.x, timer), transform.position.y, transform.position.z);
        if (i > 0)
            SwipePreviousTouch = Input.touches[0].position;
        else {
            // All fingers lifted, so the next swipe is allowed and the previous-touch marker is
            // cleared.
            Done = false;
            SwipePreviousTouch = new Vector3(0, 0, 0);
        }
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, Screen.height * 0.5f + Offset, Screen.width, Screen.height * 0.5f), Textures[0]);
        GUI.DrawTexture(new Rect(0, Screen.height * 0.875f + Offset, Screen.width * 0.5f, Screen.height * 0.1f), Textures[1]);
        GUI.DrawTexture(new Rect(Screen.width * 0.5f, Screen.height * 0.875f + Offset, Screen.width * 0.5f, Screen.height * 0.1f), Textures[2]);
        if (ShowZombies) {
            Standard.alignment = TextAnchor.UpperCenter;
            // Screen.width is an int, so this is integer division: a 1080 px wide screen gives
            // size 72, and 1080 / 22 gives 49.
            Standard.fontSize = Mathf.RoundToInt(Screen.width / 15);
            GUI.DrawTexture(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.525f, Screen.width * 0.9f, Screen.height * 0.1f), Textures[3]);
            // ZombieTitle and ZombieDescript are indexed by CurrentChar, so they need at least as
            // many entries as Zombies.
            GUI.Label(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.55f, Screen.width * 0.9f, Screen.height * 1), ZombieTitle[CurrentChar], Standard);
            Standard.alignment = TextAnchor.UpperLeft;
            Standard.fontSize = Mathf.RoundToInt(Screen.width / 22);
            GUI.DrawTexture(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.6f, Screen.width * 0.9f, Screen.height * 0.25f), Textures[3]);
            GUI.Label(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.63f, Screen.width * 0.9f, Screen.height * 0.25f), ZombieDescript[CurrentChar], Standard);
        } else {
            Standard.alignment = TextAnchor.UpperCenter;
            Standard.fontSize = Mathf.RoundToInt(Screen.width / 15);
            GUI.DrawTexture(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.525f, Screen.width * 0.9f, Screen.height * 0.1f), Textures[3]);
            GUI.Label(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.55f, Screen.width * 0.9f, Screen.height * 0.1f), CharTitle[CurrentChar], Standard);
            Standard.alignment = TextAnchor.UpperLeft;
            Standard.fontSize = Mathf.RoundToInt(Screen.width / 22);
            GUI.DrawTexture(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.6f, Screen.width * 0.9f, Screen.height * 0.25f), Textures[3]);
            GUI.Label(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.63f, Screen.width * 0.9f, Screen.height * 0.25f), CharDescript[CurrentChar], Standard);
        }
        Standard.alignment = TextAnchor.MiddleCenter;
        Standard.fontSize = Mathf.RoundToInt(Screen.width / 15);
        // The label text comes from Back, indexed by the saved "Language" preference.
        if (GUI.Button(new Rect(Screen.width * 0.05f, Offset + Screen.height * 0.85f, Screen.width * 0.4f, Screen.height * 0.15f), System.String.Empty + Back[PlayerPrefs.GetInt("Language")], Standard))
            LoadLevel = true;
        if (!ShowZombies) {
            Standard.alignment = TextAnchor.MiddleCenter;
            if (GUI.Button(new Rect(Screen.width * 0.5f, Offset + Screen.height * 0.85f, Screen.width * 0.5f, Screen.height * 0.15f), "Zombies", Standard)) {
                // CurrentChar is reset because the two arrays may differ in length.
                ShowZombies = !ShowZombies;
                CurrentChar = 0;
            }
        } else {
            Standard.alignment = TextAnchor.MiddleCenter;
            if (GUI.Button(new Rect(Screen.width * 0.55f, Offset + Screen.height * 0.85f, Screen.width * 0.4f, Screen.height * 0.15f), "Players", Standard)) {
                ShowZombies = !ShowZombies;
                CurrentChar = 0;
            }
        }

        // The load waits until the panels have slid past the screen bottom. Disabling stops
        // further Update and OnGUI calls before the component is gone.
        if (LoadLevel && !(Offset <= Screen.height)) {
            LoadingScript clone = (LoadingScript)Instantiate(LoadingAnimation, transform.position, transform.rotation);
            clone.Level = "MainMenu";
            Destroy(this);
            enabled = false;
        }
    }
}
