/*
 * Holds a code with an integer type and a string value, built only from JSON. ParseJsonString
 * reads lower-case "type" and "value" fields into JsonCode through JsonUtility. CreateCode then
 * copies them into a new PCOCode, whose setters are private.
 */
using System;
using UnityEngine;

namespace PelreRa.Sdk.Code
{
	public class PCOCode
	{
		public PCOCode() {}

		public string Value { get; private set; }
		public int Type { get; private set; }

		public static PCOCode ParseJsonString(string json)
		{
			JsonCode jc = JsonUtility.FromJson<JsonCode>(json);
			return jc.CreateCode();
		}

		public string ToJsonString()
		{
			return "{Type:" + Type + ",Value:" + Value + "}";
		}

		[Serializable]
		public class JsonCode
		{
			public int type;
			public String value;

			public PCOCode CreateCode()
			{
				var code = new PCOCode();
				code.Type = type;
				code.Value = value;
				return code;
			}
		}
	}
}
