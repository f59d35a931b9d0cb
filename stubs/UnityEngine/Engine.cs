// Stand-in for the Unity 4 player loop. Unity itself cannot be had here: this runs the scripts the way Unity's
// player does (Awake, Start, Update, coroutines, Invoke, LateUpdate, OnGUI, OnMouseDown, destruction, scene loads),
// one fixed 1/30 s frame at a time, and draws nothing. `Engine` is the host's side: the player (player/) and the
// tests load scenes, feed input and read back what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, scaled by timeScale, unlike Unity, where a frame
		/// takes the real time it took.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Where Debug.Log lines, opened addresses, script exceptions and scene loads are printed.</summary>
		public static Action<string> Print = Console.WriteLine;
		/// <summary>Builds the named scene's objects (called inside a load); false when there is no such scene.</summary>
		public static Func<string, bool> BuildScene;
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every exception a script threw, as Unity would have logged it.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>What the GUI drew in the last frame.</summary>
		public static List<GuiItem> Gui { get; private set; } = new List<GuiItem>();

		public static void Reset(int seed = 1)
		{
			Live.Unload();
			Live.frame = 0;
			Live.ticks = Live.realFrames = 0;
			Live.timeScale = 1;
			Live.levelName = "";
			Live.levelLoadTime = 0;
			Random.rng = new System.Random(seed);
			PlayerPrefs.data.Clear();
			Input.Clear();
			Gui = new List<GuiItem>();
			Errors.Clear();
			QuitRequested = false;
		}

		/// <summary>Loads a scene at once (the game's own loads happen at the end of the frame that asks).</summary>
		public static void LoadLevel(string name) => Live.Load(name);

		/// <summary>Marks a root object as a prefab: it is never in the scene, never woken or started.</summary>
		public static GameObject Prefab(GameObject root) { root.isPrefab = true; return root; }

		public static void Frame()
		{
			Live.RunFrame();
			Gui = Live.gui;
			Input.Clear();
		}

		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		// Input, in GUI points (origin top-left, as `screen` prints them).
		public static void Tap(float x, float y)
		{
			var p = new Vector2(x, Screen.height - y);
			Input.Set(new[] { new Touch(p, TouchPhase.Began) });
			Input.press = new Vector2(x, y);
			Frame();
			Input.Set(new[] { new Touch(p, TouchPhase.Ended) });
			Input.press = Input.release = new Vector2(x, y);
			Input.tap = true;
			Frame();
		}

		public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.5f)
		{
			int n = Math.Max(2, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i <= n; i++)
			{
				float t = (float)i / n;
				var p = new Vector2(x1 + (x2 - x1) * t, Screen.height - (y1 + (y2 - y1) * t));
				Input.Set(new[] { new Touch(p, i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : TouchPhase.Moved) });
				Input.press = new Vector2(x1, y1);
				if (i == n) Input.release = new Vector2(x2, y2);
				Frame();
			}
		}

		public static void Pinch(float d)
		{
			const int n = 15;
			float cx = Screen.width / 2f, cy = Screen.height / 2f;
			for (int i = 0; i <= n; i++)
			{
				float half = 100 + d / 2 * i / n;
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : TouchPhase.Moved;
				Input.Set(new[] { new Touch(new Vector2(cx - half, cy), phase), new Touch(new Vector2(cx + half, cy), phase) });
				Frame();
			}
		}

		public static void Key(string name)
		{
			KeyCode k = Input.KeyByName(name);
			Input.down.Add(k);
			Input.held.Add(k);
			Frame();
			Input.held.Remove(k);
			Input.up.Add(k);
			Frame();
		}

		public static void Scroll(float amount)
		{
			Input.scroll = amount;
			Frame();
		}

		/// <summary>Taps the middle of the button drawn last frame with this text.</summary>
		public static bool Press(string text)
		{
			GuiItem b = Gui.LastOrDefault(i => i.Kind == "button" && i.Text == text);
			if (b == null) return false;
			Tap(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
			return true;
		}

		public static List<GameObject> Objects(string tag = null) =>
			Live.objects.Where(g => g.InScene && g.ActiveInHierarchy && (tag == null || g.tag == tag)).ToList();

		public static string Describe(GameObject g)
		{
			Vector3 p = g.transform.position;
			var parts = g.components.Where(c => !c.destroyed && !(c is Transform) && (!(c is Behaviour b) || b.enabled)).Select(c => c.GetType().Name);
			return $"{g.name} [{g.tag}] ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {string.Join(" ", parts)}";
		}

		public static IEnumerable<string> PrefLines() =>
			PlayerPrefs.data.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));

		public static void LoadPrefs(string path)
		{
			PlayerPrefs.data.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f.Length < 3) continue;
				string value = string.Join("\t", f.Skip(2));
				PlayerPrefs.data[f[0]] = f[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
					: f[1] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		public static void SavePrefs(string path) => File.WriteAllLines(path, PrefLines());
	}

	public sealed class GuiItem
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public override string ToString() => $"{Kind} {Rect} \"{Text}\"";
	}

	// The scene's objects and the frame loop.
	internal static class Live
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static int frame;
		internal static double ticks, realFrames;
		internal static float timeScale = 1, levelLoadTime;
		internal static string levelName = "", pendingLoad;
		internal static List<GuiItem> gui = new List<GuiItem>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Game time counts scaled frames at 30 per second, rounded to whole frames at full speed,
		/// where Unity's Time.time follows the clock.
		/// </summary>
		internal static float time => (float)(ticks / 30.0);
		internal static float deltaTime => Engine.FrameTime * timeScale;

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject d in Tree(c.go)) yield return d;
		}

		internal static List<Object> FindAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.InScene || !g.ActiveInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				else foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		internal static Type FindScriptType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}

		internal static bool Call(MonoBehaviour b, string name) => Call(b, name, out _);

		static bool Call(MonoBehaviour b, string name, out object result)
		{
			result = null;
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try { result = m.Invoke(b, null); }
			catch (TargetInvocationException e) { Report(b, e.InnerException); }
			return true;
		}

		internal static void Report(MonoBehaviour b, Exception e)
		{
			string line = $"exception in {b.GetType().Name} on {b.go?.name}: {e.GetType().Name}: {e.Message}";
			Engine.Errors.Add(line + "\n" + e.StackTrace);
			Engine.Print(line);
		}

		internal static void Awake(MonoBehaviour m)
		{
			if (m.awoken || m.destroyed) return;
			m.awoken = true;
			Call(m, "Awake");
		}

		internal static void AwakeTree(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToArray())
				if (g.ActiveInHierarchy) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m) Awake(m);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.InScene || !g.ActiveInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) yield return m;
			}
		}

		internal static void RunFrame()
		{
			frame++;
			ticks += timeScale;
			if (timeScale == 1f) ticks = Math.Round(ticks);
			realFrames++;
			gui = new List<GuiItem>();
			GUI.taken = false;

			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour m in Behaviours())
				{
					if (m.started || !m.enabled || !m.awoken || !m.go.ActiveInHierarchy) continue;
					m.started = any = true;
					if (Call(m, "Start", out object r) && r is IEnumerator routine) m.StartCoroutine(routine);
				}
				if (!any) break;
			}
			Phase("Update");
			foreach (MonoBehaviour m in Behaviours())
			{
				m.routines.RemoveAll(r => r.done);
				foreach (Routine r in m.routines.ToArray())
					if (!m.destroyed && m.go.ActiveInHierarchy && !r.done && r.Ready) r.Step();
			}
			foreach (MonoBehaviour m in Behaviours())
				foreach (Invocation inv in m.invokes.ToArray())
					if (!m.destroyed && time >= inv.next)
					{
						Call(m, inv.method);
						if (inv.rate > 0) inv.next += inv.rate; else m.invokes.Remove(inv);
					}
			Phase("LateUpdate");
			foreach (MonoBehaviour m in Behaviours())
			{
				if (!m.enabled || !m.started || m.destroyed || !m.go.ActiveInHierarchy) continue;
				GUI.color = Color.white;
				// OnGUI runs once per frame here; Unity calls it once for each GUI event, layout
				// and repaint included.
				Call(m, "OnGUI");
			}
			// OnMouseDown fires in the frame a tap ends, and not when a GUI control took the tap.
			// Unity calls it when the press begins, whatever the GUI did.
			if (Input.tap && !GUI.taken) MouseDown(Input.release.Value);

			float now = time;
			foreach (var d in doomed.ToArray())
				if (d.at <= now) { doomed.Remove(d); Kill(d.obj); }
			if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; Load(n); }
		}

		static void Phase(string name)
		{
			foreach (MonoBehaviour m in Behaviours())
				if (m.enabled && m.started && !m.destroyed && m.go.ActiveInHierarchy) Call(m, name);
		}

		// A tap that no GUI control took goes to the first collider under it, as OnMouseDown.
		static void MouseDown(Vector2 guiPoint)
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Ray ray = cam.ScreenPointToRay(new Vector3(guiPoint.x, Screen.height - guiPoint.y, 0));
			Collider hit = Physics.Cast(ray.origin, ray.direction, out _);
			if (hit == null) return;
			foreach (Component c in hit.go.components.ToArray())
				if (c is MonoBehaviour m && m.enabled && m.started) Call(m, "OnMouseDown");
		}

		internal static void Load(string name)
		{
			Unload();
			levelName = name;
			levelLoadTime = time;
			building = true;
			bool built;
			try { built = Engine.BuildScene != null && Engine.BuildScene(name); }
			finally { building = false; }
			if (!built) { Engine.Print("no scene named " + name); return; }
			foreach (GameObject g in objects.ToArray())
				if (g.InScene && g.transform.parentT == null) AwakeTree(g);
			Engine.Print("loaded " + name);
		}

		internal static void Unload()
		{
			// Every object goes, with no exception for objects kept across loads by
			// DontDestroyOnLoad, and no OnDisable or OnDestroy is called, unlike Unity.
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects = new List<GameObject>();
			doomed.Clear();
			pendingLoad = null;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			doomed.Add((obj, time + delay));
		}

		/// <summary>
		/// Objects destroyed here get no OnDisable or OnDestroy call, where Unity calls both.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (GameObject d in Tree(g).ToArray())
				{
					d.destroyed = true;
					foreach (Component c in d.components) c.destroyed = true;
					objects.Remove(d);
				}
				g.transform.parentT?.children.Remove(g.transform);
			}
			else if (obj is Transform t) Kill(t.go);
			else
			{
				obj.destroyed = true;
				if (obj is Component c) c.go.components.Remove(c);
			}
		}

		// Copies a tree of objects; fields of the copies that point into the original tree point at the copies.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original is GameObject og ? og : ((Component)original).go;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (Object o in map.Values.ToArray()) if (o is Component c && !(c is Transform)) Remap(c, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (copy.ActiveInHierarchy) AwakeTree(copy);
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = g;
			var t = new Transform { localPosition = src.transform.localPosition, localRotation = src.transform.localRotation, localScale = src.transform.localScale };
			g.Attach(t);
			map[src.transform] = t;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// Every field, private ones included, is copied shallowly here, so lists and other
				// references that are not Objects stay shared with the original unless OnCloned
				// replaces them. Unity copies only serialized fields, and copies those by value.
				var k = (Component)c.CloneShallow();
				k.OnCloned();
				g.Attach(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children) Copy(child.go, t, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is System.Array a && f.FieldType.IsArray)
					{
						var copy = (System.Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
				}
		}
	}
}
