// Stand-in for the Unity engine's prefab assets: a view is a text file "<Name>.prefab.txt" read into a GameObject template (in no scene; Instantiate clones it into the scene).
// One line per object; leading tabs = depth; "Name [inactive] : CompType, CompType2 {field=value; other=@Child/Path; third=@Child/Path:CompType}".
// Component types are found by simple name (Assembly-CSharp first). An object gets a RectTransform if any of its components is a UI type (or its parent has one).
// Fields/properties (public or non-public, inherited) take string/int/float/bool/enum literals, "(x, y[, z[, w]])" vectors/colors, "#RRGGBB[AA]" colors,
// "[a, b]" arrays/lists, "{a=v; b=w}" a new [Serializable] object (a field's or list/array element's type) with its fields set by these same rules, "@path" (relative to the root, "@." = root; ":CompType" picks a component), "@path:CompType.Method" for a UnityEvent's persistent call, and asset names (loaded through Resources).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	static class ViewReader
	{
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Type FindType(string name)
		{
			if (s_types.TryGetValue(name, out Type t)) return t;
			try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
			IEnumerable<Assembly> asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : a == typeof(Object).Assembly ? 1 : 2);
			foreach (Assembly a in asms)
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)) ?? types.FirstOrDefault(x => x.Name == name);
				if (t != null) break;
			}
			return s_types[name] = t;
		}

		static bool IsUi(Type t)
		{
			if (t == typeof(RectTransform) || (t.Namespace ?? "").StartsWith("UnityEngine.UI") || (t.Namespace ?? "").StartsWith("UnityEngine.EventSystems")) return true;
			for (Type b = t; b != null; b = b.BaseType) if (b.Namespace == "UnityEngine.UI" || b.Name == "Canvas" || b.Name == "CanvasGroup" || b.Name == "UIBehaviour") return true;
			return false;
		}

		internal static List<string> Split(string s, char sep)
		{
			List<string> parts = new List<string>();
			int depth = 0, start = 0;
			bool quoted = false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '"') quoted = !quoted;
				else if (quoted) continue;
				else if (c == '{' || c == '[' || c == '(') depth++;
				else if (c == '}' || c == ']' || c == ')') depth--;
				else if (c == sep && depth == 0) { parts.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
			}
			parts.Add(s.Substring(start).Trim());
			return parts.Where(p => p.Length > 0).ToList();
		}

		internal static GameObject Read(string text, string viewName)
		{
			List<GameObject> stack = new List<GameObject>();
			List<(Component comp, string fields)> pending = new List<(Component, string)>();
			GameObject root = null;
			foreach (string raw in text.Replace("\r", "").Split('\n'))
			{
				if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#") || raw.TrimStart().StartsWith("//")) continue;
				int depth = raw.Length - raw.TrimStart('\t').Length;
				string line = raw.Trim();
				int colon = Split(line, ':').Count > 1 ? line.IndexOf(':') : -1;
				string head = colon < 0 ? line : line.Substring(0, colon).Trim();
				bool inactive = head.EndsWith("[inactive]");
				if (inactive) head = head.Substring(0, head.Length - 10).Trim();
				List<(Type type, string fields)> comps = new List<(Type, string)>();
				if (colon >= 0)
					foreach (string part in Split(line.Substring(colon + 1), ','))
					{
						int brace = part.IndexOf('{');
						string typeName = (brace < 0 ? part : part.Substring(0, brace)).Trim();
						Type t = FindType(typeName);
						if (t == null || !typeof(Component).IsAssignableFrom(t)) { Application.Log("View " + viewName + ": unknown component " + typeName, "", LogType.Warning); continue; }
						comps.Add((t, brace < 0 ? null : part.Substring(brace + 1, part.LastIndexOf('}') - brace - 1)));
					}
				while (stack.Count > depth) stack.RemoveAt(stack.Count - 1);
				GameObject parent = stack.Count > 0 ? stack[stack.Count - 1] : null;
				bool rect = comps.Any(c => IsUi(c.type)) || (parent != null && parent.transform is RectTransform);
				GameObject go = new GameObject(head, default(Scene), rect);
				go._activeSelf = !inactive;
				if (parent != null) { go.transform._parent = parent.transform; parent.transform._children.Add(go.transform); }
				else if (root == null) root = go;
				stack.Add(go);
				foreach ((Type t, string fields) in comps)
				{
					Component c = go.AddComponent(t);
					if (fields != null) pending.Add((c, fields));
				}
			}
			foreach ((Component c, string fields) in pending) Fill(c, fields, root, viewName);
			return root;
		}

		static void Fill(object target, string fields, GameObject root, string viewName)
		{
			foreach (string assign in Split(fields, ';'))
			{
				int eq = assign.IndexOf('=');
				if (eq > 0) Set(target, assign.Substring(0, eq).Trim(), assign.Substring(eq + 1).Trim(), root, viewName);
			}
		}

		static void Set(object c, string member, string value, GameObject root, string viewName)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, Members);
				PropertyInfo p = f == null ? t.GetProperty(member, Members) : null;
				if (f == null && (p == null || !p.CanWrite)) continue;
				try
				{
					if (f != null) f.SetValue(c, Parse(f.FieldType, value, root, viewName));
					else p.SetValue(c, Parse(p.PropertyType, value, root, viewName));
				}
				catch (Exception e) { Application.Log("View " + viewName + ": " + member + "=" + value + ": " + e.Message, "", LogType.Warning); }
				return;
			}
			Application.Log("View " + viewName + ": " + c.GetType().Name + " has no member " + member, "", LogType.Warning);
		}

		static float ParseFloat(string s) { return float.Parse(s.Trim().TrimEnd('f'), CultureInfo.InvariantCulture); }

		static object Parse(Type type, string v, GameObject root, string viewName)
		{
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<string> items = v.StartsWith("[") ? Split(v.Substring(1, v.Length - 2), ',') : new List<string> { v };
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (string item in items) list.Add(Parse(et, item, root, viewName));
				if (!type.IsArray) return list;
				Array a = Array.CreateInstance(et, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			if (typeof(Events.UnityEventBase).IsAssignableFrom(type) && v.StartsWith("@"))
			{
				int dot = v.LastIndexOf('.');
				Events.UnityEventBase e = (Events.UnityEventBase)Activator.CreateInstance(type);
				e.AddPersistentCall((Object)Parse(typeof(Object), v.Substring(0, dot), root, viewName), v.Substring(dot + 1));
				return e;
			}
			if (v.StartsWith("{") && v.EndsWith("}") && !typeof(Object).IsAssignableFrom(type))
			{
				object o = Activator.CreateInstance(type, true);
				Fill(o, v.Substring(1, v.Length - 2), root, viewName);
				return o;
			}
			if (v.StartsWith("@"))
			{
				string path = v.Substring(1);
				string comp = null;
				int colon = path.IndexOf(':');
				if (colon >= 0) { comp = path.Substring(colon + 1).Trim(); path = path.Substring(0, colon).Trim(); }
				Transform t = path == "." || path.Length == 0 ? root.transform : root.transform.Find(path);
				if (t == null) throw new ArgumentException("no object at " + path);
				if (comp != null) return t.gameObject.GetComponent(FindType(comp));
				if (type == typeof(GameObject)) return t.gameObject;
				if (type.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
				return t.gameObject.GetComponent(type);
			}
			if (v.Length >= 2 && v.StartsWith("\"") && v.EndsWith("\"")) v = v.Substring(1, v.Length - 2).Replace("\\n", "\n");
			if (type == typeof(string)) return v;
			if (v == "null") return null;
			if (type == typeof(bool)) return bool.Parse(v);
			if (type.IsEnum) return Enum.Parse(type, v.Replace('|', ','), true);
			if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v.Trim().TrimEnd('f'), type, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v, type);
			float[] n;
			if (v.StartsWith("#"))
			{
				string h = v.Substring(1);
				n = Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToInt32(h.Substring(i * 2, 2), 16) / 255f).ToArray();
				if (n.Length == 3) n = n.Concat(new[] { 1f }).ToArray();
			}
			else n = v.Trim('(', ')').Split(',').Select(ParseFloat).ToArray();
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
			if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
			// A rotation is written as three Euler angles in degrees and built through
			// Quaternion.Euler, whereas Unity's own prefab files store the four quaternion
			// components.
			if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
			ConstructorInfo ctor = type.GetConstructors().FirstOrDefault(k => k.GetParameters().Length == n.Length && k.GetParameters().All(p => p.ParameterType == typeof(float) || p.ParameterType == typeof(int) || p.ParameterType == typeof(byte)));
			if (ctor != null) return ctor.Invoke(ctor.GetParameters().Select((p, i) => Convert.ChangeType(n[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			throw new ArgumentException("can't read " + v + " as " + type.Name);
		}
	}
}
