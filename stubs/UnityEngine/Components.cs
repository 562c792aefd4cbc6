// Stand-in for the Unity engine: plain physics (world-aligned boxes), cameras, GUI elements,
// renderers, animation and audio. Nothing is drawn or heard: what would show or play is kept in
// fields that the host can read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type type) { }
	}

	/// <summary>
	/// A world-aligned box: the transform's position plus center, around the box of size times the
	/// scale turned by the rotation.
	/// </summary>
	public class Collider : Component
	{
		internal int id;
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, Size()) / 2;
			Vector3 r = transform.rotation * new Vector3(s.x, 0, 0), u = transform.rotation * new Vector3(0, s.y, 0), f = transform.rotation * new Vector3(0, 0, s.z);
			Vector3 half = new Vector3(System.Math.Abs(r.x) + System.Math.Abs(u.x) + System.Math.Abs(f.x), System.Math.Abs(r.y) + System.Math.Abs(u.y) + System.Math.Abs(f.y), System.Math.Abs(r.z) + System.Math.Abs(u.z) + System.Math.Abs(f.z));
			Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale);
			min = c - half;
			max = c + half;
		}

		internal bool Overlaps(Collider other, Vector3 offset)
		{
			Vector3 a0, a1, b0, b1;
			Box(out a0, out a1);
			other.Box(out b0, out b1);
			return Overlap(a0 + offset, a1 + offset, b0, b1);
		}

		internal static bool Overlap(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1)
		{
			const float skin = 1e-4f;
			return a0.x < b1.x - skin && b0.x < a1.x - skin && a0.y < b1.y - skin && b0.y < a1.y - skin && a0.z < b1.z - skin && b0.z < a1.z - skin;
		}

		internal virtual Vector3 Size() { return size; }

		internal bool Moves() { return this is CharacterController || GetComponent<Rigidbody>() != null; }
	}

	public class BoxCollider : Collider { }

	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>
	/// A box of radius * 2 by height that moves by Move and stops at solid colliders.
	/// </summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public CollisionFlags collisionFlags;

		internal override Vector3 Size() { return new Vector3(radius * 2, height, radius * 2); }

		/// <summary>
		/// Moves along x and z, then y, each as far as the first solid collider in the way.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			collisionFlags = CollisionFlags.None;
			motion.x = Axis(0, motion.x, CollisionFlags.Sides, CollisionFlags.Sides);
			motion.z = Axis(2, motion.z, CollisionFlags.Sides, CollisionFlags.Sides);
			Axis(1, motion.y, CollisionFlags.Above, CollisionFlags.Below);
			return collisionFlags;
		}

		/// <summary>
		/// Sweeps the box along one axis, so a fast move stops at a thin floor too.
		/// </summary>
		float Axis(int axis, float d, CollisionFlags up, CollisionFlags down)
		{
			if (d == 0) return 0;
			CollisionFlags flag = d > 0 ? up : down;
			Vector3 step = new Vector3(axis == 0 ? d : 0, axis == 1 ? d : 0, axis == 2 ? d : 0);
			Vector3 min, max;
			Box(out min, out max);
			foreach (Collider c in Engine.Colliders()) {
				if (c == this || c.isTrigger || Overlaps(c, Vector3.zero)) continue;
				Vector3 cmin, cmax;
				c.Box(out cmin, out cmax);
				if (!Overlap(d < 0 ? min + step : min, d > 0 ? max + step : max, cmin, cmax)) continue;
				if (d > 0) d = System.Math.Min(d, Get(cmin, axis) - Get(max, axis));
				else d = System.Math.Max(d, Get(cmax, axis) - Get(min, axis));
				collisionFlags |= flag;
				step = new Vector3(axis == 0 ? d : 0, axis == 1 ? d : 0, axis == 2 ? d : 0);
			}
			transform.position = transform.position + step;
			return d;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	/// <summary>
	/// Marks an object that moves for trigger messages; it simulates nothing.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider along the ray within distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in Engine.Colliders()) {
				Vector3 min, max;
				c.Box(out min, out max);
				float near = 0, far = best;
				if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)) continue;
				if (!Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)) continue;
				if (!Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far)) continue;
				if (found && near >= best) continue;
				found = true;
				best = near;
				hitInfo = new RaycastHit { collider = c };
			}
			return found;
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (System.Math.Abs(dir) < 1e-7f) return origin >= min && origin <= max;
			float t0 = (min - origin) / dir, t1 = (max - origin) / dir;
			if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
			near = System.Math.Max(near, t0);
			far = System.Math.Min(far, t1);
			return near <= far;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>
		/// The first enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects) {
					Camera c = go.active ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled && go.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / Screen.width * 2 - 1, vy = position.y / Screen.height * 2 - 1;
			if (orthographic) {
				Vector3 origin = transform.position + transform.right * (vx * orthographicSize * aspect) + transform.up * (vy * orthographicSize);
				return new Ray(origin, transform.forward);
			}
			float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			return new Ray(transform.position, transform.forward + transform.right * (vx * tan * aspect) + transform.up * (vy * tan));
		}

		internal bool Sees(Vector3 point)
		{
			Vector3 p = transform.rotation.inverse * (point - transform.position);
			if (p.z <= 0) return false;
			float h = orthographic ? orthographicSize : p.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			return System.Math.Abs(p.y) <= h && System.Math.Abs(p.x) <= h * aspect;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			if (propertyName == "_Color") this.color = color;
			colors[propertyName] = color;
		}

		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : colors[propertyName]; }

		internal Material Clone()
		{
			Material m = (Material)Copy();
			foreach (KeyValuePair<string, Color> kv in colors) m.colors[kv.Key] = kv.Value;
			return m;
		}
	}

	/// <summary>
	/// material and materials are this renderer's own copies, made at first use, as in Unity.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[] { new Material() };
		bool instanced;

		public Material[] materials
		{
			get
			{
				if (!instanced) {
					instanced = true;
					for (int i = 0; i < shared.Length; i++) shared[i] = shared[i].Clone();
				}
				return shared;
			}
			set { shared = value; instanced = false; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { shared = (Material[])shared.Clone(); shared[0] = value; }
		}

		internal override void OnCloned() { shared = (Material[])shared.Clone(); instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component { }

	/// <summary>
	/// Placed on the screen by its transform: x and y in 0..1 of the screen, its scale a share of
	/// the screen's size, then pixelInset in pixels.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>
		/// Whether an enabled texture on an active object covers the screen point.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			if (!enabled || !gameObject.active) return false;
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			Rect r = new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Font font;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public enum WrapMode { Default, Once, Loop }

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;
	}

	/// <summary>
	/// Clips by name; the host adds them. Playing one stops the others on its layer.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>
		/// host: adds a clip by name.
		/// </summary>
		public void AddClip(string name) { states.Add(new AnimationState { name = name }); }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool Play(string animation)
		{
			AnimationState played = this[animation];
			if (played == null) return false;
			foreach (AnimationState s in states) {
				if (s.layer == played.layer) s.enabled = false;
			}
			played.enabled = true;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			Play(animation);
			return this[animation];
		}

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		internal override void OnCloned()
		{
			List<AnimationState> copy = new List<AnimationState>();
			foreach (AnimationState s in states) copy.Add(new AnimationState { name = s.name, enabled = s.enabled, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode });
			states = copy;
		}
	}

	public class AudioClip : Object { }

	/// <summary>
	/// isPlaying tells whether clip plays; played lists every clip started, in order.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;
		public List<AudioClip> played = new List<AudioClip>();

		public void Play() { isPlaying = true; played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }

		internal override void OnCloned() { played = new List<AudioClip>(); }
	}
}
