// Stand-in for Unity 4's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// coroutines and Invoke. Unity itself cannot be had here; the frame loop that drives these is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName ?? ""; set => objectName = value; }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object o) => !(o == null);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Live.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) => Live.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Live.Destroy(obj, t);
		public static void DestroyObject(Object obj) => Live.Destroy(obj, 0);

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Live.FindAll(type)) return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Live.FindAll(type);
			var array = (Object[])System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array[i] = found[i];
			return array;
		}

		internal Object CloneShallow() => (Object)MemberwiseClone();
		internal virtual void OnCloned() { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		string objectTag = "Untagged";
		// When it was made or last switched on: Unity lists cameras in the order they were enabled (Camera.main).
		static long shownCount;
		internal long shownAt = ++shownCount;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Live.objects.Add(this);
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			if (register) Live.objects.Add(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when a tag is set that is not
		/// defined in the project.
		/// </summary>
		public string tag { get => objectTag; set => objectTag = value; }
		public int layer { get; set; }

		internal GameObject Root { get { Transform t = transform; while (t.parentT != null) t = t.parentT; return t.go; } }
		internal bool InScene => !destroyed && !Root.isPrefab;
		internal bool ActiveInHierarchy
		{
			get { for (Transform t = transform; t != null; t = t.parentT) if (!t.go.activeSelf) return false; return true; }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (!InScene) return;
			if (value) foreach (GameObject g in Live.Tree(this)) g.shownAt = ++shownCount;
			if (value) Live.AwakeTree(this);
			else foreach (GameObject g in Live.Tree(this)) foreach (Component c in g.components) if (c is MonoBehaviour m) m.routines.Clear();
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && Live.Call(m, methodName)) received = true;
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			Serializer.FillDefaults(c);
			Attach(c);
			if (c is MonoBehaviour m && InScene && ActiveInHierarchy && !Live.building) Live.Awake(m);
			return c;
		}

		public Component AddComponent(string className) => AddComponent(Live.FindScriptType(className));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject g in Live.Tree(this))
				if (g.ActiveInHierarchy) { Component c = g.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			foreach (GameObject g in Live.Tree(this))
				if (g.ActiveInHierarchy) foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		/// <summary>
		/// A tag that is not defined simply finds nothing in this stub, whereas Unity throws an
		/// exception for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Live.objects) if (g.tag == tag && g.InScene && g.ActiveInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject g in Live.objects) if (g.tag == tag && g.InScene && g.ActiveInHierarchy) found.Add(g);
			return found.ToArray();
		}

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public ParticleSystem particleSystem => (ParticleSystem)GetComponent(typeof(ParticleSystem));
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public ParticleSystem particleSystem => (ParticleSystem)GetComponent(typeof(ParticleSystem));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Camera camera => (Camera)GetComponent(typeof(Camera));
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled only stores the flag here; Unity also sends OnEnable or OnDisable to the
		/// behaviour when the value changes.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();
		internal List<Invocation> invokes = new List<Invocation>();

		public MonoBehaviour() { }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Routine(this, routine);
			r.Step();
			if (!r.done) routines.Add(r);
			return new Coroutine(r);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add(new Invocation { method = methodName, next = Time.time + time, rate = repeatRate });

		internal override void OnCloned()
		{
			awoken = started = false;
			routines = new List<Routine>();
			invokes = new List<Invocation>();
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Routine routine;
		internal Coroutine(Routine r) { routine = r; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal sealed class Invocation
	{
		public string method;
		public float next, rate;
	}

	// A running coroutine: nested IEnumerators run as a stack; it waits a frame, some seconds or another coroutine.
	internal sealed class Routine
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		float waitUntil = -1;
		Routine waitFor;
		int steppedFrame = -1;

		public Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; stack.Push(body); }

		public bool Ready => waitFor != null ? waitFor.done : waitUntil >= 0 ? Time.time >= waitUntil : steppedFrame < Live.frame;

		public void Step()
		{
			steppedFrame = Live.frame;
			waitUntil = -1;
			waitFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Live.Report(owner, e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) waitFor = c.routine;
				return;
			}
			done = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1, 1, 1);

		internal Transform() { }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }

		internal Vector3 lossyScale
		{
			get { Vector3 s = localScl; for (Transform p = parentT; p != null; p = p.parentT) s = new Vector3(s.x * p.localScl.x, s.y * p.localScl.y, s.z * p.localScl.z); return s; }
		}

		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPos;
				Vector3 s = parentT.lossyScale;
				return parentT.position + parentT.rotation * new Vector3(localPos.x * s.x, localPos.y * s.y, localPos.z * s.z);
			}
			set
			{
				if (parentT == null) { localPos = value; return; }
				Vector3 s = parentT.lossyScale;
				Vector3 v = parentT.rotation.Inverse * (value - parentT.position);
				localPos = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Quaternion rotation
		{
			get => parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot);
			set => localRot = parentT == null ? value : Quaternion.Mul(parentT.rotation.Inverse, value);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			if (Vector3.Distance(worldPosition, position) > 1e-6f) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public void Rotate(Vector3 eulers) => localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulers));
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = Quaternion.Mul(q, rotation);
		}

		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	// Unity's serializer never leaves a public array, string or serializable class field null.
	internal static class Serializer
	{
		public static void FillDefaults(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Only arrays, strings and GUIStyle fields are filled here; List fields and other
				// serializable class fields stay null, whereas Unity's serializer creates
				// instances for them too.
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(c, System.Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(string)) f.SetValue(c, "");
				else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			}
		}
	}
}
