// Stand-in for the Unity engine's UnityEngine.Object, Component, Behaviour, MonoBehaviour, GameObject and Transform (object model only; no engine is rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public sealed class GameObject : Object
	{
		public Transform transform { get; internal set; }
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> _children = new List<Transform>();
		public IEnumerator GetEnumerator() { return _children.GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
	}
}
