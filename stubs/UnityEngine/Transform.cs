// Stand-in for the Unity engine's UnityEngine.Transform and RectTransform: the hierarchy, local/world position, rotation and scale, and the RectTransform anchor/size/pivot layout values.
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> _children = new List<Transform>();
		internal Transform _parent;
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		internal Transform() { }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
		/// <summary>
		/// Nothing in this stub sets hasChanged when the transform moves, unlike Unity, which sets
		/// it to true on any position, rotation or scale change.
		/// </summary>
		public bool hasChanged { get; set; }

		internal void ReplaceWith(Transform t)
		{
			t.gameObject = gameObject;
			t._children = _children;
			t._parent = _parent;
			t._localPosition = _localPosition;
			t._localRotation = _localRotation;
			t._localScale = _localScale;
			foreach (Transform ch in _children) ch._parent = t;
			if (_parent != null) _parent._children[_parent._children.IndexOf(this)] = t;
			gameObject._components[0] = t;
			_destroyed = true;
			t.localPosition = _localPosition;
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			for (Transform t = p; t != null; t = t._parent) if (t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Scene scene = gameObject.scene;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null) p._children.Add(this);
			else gameObject._scene = scene;
			if (worldPositionStays)
			{
				rotation = rot;
				position = pos;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			gameObject.Refresh();
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public void DetachChildren() { foreach (Transform ch in _children.ToArray()) ch.SetParent(null); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				if (part == "..") { t = t._parent; if (t == null) return null; continue; }
				Transform next = null;
				foreach (Transform ch in t._children) if (ch.name == part) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		/// <summary>
		/// For a root object this stub always gives 0, and SetSiblingIndex below does nothing,
		/// whereas Unity orders root objects within their scene.
		/// </summary>
		public int GetSiblingIndex() { return _parent != null ? _parent._children.IndexOf(this) : 0; }
		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			List<Transform> l = _parent._children;
			l.Remove(this);
			l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public virtual Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector(Vector3 v) { return rotation * Vector3.Scale(lossyScale, v); }

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) _localRotation = _localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, relativeTo == Space.Self ? TransformDirection(axis) : axis);
			rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

		Vector2 _anchoredPosition;
		Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f);
		Vector2 _sizeDelta = new Vector2(100f, 100f), _pivot = new Vector2(0.5f, 0.5f);

		Rect ParentRect()
		{
			if (_parent is RectTransform p) return p.rect;
			return new Rect(0f, 0f, 0f, 0f);
		}
		Vector2 AnchorReference()
		{
			Rect r = ParentRect();
			return new Vector2(r.x + r.width * (_anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x), r.y + r.height * (_anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y));
		}

		public override Vector3 localPosition
		{
			get { Vector2 a = AnchorReference(); return new Vector3(a.x + _anchoredPosition.x, a.y + _anchoredPosition.y, _localPosition.z); }
			set { Vector2 a = AnchorReference(); _anchoredPosition = new Vector2(value.x - a.x, value.y - a.y); _localPosition = value; }
		}
		public Vector2 anchoredPosition { get { return _anchoredPosition; } set { _anchoredPosition = value; } }
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(_anchoredPosition.x, _anchoredPosition.y, _localPosition.z); }
			set { _anchoredPosition = new Vector2(value.x, value.y); _localPosition.z = value.z; }
		}
		public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }
		public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }
		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
		public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }

		public Rect rect
		{
			get
			{
				Rect p = ParentRect();
				float w = _sizeDelta.x + p.width * (_anchorMax.x - _anchorMin.x);
				float h = _sizeDelta.y + p.height * (_anchorMax.y - _anchorMin.y);
				if (!(_parent is RectTransform))
				{
					bool canvas = gameObject != null && gameObject._components.Exists(c => c.GetType().Name == "Canvas");
					w = canvas ? Screen.width : _sizeDelta.x;
					h = canvas ? Screen.height : _sizeDelta.y;
				}
				return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get { return new Vector2(_anchoredPosition.x - _sizeDelta.x * _pivot.x, _anchoredPosition.y - _sizeDelta.y * _pivot.y); }
			set
			{
				Vector2 o = offsetMin;
				float dx = value.x - o.x, dy = value.y - o.y;
				_sizeDelta = new Vector2(_sizeDelta.x - dx, _sizeDelta.y - dy);
				_anchoredPosition = new Vector2(_anchoredPosition.x + dx * (1f - _pivot.x), _anchoredPosition.y + dy * (1f - _pivot.y));
			}
		}
		public Vector2 offsetMax
		{
			get { return new Vector2(_anchoredPosition.x + _sizeDelta.x * (1f - _pivot.x), _anchoredPosition.y + _sizeDelta.y * (1f - _pivot.y)); }
			set
			{
				Vector2 o = offsetMax;
				float dx = value.x - o.x, dy = value.y - o.y;
				_sizeDelta = new Vector2(_sizeDelta.x + dx, _sizeDelta.y + dy);
				_anchoredPosition = new Vector2(_anchoredPosition.x + dx * _pivot.x, _anchoredPosition.y + dy * _pivot.y);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Rect p = ParentRect();
			float parentSize = _parent is RectTransform ? (i == 0 ? p.width : p.height) : 0f;
			Vector2 s = _sizeDelta;
			s[i] = size - parentSize * (_anchorMax[i] - _anchorMin[i]);
			_sizeDelta = s;
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			int i = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			Vector2 min = _anchorMin, max = _anchorMax, pos = _anchoredPosition, s = _sizeDelta;
			min[i] = max[i] = end ? 1f : 0f;
			s[i] = size;
			pos[i] = end ? -inset - size * (1f - _pivot[i]) : inset + size * _pivot[i];
			_anchorMin = min; _anchorMax = max; _anchoredPosition = pos; _sizeDelta = s;
		}

		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.x, r.y, 0f);
			corners[1] = new Vector3(r.x, r.y + r.height, 0f);
			corners[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
			corners[3] = new Vector3(r.x + r.width, r.y, 0f);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}

		internal void CopyRect(RectTransform s)
		{
			_anchoredPosition = s._anchoredPosition; _anchorMin = s._anchorMin; _anchorMax = s._anchorMax; _sizeDelta = s._sizeDelta; _pivot = s._pivot;
		}
	}
}
