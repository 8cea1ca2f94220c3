// Stand-in for the scene's content, which is not written: each serialized reference a component
// leaves unassigned gets a blank placeholder before the component's Awake, as if the scene had
// assigned it. Cloning for Instantiate lives here too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		// Blank art is small, so that placeholders laid out a Spacing apart never overlap, even
		// scaled up fifteen times.
		internal const float ArtSize = 0.02f;
		const float Spacing = 0.3f;
		const int Columns = 16;
		// Placeholders of placeholders go this deep at most, so no chain of types runs forever.
		const int MaxDepth = 4;

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		// Fields hidden from the Inspector can't be assigned in the scene, so they stay as the
		// code leaves them. Unity gives an unassigned array or string an empty one.
		internal static void Fill(Component c)
		{
			if (c.filled) return;
			c.filled = true;
			GameObject owner = c.gameObject;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				object value = f.GetValue(c);
				if (ft == typeof(string) && value == null) f.SetValue(c, "");
				if (f.IsDefined(typeof(HideInInspector), false)) continue;
				if (ft.IsArray && value == null) f.SetValue(c, value = Array.CreateInstance(ft.GetElementType(), 0));
				if (owner.placeholderDepth >= MaxDepth) continue;
				if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
				{
					Array a = (Array)value;
					for (int i = 0; i < a.Length; i++)
						if ((Object)a.GetValue(i) == null) a.SetValue(Make(owner, f.Name + "[" + i + "]", ft.GetElementType(), f.Name.EndsWith("Prefab")), i);
				}
				else if (typeof(Object).IsAssignableFrom(ft) && (Object)value == null)
				{
					f.SetValue(c, Make(owner, f.Name, ft, f.Name.EndsWith("Prefab")));
				}
			}
		}

		static Object Make(GameObject owner, string name, Type type, bool asset)
		{
			if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
				return type.IsAbstract ? null : (Object)Activator.CreateInstance(type);
			Type concrete = Concrete(type);
			if (concrete == null && typeof(Component).IsAssignableFrom(type) && type != typeof(Component) && type != typeof(Transform)) return null;
			GameObject g = new GameObject(name);
			g.isPlaceholder = true;
			g.placeholderDepth = owner.placeholderDepth + 1;
			if (asset)
			{
				// A prefab is an asset: out of the scene until instantiated.
				Host.MakeAsset(g);
			}
			else
			{
				int slot = owner.placeholderCount++;
				Transform t = g.transform;
				t.parent = owner.transform;
				t.localPosition = new Vector3((slot % Columns - Columns / 2) * Spacing, 1 + slot / Columns * Spacing, 0);
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
			if (type == typeof(GameObject)) return g;
			if (type == typeof(Transform) || concrete == null) return g.transform;
			return Blank(g.AddComponent(concrete));
		}

		static Type Concrete(Type type)
		{
			if (type == typeof(Collider)) return typeof(BoxCollider);
			if (type == typeof(Renderer)) return typeof(MeshRenderer);
			if (type.IsAbstract || type == typeof(Transform) || type == typeof(GameObject) || type == typeof(Component)) return null;
			return type;
		}

		static Component Blank(Component c)
		{
			if (c is Renderer) ((Renderer)c).artSize = new Vector3(ArtSize, ArtSize, ArtSize);
			if (c is BoxCollider) ((BoxCollider)c).size = new Vector3(ArtSize, ArtSize, ArtSize);
			// A body the scene didn't set up stays still until the code moves it.
			if (c is Rigidbody) { ((Rigidbody)c).isKinematic = true; ((Rigidbody)c).useGravity = false; }
			return c;
		}

		// A placeholder answers for a component it lacks by adding it, because its art is blank.
		internal static Component AddFor(GameObject g, Type type)
		{
			Type concrete = Concrete(type);
			if (concrete == null || !typeof(Component).IsAssignableFrom(concrete)) return null;
			return Blank(g.AddComponent(concrete));
		}
	}

	static class Cloner
	{
		// Clones the object with its children and components. Serialized fields are copied, and
		// references into the cloned hierarchy point at the clones. The clone wakes once built.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(source.transform, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			root.activeFlag = source.activeFlag;
			foreach (GameObject g in Host.Subtree(root))
				if (g.activeInHierarchy) Host.Activated(g);
			return map[original];
		}

		static GameObject Copy(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject s = src.gameObject;
			GameObject g = new GameObject(s.name);
			// Built inactive, so that nothing wakes before its fields are copied.
			g.activeFlag = parent == null ? false : s.activeFlag;
			g.layer = s.layer;
			g.tag = s.tag;
			g.isPlaceholder = s.isPlaceholder;
			g.placeholderDepth = s.placeholderDepth;
			g.placeholderCount = s.placeholderCount;
			Transform t = g.transform;
			t.m_parent = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = src.localPosition;
			t.localRotation = src.localRotation;
			t.localScale = src.localScale;
			map[s] = g;
			map[src] = t;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = g.AddComponent(c.GetType());
				map[c] = copy;
			}
			foreach (Transform child in src.children.ToArray())
				if (!child.destroyed) Copy(child, t, map);
			return g;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform) return;
			if (src.GetType().Assembly == typeof(Object).Assembly)
			{
				// The engine's own components copy their whole state.
				for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(dst, f.GetValue(src));
				dst.filled = false;
				if (dst is Renderer) ((Renderer)dst).Uninstance();
				return;
			}
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
			foreach (FieldInfo f in Placeholders.SerializedFields(src.GetType()))
				f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if ((object)o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = value as Array;
			if (a == null) return value;
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
