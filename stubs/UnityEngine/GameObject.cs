// Stand-in for the Unity engine's UnityEngine.GameObject: components, activation with Awake/OnEnable/OnDisable, scene membership, Find/FindWithTag, SendMessage/BroadcastMessage.
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> _components = new List<Component>();
		internal Scene _scene;
		internal bool _activeSelf = true;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Scene.Active()) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, Scene scene, bool rect = false)
		{
			this.name = name;
			_scene = scene;
			Component tr = rect ? new RectTransform() : new Transform();
			tr.gameObject = this;
			_components.Add(tr);
			s_all.Add(this);
		}

		internal static IEnumerable<GameObject> Live() { return s_all.Where(g => !g._destroyed && g.scene.isLoaded).ToArray(); }

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Scene scene { get { GameObject r = transform.root.gameObject; return r._scene; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool isStatic { get; set; }
		public int layer { get; set; }
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag(string tag) { return _tag == tag; }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			Refresh();
		}

		internal void Refresh()
		{
			if (_destroyed) return;
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour mb) mb.Refresh();
			foreach (Transform ch in transform._children.ToArray()) ch.gameObject.Refresh();
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transform;
			if (componentType == typeof(RectTransform))
			{
				if (transform is RectTransform) return transform;
				transform.ReplaceWith(new RectTransform());
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			_components.Add(c);
			foreach (object a in componentType.GetCustomAttributes(true))
			{
				if (a.GetType().Name != "RequireComponent") continue;
				foreach (System.Reflection.FieldInfo f in a.GetType().GetFields())
					if (f.GetValue(a) is Type req && GetComponent(req) == null) AddComponent(req);
				foreach (System.Reflection.PropertyInfo p in a.GetType().GetProperties())
					if (p.PropertyType == typeof(Type) && p.GetValue(a) is Type req && GetComponent(req) == null) AddComponent(req);
			}
			if (c is MonoBehaviour mb) mb.Refresh();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void RemoveComponent(Component c) { _components.Remove(c); }

		static Type TypeByName(string type) { return ViewReader.FindType(type); }

		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = TypeByName(type); return t == null ? null : GetComponent(t); }
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public Component[] GetComponents(Type type) { return _components.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in transform._children.ToArray())
				foreach (GameObject g in ch.gameObject.Subtree(includeInactive)) yield return g;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Subtree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			for (Transform t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
			return found.ToArray();
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type) { return GetComponentsInParent(type).FirstOrDefault(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.Contains('/'))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (GameObject r in Live().Where(g => g.transform.parent == null && g.activeSelf && g.name == rootName))
				{
					Transform t = cut < 0 ? r.transform : r.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(g => g._tag == tag && g.activeInHierarchy).ToArray(); }

		public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Application.Log("SendMessage " + methodName + " has no receiver!", "", LogType.Error);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in Subtree(false)) any |= Messages.Send(g, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Application.Log("BroadcastMessage " + methodName + " has no receiver!", "", LogType.Error);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parent) any |= Messages.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Application.Log("SendMessageUpwards " + methodName + " has no receiver!", "", LogType.Error);
		}

		internal override void DestroyNow()
		{
			if (_destroyed) return;
			foreach (GameObject g in Subtree(true).ToArray()) foreach (Component c in g._components.ToArray()) if (c is MonoBehaviour mb) mb.Disable();
			foreach (Transform ch in transform._children.ToArray()) ch.gameObject.DestroyNow();
			foreach (Component c in _components.ToArray().Reverse()) if (c is MonoBehaviour mb) mb.Teardown();
			foreach (Component c in _components) c._destroyed = true;
			if (transform.parent != null) transform.parent._children.Remove(transform);
			_destroyed = true;
			s_all.Remove(this);
		}
	}
}
