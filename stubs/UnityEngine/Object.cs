// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutine types and the two attributes the game uses. Objects live in a scene kept
// by Host; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o || o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name is returned; Unity's Object.ToString also adds the type in parentheses
		/// after it.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		// Unity destroys at the end of the frame, or after t seconds.
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			Host.ScheduleDestroy(obj, Time.time + t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		// An asset (a prefab) lives outside the scene: it is never updated, only instantiated.
		internal bool isAsset;
		// A blank placeholder made for an unassigned reference; see Placeholders.
		internal bool isPlaceholder;
		internal int placeholderDepth;
		internal int placeholderCount;
		int m_layer;
		string m_tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_go = this;
			components.Add(t);
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public int layer { get { return m_layer; } set { m_layer = value; } }
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
					if (!t.gameObject.activeFlag) return false;
				return !isAsset && !destroyed;
			}
		}

		public bool CompareTag(string tag) { return m_tag == tag; }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			List<GameObject> subtree = Host.Subtree(this);
			List<bool> before = subtree.ConvertAll(g => g.activeInHierarchy);
			activeFlag = value;
			for (int i = 0; i < subtree.Count; i++)
			{
				bool now = subtree[i].activeInHierarchy;
				// Activation only awakens components not yet awoken and sends no OnEnable; Unity
				// sends OnEnable to enabled behaviours each time their object becomes active.
				if (now && !before[i]) Host.Activated(subtree[i]);
				else if (!now && before[i]) Host.Deactivated(subtree[i]);
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// A placeholder's art is blank, so it answers for any component asked of it.
			return isPlaceholder ? Placeholders.AddFor(this, type) : null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			components.Add(c);
			if (activeInHierarchy) Host.Awaken(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.Objects())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Host.Objects())
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		internal bool filled;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }

		public bool CompareTag(string tag) { return m_go.CompareTag(tag); }
		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }

		// Looks at this object and its active descendants, as Unity does by default.
		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject g in Host.Subtree(m_go))
			{
				if (!g.activeInHierarchy && g != m_go) continue;
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject g in Host.Subtree(m_go))
			{
				if (!includeInactive && !g.activeInHierarchy) continue;
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				// Only disabling sends a message here; Unity also sends OnEnable when a behaviour
				// is enabled on an active object.
				if (!value && gameObject.activeInHierarchy) Host.Send(this, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		// Calls the named method; one that returns an IEnumerator runs as a coroutine.
		public Coroutine StartCoroutine(string methodName)
		{
			object result = Host.Invoke(this, methodName);
			if (result is IEnumerator) return Host.StartCoroutine(this, (IEnumerator)result);
			return new Coroutine { done = true };
		}

		/// <summary>
		/// Goes to Host.log, which writes nowhere unless a test replaces it, rather than to Unity's
		/// console.
		/// </summary>
		public static void print(object message) { Host.log.WriteLine(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal int steppedFrame = -1;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		internal Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Reparenting keeps the world position, rotation and scale, as Unity's parent setter does.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				List<GameObject> subtree = Host.Subtree(gameObject);
				List<bool> before = subtree.ConvertAll(g => g.activeInHierarchy);
				if (m_parent != null) m_parent.children.Remove(this);
				m_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				// Moving under an active or inactive parent wakes or stops the object, as in Unity.
				for (int i = 0; i < subtree.Count; i++)
				{
					if (subtree[i].activeInHierarchy && !before[i]) Host.Activated(subtree[i]);
					else if (!subtree[i].activeInHierarchy && before[i]) Host.Deactivated(subtree[i]);
				}
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public void Rotate(float x, float y, float z) { m_localRotation = m_localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		// Finds a child by name, or a descendant by a path such as "a/b".
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in current.children)
					if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}
	}
}
