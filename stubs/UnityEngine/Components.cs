// Stand-in for Unity's built-in components and assets that the game uses: rendering (Renderer,
// Material, Camera, TextMesh, lights, lightmaps), plain box physics (colliders, rigidbodies,
// Physics.SphereCast), audio, animation and particles. They keep their state; nothing is drawn
// or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class Mesh : Object
	{
		// A blank quad.
		Vector3[] m_vertices = { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh { name = name }); } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy()
		{
			Material m = new Material { name = name, mainTexture = mainTexture, mainTextureOffset = mainTextureOffset };
			foreach (KeyValuePair<string, Color> kv in colors) m.colors[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		internal bool m_enabled = true;
		Material m_shared;
		bool m_instanced;
		// The size of the blank mesh, in local units (see Placeholders).
		internal Vector3 artSize = Vector3.one;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public int lightmapIndex { get; set; }

		public Material sharedMaterial { get { return m_shared ?? (m_shared = new Material { name = name }); } }

		// As in Unity, the first read gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if (!m_instanced) { m_shared = sharedMaterial.Copy(); m_instanced = true; }
				return m_shared;
			}
			set { m_shared = value; m_instanced = true; }
		}

		public bool isVisible { get { return Host.IsVisible(this); } }

		// A clone shares the material until it asks for its own.
		internal void Uninstance() { m_instanced = false; }

		internal void Bounds(out Vector3 center, out Vector3 extents)
		{
			center = transform.position;
			extents = Physics.RotatedExtents(transform.rotation, Vector3.Scale(Physics.Abs(transform.lossyScale), artSize * 0.5f));
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		// A perspective camera with Unity's defaults; the screen is Screen.width x Screen.height.
		internal float fieldOfView = 60, nearClip = 0.3f, farClip = 1000;

		public Color backgroundColor { get; set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.Objects())
				{
					if (!g.CompareTag("MainCamera") || !g.activeInHierarchy) continue;
					Camera c = (Camera)g.GetComponent(typeof(Camera));
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		// The inverse of ScreenPointToRay: z is the distance in front of the camera.
		internal Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (local.z <= 1e-5f) return new Vector3(-1, -1, local.z);
			return new Vector3(Screen.width * 0.5f + local.x / local.z * Focal, Screen.height * 0.5f + local.y / local.z * Focal, local.z);
		}

		// Frustum culling of a box: it is unseen only when all its corners are beyond one plane.
		internal bool Sees(Vector3 center, Vector3 extents)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			float tanY = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float tanX = tanY * Screen.width / Screen.height;
			int[] outside = new int[6];
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z);
				Vector3 p = inv * (corner - transform.position);
				if (p.z < nearClip) outside[0]++;
				if (p.z > farClip) outside[1]++;
				if (p.x > p.z * tanX) outside[2]++;
				if (p.x < -p.z * tanX) outside[3]++;
				if (p.y > p.z * tanY) outside[4]++;
				if (p.y < -p.z * tanY) outside[5]++;
			}
			foreach (int n in outside) if (n == 8) return false;
			return true;
		}
	}

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		static LightmapData[] m_lightmaps = new LightmapData[0];

		// Unity hands out a copy of the array, so changes are written back by setting it.
		public static LightmapData[] lightmaps { get { return (LightmapData[])m_lightmaps.Clone(); } set { m_lightmaps = (LightmapData[])value.Clone(); } }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; }
		public bool enableEmission { get; set; }
		internal bool playing;
		internal int emitted;

		public void Play() { playing = true; }
		public void Emit(int count) { emitted += count; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float pitch { get; set; }
		public float volume { get; set; }
		internal bool playing;
		internal AudioClip lastOneShot;

		public AudioSource() { pitch = 1; volume = 1; }

		// A blank clip never ends by itself: it plays until stopped or paused.
		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class AnimationState
	{
		public float speed { get; set; }
		public float normalizedTime { get; set; }
		public float time { set { normalizedTime = value; } }
		internal AnimationClip clip;

		public AnimationState() { speed = 1; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;

		// Blank art holds every clip that is asked for, so an unknown name gives a new state.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }
		public void CrossFade(string animation, float fadeLength) { this[animation].normalizedTime = 0; playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
		public void Play() { if (playing == null) foreach (string n in states.Keys) { playing = n; break; } }
		public void Stop() { playing = null; }
		public void Rewind(string name) { this[name].normalizedTime = 0; }

		// A blank clip lasts a second and plays once: its time runs at its speed, then it stops.
		internal void Step(float dt)
		{
			if (playing == null || !enabled) return;
			AnimationState s = this[playing];
			s.normalizedTime += s.speed * dt;
			if (s.normalizedTime >= 1) playing = null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public static int StringToHash(string name) { return name.GetHashCode(); }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }
		public int layerCount { get { return 1; } }
		public float speed { get; set; }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; }
		public float maxAngularVelocity { get; set; }
		internal Vector3 velocity;

		public Rigidbody() { useGravity = true; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime; }
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }

		// Moves a non-kinematic body by its velocity, with gravity when it uses it; a kinematic one
		// is moved by its transform alone and keeps no velocity for when it is let go.
		internal void Step(float dt)
		{
			if (isKinematic) { velocity = Vector3.zero; return; }
			if (useGravity) velocity += new Vector3(0, -9.81f * dt, 0);
			transform.position = transform.position + velocity * dt;
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }

		internal virtual void WorldBox(out Vector3 center, out Vector3 extents)
		{
			center = transform.position;
			extents = Vector3.zero;
		}

		internal bool Live { get { return m_enabled && !destroyed && gameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!Live) return false;
			Vector3 c, e;
			WorldBox(out c, out e);
			float t;
			if (!Physics.RayBox(ray, c, e, maxDistance, out t)) return false;
			hitInfo.distance = t;
			hitInfo.point = ray.origin + ray.direction * t;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider() { size = Vector3.one; }

		internal override void WorldBox(out Vector3 c, out Vector3 extents)
		{
			c = transform.TransformPoint(center);
			extents = Physics.RotatedExtents(transform.rotation, Vector3.Scale(Physics.Abs(transform.lossyScale), size * 0.5f));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; }

		public SphereCollider() { radius = 0.5f; }

		internal override void WorldBox(out Vector3 c, out Vector3 extents)
		{
			Vector3 s = Physics.Abs(transform.lossyScale);
			float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
			c = transform.position;
			extents = new Vector3(r, r, r);
		}
	}

	public static class Physics
	{
		// A sphere swept along the ray hits a collider's box grown by the radius. As in Unity, a
		// collider the sphere already overlaps at the start is not reported.
		public static bool SphereCast(Ray ray, float radius, float distance, int layerMask)
		{
			foreach (Collider col in Host.LiveColliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Vector3 c, e;
				col.WorldBox(out c, out e);
				e = e + new Vector3(radius, radius, radius);
				float t;
				if (RayBox(ray, c, e, distance, out t) && !Inside(ray.origin, c, e)) return true;
			}
			return false;
		}

		internal static bool Inside(Vector3 p, Vector3 c, Vector3 e)
		{
			return Math.Abs(p.x - c.x) <= e.x && Math.Abs(p.y - c.y) <= e.y && Math.Abs(p.z - c.z) <= e.z;
		}

		internal static bool Overlap(Vector3 c1, Vector3 e1, Vector3 c2, Vector3 e2)
		{
			return Math.Abs(c1.x - c2.x) <= e1.x + e2.x && Math.Abs(c1.y - c2.y) <= e1.y + e2.y && Math.Abs(c1.z - c2.z) <= e1.z + e2.z;
		}

		// Slab test of a ray against an axis-aligned box; t is the distance to the entry point.
		internal static bool RayBox(Ray ray, Vector3 c, Vector3 e, float maxDistance, out float t)
		{
			float tMin = 0, tMax = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z };
			float[] hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) { t = 0; return false; }
			}
			t = tMin;
			return true;
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// The half-size of the axis-aligned box around a rotated box.
		internal static Vector3 RotatedExtents(Quaternion q, Vector3 e)
		{
			Vector3 ax = Abs(q * Vector3.right), ay = Abs(q * Vector3.up), az = Abs(q * Vector3.forward);
			return ax * e.x + ay * e.y + az * e.z;
		}
	}
}
