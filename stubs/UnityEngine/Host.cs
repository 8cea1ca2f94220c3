// Stand-in for the Unity player's side of the engine (not Unity's API): the scene's objects, the
// frame loop with Unity's messages in Unity's order, coroutines, triggers, destruction at the end
// of the frame. The example and the tests drive the game through it: they step frames, feed
// input, and read what the stand-ins show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 30f;

		/// Where the stand-ins print what a player would see or hear (alerts, ads, billing,
		/// sign-in, store, music).
		public static TextWriter output = Console.Out;
		/// Where MonoBehaviour.print goes.
		public static TextWriter log = TextWriter.Null;
		/// Exceptions thrown by the game's messages; Unity logs them and goes on.
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quitRequested;

		static List<Action> posted = new List<Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Collider> colliders;
		static List<Camera> cameras;

		/// Starts a new, empty scene: PlayerPrefs read from prefsFile, Random seeded, the phone level
		/// with no gamepad, and nothing posted before (a plug-in callback of the last session) left
		/// to run.
		public static void Reset(string prefsFile, int seed)
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			seen.Clear();
			posted.Clear();
			errors.Clear();
			colliders = null;
			cameras = null;
			quitRequested = false;
			Time.time = 0;
			Time.deltaTime = FrameTime;
			Time.frameCount = 0;
			Random.rng = new System.Random(seed);
			Resources.Clear();
			PlayerPrefs.Open(prefsFile);
			SetInput(new Touch[0], new string[0]);
			SetDevice(new Vector3(0, 0, -1), new string[0]);
		}

		/// Prints one line of what the stand-ins show.
		public static void Print(string line) { output.WriteLine(line); }

		/// Runs the action at the start of the next frame, as a plug-in's callback arrives.
		public static void Post(Action action) { posted.Add(action); }

		/// The input of the next frame: touches, keys (Unity names: "escape", "up") pressed in it,
		/// gamepad buttons (Input Manager names: "Jump", "Fire1") pressed in it and held in it, and
		/// the gamepad's axes ("Horizontal", -1 left to 1 right). What is not given is let go.
		public static void SetInput(Touch[] touches, string[] keysDown, string[] buttonsDown = null, string[] buttonsHeld = null, Dictionary<string, float> axes = null)
		{
			Input.frameTouches = touches;
			Input.keysDown = new HashSet<string>(keysDown);
			Input.buttonsDown = new HashSet<string>(buttonsDown ?? new string[0]);
			Input.buttonsHeld = new HashSet<string>(buttonsHeld ?? new string[0]);
			Input.axes = axes ?? new Dictionary<string, float>();
		}

		/// The phone's state, kept until changed: its acceleration in g (lying level it reads
		/// (0, 0, -1); tilted to the right, x grows) and the names of the gamepads plugged in.
		public static void SetDevice(Vector3 acceleration, string[] joystickNames)
		{
			Input.acceleration = acceleration;
			Input.joystickNames = joystickNames;
		}

		/// Gives a component its placeholders now, before its object is activated, so that the
		/// scene builder can arrange them before Awake.
		public static void Fill(Component c) { Placeholders.Fill(c); }

		/// Makes an object and its children a prefab asset: out of the scene, only instantiated.
		public static void MakeAsset(GameObject g)
		{
			foreach (GameObject o in Subtree(g)) o.isAsset = true;
		}

		/// Sets the size of an object's blank art: its renderer's bounds and its box collider.
		public static void SetArtSize(GameObject g, Vector3 size)
		{
			foreach (Component c in g.components)
			{
				if (c is Renderer) ((Renderer)c).artSize = size;
				if (c is BoxCollider) ((BoxCollider)c).size = size;
			}
		}

		/// The app is suspended (true) or resumed (false).
		public static void Pause(bool pause)
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "OnApplicationPause", pause);
		}

		/// The game ends: OnApplicationQuit, and PlayerPrefs saved as Unity saves them on quit.
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// One frame of FrameTime seconds.
		public static void Step()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.frameCount++;
			RunPosted();
			foreach (MonoBehaviour b in Behaviours(true)) StartIfNeeded(b);
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "FixedUpdate");
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToArray())
				{
					if (c is Rigidbody) ((Rigidbody)c).Step(FrameTime);
					if (c is Animation) ((Animation)c).Step(FrameTime);
				}
			Triggers();
			foreach (MonoBehaviour b in Behaviours(true))
			{
				if (!b.enabled || !b.gameObject.activeInHierarchy || b.destroyed) continue;
				StartIfNeeded(b);
				Send(b, "Update");
			}
			RunCoroutines();
			Visibility();
			DestroyDoomed();
		}

		internal static void RunPosted()
		{
			List<Action> now = posted;
			posted = new List<Action>();
			foreach (Action action in now)
			{
				try { action(); }
				catch (Exception e) { Fail(e); }
			}
		}

		// --- the scene

		internal static void Register(GameObject g)
		{
			objects.Add(g);
			colliders = null;
			cameras = null;
		}

		/// Every object of the scene, active or not (not the assets).
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.isAsset) yield return g;
		}

		static IEnumerable<GameObject> Live()
		{
			foreach (GameObject g in Objects())
				if (g.activeInHierarchy) yield return g;
		}

		// Unity sends a frame's Start, FixedUpdate and Update to the objects newest first, not in
		// scene order: what the game makes during a run (the player among it) moves before the
		// scene's own objects. The game counts on it: a retry or Menu from game over clears the
		// flag the dead player keeps raising (PlayerHandler.cs:1721) only after his last Update.
		static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in Live())
				foreach (Component c in g.components)
					if (c is MonoBehaviour && !c.destroyed && (!enabledOnly || ((MonoBehaviour)c).enabled)) list.Add((MonoBehaviour)c);
			list.Reverse();
			return list;
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<Transform> todo = new Stack<Transform>();
			todo.Push(root.transform);
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) todo.Push(t.children[i]);
			}
			return list;
		}

		// Unity deserializes a component's fields, then sends Awake once its object is active.
		internal static void Awaken(Component c)
		{
			colliders = null;
			cameras = null;
			Placeholders.Fill(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Activated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (!c.destroyed && (!(c is MonoBehaviour) || !((MonoBehaviour)c).awoken)) Awaken(c);
		}

		// Deactivating stops the object's coroutines, as in Unity.
		internal static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Send(c, "OnDisable");
			foreach (Coroutine co in coroutines)
				if (co.owner.gameObject == g) co.done = true;
			// A deactivated renderer is seen by no camera: a pooled object used again becomes
			// visible anew.
			foreach (Component c in g.components)
				if (c is Renderer) seen.Remove((Renderer)c);
		}

		static void StartIfNeeded(MonoBehaviour b)
		{
			if (b.started || !b.awoken) return;
			b.started = true;
			Send(b, "Start");
		}

		// --- messages

		internal static object Send(Component target, string message, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), message, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
			return null;
		}

		internal static object Invoke(MonoBehaviour target, string method)
		{
			if (Method(target.GetType(), method, 0) == null) Fail(new MissingMethodException(target.GetType().Name, method));
			return Send(target, method);
		}

		static bool Defines(Type type, string message) { return Method(type, message, 1) != null || Method(type, message, 0) != null; }

		static MethodInfo Method(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		static void Fail(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		// --- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that long, a
		// nested IEnumerator or a Coroutine until it ends.
		static void Advance(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Fail(e); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine && !((Coroutine)y).done) co.waitFor = (Coroutine)y;
				return;
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.steppedFrame == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (Time.time < co.waitUntil - 1e-4f) continue;
				co.waitFor = null;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		// --- physics and visibility

		internal static List<Collider> LiveColliders()
		{
			if (colliders == null)
			{
				colliders = new List<Collider>();
				foreach (GameObject g in Objects())
					foreach (Component c in g.components)
						if (c is Collider) colliders.Add((Collider)c);
			}
			return colliders.FindAll(c => c.Live);
		}

		// Where the boxes of two colliders overlap and one is a trigger: Enter, then Stay, then
		// Exit when they part. Both objects' behaviours are told.
		static void Triggers()
		{
			List<Collider> live = LiveColliders();
			Vector3[] centers = new Vector3[live.Count], extents = new Vector3[live.Count];
			for (int i = 0; i < live.Count; i++) live[i].WorldBox(out centers[i], out extents[i]);
			HashSet<long> now = new HashSet<long>();
			Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
			for (int i = 0; i < live.Count; i++)
			{
				if (!live[i].isTrigger) continue;
				for (int j = 0; j < live.Count; j++)
				{
					if (i == j || live[j].gameObject == live[i].gameObject || (live[j].isTrigger && j < i)) continue;
					if (!Physics.Overlap(centers[i], extents[i], centers[j], extents[j])) continue;
					long key = Key(live[i], live[j]);
					now.Add(key);
					pairs[key] = new[] { live[i], live[j] };
				}
			}
			foreach (KeyValuePair<long, Collider[]> p in pairs)
				Tell(p.Value[0], p.Value[1], touching.Contains(p.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (long key in touching)
				if (!now.Contains(key) && pairsLeft.ContainsKey(key)) Tell(pairsLeft[key][0], pairsLeft[key][1], "OnTriggerExit");
			touching = now;
			pairsLeft = pairs;
		}

		static Dictionary<long, Collider[]> pairsLeft = new Dictionary<long, Collider[]>();

		static long Key(Collider a, Collider b)
		{
			long x = a.GetHashCode(), y = b.GetHashCode();
			return x < y ? (x << 32) ^ y : (y << 32) ^ x;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			if (!a.Live || !b.Live) return;
			TellObject(a, b, message);
			TellObject(b, a, message);
		}

		// The collider's own object hears it, and so does the object of the rigidbody it belongs
		// to, as in Unity.
		static void TellObject(Collider self, Collider other, string message)
		{
			GameObject body = null;
			for (Transform t = self.transform; t != null && body == null; t = t.m_parent)
				foreach (Component c in t.gameObject.components)
					if (c is Rigidbody) body = t.gameObject;
			foreach (GameObject g in body == null || body == self.gameObject ? new[] { self.gameObject } : new[] { self.gameObject, body })
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Send(c, message, other);
		}

		internal static bool IsVisible(Renderer r)
		{
			if (!r.enabled || r.destroyed || !r.gameObject.activeInHierarchy) return false;
			Vector3 c, e;
			r.Bounds(out c, out e);
			if (cameras == null)
			{
				cameras = new List<Camera>();
				foreach (GameObject g in Objects())
					foreach (Component comp in g.components)
						if (comp is Camera) cameras.Add((Camera)comp);
			}
			foreach (Camera cam in cameras)
				if (cam.enabled && !cam.destroyed && cam.gameObject.activeInHierarchy && cam.Sees(c, e)) return true;
			return false;
		}

		// OnBecameVisible and OnBecameInvisible, for the objects whose behaviours want them.
		static void Visibility()
		{
			foreach (GameObject g in Live())
			{
				Renderer r = null;
				bool wants = false;
				foreach (Component c in g.components)
				{
					if (c is Renderer) r = (Renderer)c;
					if (c is MonoBehaviour && Defines(c.GetType(), "OnBecameVisible")) wants = true;
				}
				if (r == null || !wants) continue;
				bool was;
				seen.TryGetValue(r, out was);
				bool visible = IsVisible(r);
				if (visible == was) continue;
				seen[r] = visible;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Send(c, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		// --- destruction at the end of the frame

		internal static void ScheduleDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void DestroyDoomed()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				doomed.Remove(d);
				if (d.Key.destroyed) continue;
				if (d.Key is GameObject) DestroyObject((GameObject)d.Key);
				else if (d.Key is Component && !(d.Key is Transform)) DestroyComponent((Component)d.Key);
				else d.Key.destroyed = true;
			}
		}

		static void DestroyObject(GameObject g)
		{
			List<GameObject> subtree = Subtree(g);
			foreach (GameObject o in subtree)
				if (o.activeInHierarchy) Deactivated(o);
			foreach (GameObject o in subtree)
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Send(c, "OnDestroy");
			if (g.transform.m_parent != null) g.transform.m_parent.children.Remove(g.transform);
			foreach (GameObject o in subtree)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			colliders = null;
			cameras = null;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
			{
				if (((MonoBehaviour)c).enabled) Send(c, "OnDisable");
				Send(c, "OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			colliders = null;
			cameras = null;
		}

		// --- what is on screen

		/// The buttons under root: active renderers that have a collider.
		public static List<GameObject> Buttons(Transform root)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Subtree(root.gameObject))
			{
				if (!g.activeInHierarchy) continue;
				bool renderer = false, collider = false;
				foreach (Component c in g.components)
				{
					if (c is Renderer && ((Renderer)c).enabled) renderer = true;
					if (c is Collider && ((Collider)c).enabled) collider = true;
				}
				if (renderer && collider) list.Add(g);
			}
			return list;
		}

		/// The texts shown under root: active TextMeshes with something written.
		public static List<TextMesh> Texts(Transform root)
		{
			List<TextMesh> list = new List<TextMesh>();
			foreach (Component c in root.GetComponentsInChildren(typeof(TextMesh), false))
				if (!string.IsNullOrEmpty(((TextMesh)c).text)) list.Add((TextMesh)c);
			return list;
		}

		/// Where a touch must land to hit the object's collider.
		public static Vector2 ScreenPoint(GameObject g)
		{
			Collider col = null;
			foreach (Component c in g.components)
				if (c is Collider) col = (Collider)c;
			Vector3 center = g.transform.position, e;
			if (col != null) col.WorldBox(out center, out e);
			return Camera.main.WorldToScreenPoint(center);
		}
	}
}
