// Stand-in for the Unity engine's Random, AnimationCurve, Keyframe, LayerMask and Hash128.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random();

		/// <summary>
		/// Seeding swaps in a System.Random, so a given seed yields a different sequence here than
		/// in Unity, which uses its own xorshift generator.
		/// </summary>
		public static void InitState(int seed) { _rng = new System.Random(seed); }
		public static int seed { set { InitState(value); } }

		/// <summary>
		/// NextDouble never reaches 1, so this value and the float Range below never return their
		/// upper bound, which Unity's inclusive versions can.
		/// </summary>
		public static float value { get { return (float)_rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (float)_rng.NextDouble() * (max - min); }
		public static int Range(int min, int max)
		{
			if (max == min) return min;
			return max > min ? _rng.Next(min, max) : max + 1 + _rng.Next(min - max);
		}
		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = Range(0f, Mathf.PI * 2f), r = (float)Math.Sqrt(value);
				return new Vector2((float)Math.Cos(a) * r, (float)Math.Sin(a) * r);
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2f), r = (float)Math.Sqrt(1f - z * z);
				return new Vector3((float)Math.Cos(a) * r, (float)Math.Sin(a) * r, z);
			}
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
		public static Color ColorHSV() { return Color.HSVToRGB(value, value, value); }
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> _keys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }
		public Keyframe[] keys
		{
			get { return _keys.ToArray(); }
			set { _keys = new List<Keyframe>(value ?? new Keyframe[0]); _keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return _keys.Count; } }
		public Keyframe this[int index] { get { return _keys[index]; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < _keys.Count && _keys[i].time < key.time) i++;
			if (i < _keys.Count && _keys[i].time == key.time) return -1;
			_keys.Insert(i, key);
			return i;
		}
		public void RemoveKey(int index) { _keys.RemoveAt(index); }
		/// <summary>
		/// If a key already sits at the new time, AddKey returns -1 and the moved key is lost here;
		/// Unity instead keeps the old key's time for it.
		/// </summary>
		public int MoveKey(int index, Keyframe key) { _keys.RemoveAt(index); return AddKey(key); }

		public float Evaluate(float time)
		{
			int n = _keys.Count;
			if (n == 0) return 0f;
			if (n == 1) return _keys[0].value;
			float t0 = _keys[0].time, t1 = _keys[n - 1].time, len = t1 - t0;
			if (len > 0f && (time < t0 || time > t1))
			{
				WrapMode mode = time < t0 ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop) time = t0 + Mathf.Repeat(time - t0, len);
				else if (mode == WrapMode.PingPong) time = t0 + Mathf.PingPong(time - t0, len);
			}
			if (time <= t0) return _keys[0].value;
			if (time >= t1) return _keys[n - 1].value;
			int i = 1;
			while (_keys[i].time < time) i++;
			Keyframe a = _keys[i - 1], b = _keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
		}
	}

	[Serializable]
	public struct LayerMask
	{
		/// <summary>
		/// Only these built-in layer names are known, so NameToLayer and GetMask give -1 or no bit
		/// for layers named in a project's settings, which Unity resolves.
		/// </summary>
		static readonly string[] _builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

		public static string LayerToName(int layer) { return layer >= 0 && layer < _builtin.Length ? _builtin[layer] : ""; }
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(_builtin, layerName);
		}
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l != -1) mask |= 1 << l;
			}
			return mask;
		}
	}

	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		ulong _u0;
		ulong _u1;

		public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { _u0 = ((ulong)u32_1 << 32) | u32_0; _u1 = ((ulong)u32_3 << 32) | u32_2; }

		public bool isValid { get { return _u0 != 0 || _u1 != 0; } }

		public static Hash128 Parse(string hashString)
		{
			Hash128 h = new Hash128();
			if (string.IsNullOrEmpty(hashString)) return h;
			string s = hashString.Length > 32 ? hashString.Substring(0, 32) : hashString.PadRight(32, '0');
			byte[] b = new byte[16];
			for (int i = 0; i < 16; i++)
			{
				int v;
				if (!int.TryParse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out v)) return new Hash128();
				b[i] = (byte)v;
			}
			h._u0 = BitConverter.ToUInt64(b, 0);
			h._u1 = BitConverter.ToUInt64(b, 8);
			return h;
		}

		public override string ToString()
		{
			byte[] b = new byte[16];
			BitConverter.GetBytes(_u0).CopyTo(b, 0);
			BitConverter.GetBytes(_u1).CopyTo(b, 8);
			return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
		}

		public static bool operator ==(Hash128 a, Hash128 b) { return a._u0 == b._u0 && a._u1 == b._u1; }
		public static bool operator !=(Hash128 a, Hash128 b) { return !(a == b); }
		public bool Equals(Hash128 other) { return this == other; }
		public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }
		public override int GetHashCode() { return _u0.GetHashCode() ^ _u1.GetHashCode(); }
	}
}
