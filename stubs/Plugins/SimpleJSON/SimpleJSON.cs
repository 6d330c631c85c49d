// Stand-in for the SimpleJSON library (old API with JSONClass): a JSON node tree; parsing is handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace SimpleJSON
{
	public class JSONNode
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual void Add(JSONNode aItem) { Add("", aItem); }
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
		public override string ToString() { return "JSONNode"; }

		/// <summary>
		/// Numbers are read and written with the invariant culture here; SimpleJSON's own accessors
		/// use the current culture, so under a comma-decimal locale values can read or write
		/// differently there.
		/// </summary>
		public virtual int AsInt { get { int v; return int.TryParse(Value, NumberStyles.Integer, Inv, out v) ? v : 0; } set { Value = value.ToString(Inv); } }
		public virtual long AsLong { get { long v; return long.TryParse(Value, NumberStyles.Integer, Inv, out v) ? v : 0L; } set { Value = value.ToString(Inv); } }
		public virtual float AsFloat { get { float v; return float.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0f; } set { Value = value.ToString(Inv); } }
		public virtual double AsDouble { get { double v; return double.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0.0; } set { Value = value.ToString(Inv); } }
		public virtual bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
			set { Value = value ? "true" : "false"; }
		}
		public virtual JSONArray AsArray { get { return this as JSONArray; } }
		public virtual JSONClass AsObject { get { return this as JSONClass; } }

		float Part(string key, int index) { return this is JSONArray ? this[index].AsFloat : this[key].AsFloat; }
		protected static JSONClass Floats(string keys, params float[] v)
		{
			JSONClass c = new JSONClass();
			for (int i = 0; i < v.Length; i++) c.Add(keys[i].ToString(), new JSONData(v[i]));
			return c;
		}
		protected virtual void SetFloats(string keys, params float[] v)
		{
			for (int i = 0; i < v.Length; i++)
			{
				if (this is JSONArray) this[i] = new JSONData(v[i]);
				else this[keys[i].ToString()] = new JSONData(v[i]);
			}
		}
		public Vector3 AsVector3 { get { return new Vector3(Part("x", 0), Part("y", 1), Part("z", 2)); } set { SetFloats("xyz", value.x, value.y, value.z); } }
		public Vector4 AsVector4 { get { return new Vector4(Part("x", 0), Part("y", 1), Part("z", 2), Part("w", 3)); } set { SetFloats("xyzw", value.x, value.y, value.z, value.w); } }
		public Color AsColor
		{
			get { JSONNode a = this is JSONArray ? this[3] : this["a"]; return new Color(Part("r", 0), Part("g", 1), Part("b", 2), a is JSONLazyCreator ? 1f : a.AsFloat); }
			set { SetFloats("rgba", value.r, value.g, value.b, value.a); }
		}

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return (d == null) ? null : d.Value; }
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator) return true;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal static string Escape(string aText)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in aText ?? "")
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		public static JSONNode Parse(string aJSON)
		{
			// Empty, null or malformed text gives null here, where SimpleJSON's own parser throws
			// on some malformed text.
			if (string.IsNullOrEmpty(aJSON)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					return FromElement(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static JSONNode FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass c = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) c.Add(p.Name, FromElement(p.Value));
					return c;
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) a.Add(FromElement(item));
					return a;
				case JsonValueKind.String: return new JSONData(e.GetString());
				case JsonValueKind.True: return new JSONData("true");
				case JsonValueKind.False: return new JSONData("false");
				case JsonValueKind.Null: return new JSONData("null");
				default: return new JSONData(e.GetRawText());
			}
		}
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= m_List.Count) ? new JSONLazyCreator(this) : m_List[aIndex]; }
			set
			{
				if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value);
				else m_List[aIndex] = value;
			}
		}
		public override JSONNode this[string aKey] { get { return new JSONLazyCreator(this); } set { m_List.Add(value); } }
		public override int Count { get { return m_List.Count; } }
		public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem); }
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count) return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		public override JSONNode Remove(JSONNode aNode) { m_List.Remove(aNode); return aNode; }
		public override string ToString() { return "[ " + string.Join(", ", m_List.Select(n => n.ToString())) + " ]"; }
	}

	public class JSONClass : JSONNode
	{
		Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(this, aKey); }
			set { m_Dict[aKey] = value; }
		}
		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= m_Dict.Count) ? null : m_Dict.ElementAt(aIndex).Value; }
			set
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count) return;
				m_Dict[m_Dict.ElementAt(aIndex).Key] = value;
			}
		}
		public override int Count { get { return m_Dict.Count; } }
		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey)) m_Dict[aKey] = aItem;
			else m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}
		public override JSONNode Remove(string aKey)
		{
			JSONNode tmp;
			if (aKey == null || !m_Dict.TryGetValue(aKey, out tmp)) return null;
			m_Dict.Remove(aKey);
			return tmp;
		}
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count) return null;
			KeyValuePair<string, JSONNode> item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		public override JSONNode Remove(JSONNode aNode)
		{
			KeyValuePair<string, JSONNode> item = m_Dict.FirstOrDefault(k => ReferenceEquals(k.Value, aNode));
			if (item.Key == null) return null;
			m_Dict.Remove(item.Key);
			return aNode;
		}
		public override string ToString() { return "{" + string.Join(", ", m_Dict.Select(n => "\"" + Escape(n.Key) + "\":" + n.Value.ToString())) + "}"; }
	}

	public class JSONData : JSONNode
	{
		string m_Data;

		public override string Value { get { return m_Data; } set { m_Data = value; } }
		public JSONData(string aData) { m_Data = aData; }
		public JSONData(float aData) { AsFloat = aData; }
		public JSONData(double aData) { AsDouble = aData; }
		public JSONData(bool aData) { AsBool = aData; }
		public JSONData(int aData) { AsInt = aData; }
		public JSONData(long aData) { AsLong = aData; }
		public override string ToString() { return "\"" + Escape(m_Data) + "\""; }
	}

	public class JSONLazyCreator : JSONNode
	{
		JSONNode m_Node;
		string m_Key;

		public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; }
		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		void Set(JSONNode aVal)
		{
			if (ReferenceEquals(m_Node, null)) return;
			if (m_Key == null) m_Node.Add(aVal);
			else m_Node.Add(m_Key, aVal);
			m_Node = null;
		}

		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this); }
			set { JSONArray tmp = new JSONArray(); tmp.Add(value); Set(tmp); }
		}
		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { JSONClass tmp = new JSONClass(); tmp.Add(aKey, value); Set(tmp); }
		}
		public override void Add(JSONNode aItem) { JSONArray tmp = new JSONArray(); tmp.Add(aItem); Set(tmp); }
		public override void Add(string aKey, JSONNode aItem) { JSONClass tmp = new JSONClass(); tmp.Add(aKey, aItem); Set(tmp); }
		public override string Value { get { return ""; } set { Set(new JSONData(value)); } }
		protected override void SetFloats(string keys, params float[] v) { Set(Floats(keys, v)); }
		public override bool Equals(object obj) { return obj == null || ReferenceEquals(this, obj); }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return ""; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
	}
}
