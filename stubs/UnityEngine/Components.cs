// Stand-in for Unity 4's built-in components and assets: Camera, Animator, Animation, AudioSource, ParticleSystem,
// Renderer, Material, colliders, Light and Physics. Unity itself cannot be had here: nothing is drawn or heard,
// each component keeps the values the scripts give it, the camera projects points and colliders answer queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is not kept in this stub; Unity's texture would have this width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		internal Material Copy() => (Material)CloneShallow();
	}

	public class Camera : Behaviour
	{
		public Rect pixelRect { get; set; } = new Rect(0, 0, Screen.width, Screen.height);
		public float fieldOfView { get; set; } = 60;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (g.GetComponent(typeof(Camera)) is Camera c && c.enabled && (first == null || g.shownAt < first.go.shownAt)) first = c;
				return first;
			}
		}

		float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => pixelRect.height == 0 ? 1 : pixelRect.width / pixelRect.height;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = transform.rotation.Inverse * (position - transform.position);
			if (Math.Abs(v.z) < 1e-6f) v.z = 1e-6f;
			float nx = v.x / (v.z * TanHalf * Aspect), ny = v.y / (v.z * TanHalf);
			return new Vector3(pixelRect.x + (nx + 1) / 2 * pixelRect.width, pixelRect.y + (ny + 1) / 2 * pixelRect.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = (position.x - pixelRect.x) / pixelRect.width * 2 - 1, ny = (position.y - pixelRect.y) / pixelRect.height * 2 - 1;
			var v = new Vector3(nx * position.z * TanHalf * Aspect, ny * position.z * TanHalf, position.z);
			return transform.position + transform.rotation * v;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = (position.x - pixelRect.x) / pixelRect.width * 2 - 1, ny = (position.y - pixelRect.y) / pixelRect.height * 2 - 1;
			return new Ray(transform.position, transform.rotation * new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1));
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		/// <summary>
		/// Nothing is heard in this stub; Unity plays the clip here, and with PlayOneShot plays the
		/// given clip.
		/// </summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip current;

		public AnimationClip clip => current ??= new AnimationClip();
		/// <summary>
		/// Any name gets a state, made on first use, unlike Unity, which gives null for a name that
		/// has no clip.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

		/// <summary>
		/// This stub always returns true and only records the name, where Unity returns false when
		/// that animation cannot be played.
		/// </summary>
		public bool Play(string animation)
		{
			current = new AnimationClip { name = animation };
			return true;
		}

		internal override void OnCloned() => states = new Dictionary<string, AnimationState>();
	}

	public struct AnimatorStateInfo
	{
		// There is no animation controller here, so no state is ever current.
		public bool IsName(string name) => false;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();

		internal override void OnCloned() => parameters = new Dictionary<string, object>(parameters);
	}

	public class ParticleSystem : Component
	{
		const int MaxParticles = 1000;
		List<Particle> particles = new List<Particle>();

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
			public float size { get; set; }
		}

		public int particleCount => particles.Count;

		/// <summary>
		/// Particles start at the object with zero velocity, lifetime 5 and size 1, and they are
		/// never moved or aged. Unity instead simulates them from the system's settings.
		/// </summary>
		public void Emit(int count)
		{
			for (int i = 0; i < count && particles.Count < MaxParticles; i++)
				particles.Add(new Particle { position = transform.position, lifetime = 5, startLifetime = 5, size = 1 });
		}

		public int GetParticles(Particle[] target)
		{
			int n = Math.Min(target.Length, particles.Count);
			particles.CopyTo(0, target, 0, n);
			return n;
		}

		public void SetParticles(Particle[] source, int size)
		{
			particles = new List<Particle>(source);
			if (size < particles.Count) particles.RemoveRange(size, particles.Count - size);
		}

		internal override void OnCloned() => particles = new List<Particle>();
	}

	public class Renderer : Component
	{
		bool ownMaterial;
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; }
		public Material[] materials { get; set; } = { new Material() };

		// Like Unity's, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (materials.Length == 0) materials = new[] { new Material() };
				if (!ownMaterial) { materials[0] = materials[0].Copy(); ownMaterial = true; }
				return materials[0];
			}
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; ownMaterial = true; }
		}

		internal override void OnCloned() => ownMaterial = false;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	// An axis-aligned box around the object: its center and size, scaled and turned with it.
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
		public Vector3 center { get; set; }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Quaternion r = transform.rotation;
			Vector3 c = transform.position + r * new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			min = max = c;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1);
				Vector3 p = c + r * new Vector3(corner.x * size.x * s.x / 2, corner.y * size.y * s.y / 2, corner.z * size.z * s.z / 2);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class Light : Behaviour { }

	public static class Physics
	{
		static IEnumerable<BoxCollider> Colliders()
		{
			foreach (Object o in Live.FindAll(typeof(BoxCollider)))
				if (o is BoxCollider b && b.enabled) yield return b;
		}

		/// <summary>
		/// Only enabled BoxColliders count here, each tested by its axis-aligned bounds; Unity
		/// tests every collider type by its true shape.
		/// </summary>
		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (BoxCollider b in Colliders())
			{
				b.Bounds(out Vector3 min, out Vector3 max);
				float dx = Math.Max(0, Math.Max(min.x - position.x, position.x - max.x));
				float dy = Math.Max(0, Math.Max(min.y - position.y, position.y - max.y));
				float dz = Math.Max(0, Math.Max(min.z - position.z, position.z - max.z));
				if (dx * dx + dy * dy + dz * dz <= radius * radius) return true;
			}
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Cast(origin, direction, out hitInfo) != null;

		// The nearest collider the ray enters (one that holds the origin is not hit, as in Unity).
		internal static Collider Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			Collider best = null;
			float bestT = float.MaxValue;
			foreach (BoxCollider b in Colliders())
			{
				b.Bounds(out Vector3 min, out Vector3 max);
				float enter = 0, exit = float.MaxValue;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					if (enter > exit) miss = true;
				}
				if (miss || inside || enter >= bestT) continue;
				best = b;
				bestT = enter;
			}
			// Only the distance is filled in, where Unity's hit also gives the point, the normal
			// and the collider.
			if (best != null) hitInfo.distance = bestT;
			return best;
		}
	}
}
