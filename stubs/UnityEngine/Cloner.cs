// Stand-in for the Unity engine's Instantiate: a deep clone of a GameObject tree whose references into the tree point into the clone; fields copied as Unity serializes them (public or [SerializeField], [Serializable] classes, arrays, lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object Skip = new object();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return CloneAsset(original);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject clone = CloneTree(src, map, pairs);
			clone.name = src.name + "(Clone)";
			foreach ((Component s, Component d) in pairs) CopyFields(s, d, s.GetType(), map, 0);
			Transform t = clone.transform;
			clone._scene = Scene.Active();
			if (parent != null)
			{
				t._parent = parent;
				parent._children.Add(t);
			}
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			else if (parent != null && worldSpace) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			clone.Refresh();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			Transform st = src.transform;
			GameObject g = new GameObject(src.name, default(Scene), st is RectTransform);
			g._activeSelf = src._activeSelf;
			g.tag = src.tag;
			g.layer = src.layer;
			g.hideFlags = src.hideFlags;
			g.isStatic = src.isStatic;
			Transform t = g.transform;
			if (t is RectTransform rt) rt.CopyRect((RectTransform)st);
			t._localPosition = st._localPosition;
			t._localRotation = st._localRotation;
			t._localScale = st._localScale;
			map[src] = g;
			map[st] = t;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				n.hideFlags = c.hideFlags;
				if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
				g._components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform ch in st._children)
			{
				GameObject cg = CloneTree(ch.gameObject, map, pairs);
				cg.transform._parent = t;
				t._children.Add(cg.transform);
			}
			return g;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsLiteral) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			if (f.IsPublic && !f.IsInitOnly) return true;
			foreach (CustomAttributeData a in f.CustomAttributes) if (a.AttributeType.Name == "SerializeField") return true;
			return false;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Fields))
				{
					if (!Serialized(f)) continue;
					object v = CopyValue(f.GetValue(src), map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null field of a [Serializable] class stays null in the clone, whereas Unity's
			// serialization fills such a field with a new instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Delegate || depth > 10) return Skip;
			Type vt = v.GetType();
			if (v is Array a)
			{
				Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) na.SetValue(e, i); }
				return na;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object x in (IList)v) { object e = CopyValue(x, map, depth + 1); if (e != Skip) nl.Add(e); }
				return nl;
			}
			if (vt.Assembly == typeof(object).Assembly || !(vt.IsSerializable || vt.Assembly == typeof(Object).Assembly)) return Skip;
			object n;
			try { n = Activator.CreateInstance(vt, true); }
			catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(vt); }
			CopyFields(v, n, vt, map, depth + 1);
			return n;
		}

		static Object CloneAsset(Object original)
		{
			// Each array and each generic System list or dictionary is copied one level deep; any
			// other nested object stays shared between the original and the copy, whereas Unity
			// deep-copies serialized data.
			Object c = original.ShallowCopy();
			c.name = original.name + "(Clone)";
			for (Type k = c.GetType(); k != typeof(Object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Fields))
				{
					object v = f.GetValue(c);
					if (v is Array a) f.SetValue(c, a.Clone());
					else if (v != null && v.GetType().IsGenericType && (v is IList || v is IDictionary) && v.GetType().Assembly == typeof(object).Assembly) f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
				}
			return c;
		}
	}
}
