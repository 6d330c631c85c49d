/*
 * Wraps one JSON value as a type tag plus a boxed object. Parsers and JSONObject.Put create
 * instances through the Create methods. The Opt methods read them back, returning a fallback
 * whenever the tag does not match. AppendToStringBuilder and the escape helpers write them out as
 * JSON text. Boolean and null values are shared instances, and InvalidJSONValue stands for a
 * missing entry.
 */
using System;
using System.Globalization;
using System.Text;

namespace PelreRa.Sdk.Json
{ 
    public class JSONValue
    {
        /// <summary>
        /// Sentinel boxed value for JSON null, so Value can tell a stored null from a missing one.
        /// It must stay declared above NullJSONValue: static fields initialize in textual order,
        /// and the constructor reads it.
        /// </summary>
        public static readonly object NullObject = new object();

        public static readonly JSONValue NullJSONValue = new JSONValue(TYPE_NULL, null);
        /// <summary>
        /// Returned by JSONObject for missing names; its tag matches no Opt check, so each Opt
        /// returns its fallback.
        /// </summary>
        public static readonly JSONValue InvalidJSONValue = new JSONValue(TYPE_INVALID, null);

        protected static readonly JSONValue TrueJSONValue = new JSONValue(TYPE_BOOLEAN, true);
        protected static readonly JSONValue FalseJSONValue = new JSONValue(TYPE_BOOLEAN, false);

        protected const int TYPE_INVALID = 0;
        protected const int TYPE_BOOLEAN = 1;
        protected const int TYPE_INT = 2;
        protected const int TYPE_LONG = 3;
        protected const int TYPE_DOUBLE = 4;
        protected const int TYPE_STRING = 5;
        protected const int TYPE_JSONOBJECT = 6;
        protected const int TYPE_JSONARRAY = 7;
        protected const int TYPE_NULL = 8;

        protected int _type;
        protected object _value;

        protected JSONValue(int type, object value)
        {
            _type = type;
            // Whatever value accompanies TYPE_NULL is replaced by the NullObject sentinel.
            if (_type == TYPE_NULL)
            {
                value = NullObject;
            }
            _value = value;
        }

        /// <summary>
        /// Returns one of the two shared instances, so booleans allocate nothing.
        /// </summary>
        public static JSONValue CreateBoolean(bool value)
        {
            return value ? TrueJSONValue : FalseJSONValue;
        }

        public static JSONValue CreateInt(int value)
        {
            return new JSONValue(TYPE_INT, value);
        }

        public static JSONValue CreateLong(long value)
        {
            return new JSONValue(TYPE_LONG, value);
        }

        public static JSONValue CreateDouble(double value)
        {
            return new JSONValue(TYPE_DOUBLE, value);
        }

        /// <summary>
        /// Null in gives null out; ParseValue relies on this to report a failed string, object or
        /// array read.
        /// </summary>
        public static JSONValue CreateString(string value)
        {
            return value != null ? new JSONValue(TYPE_STRING, value) : null;
        }

        public static JSONValue CreateJSONObject(JSONObject value)
        {
            return value != null ? new JSONValue(TYPE_JSONOBJECT, value) : null;
        }

        public static JSONValue CreateJSONArray(JSONArray value)
        {
            return value != null ? new JSONValue(TYPE_JSONARRAY, value) : null;
        }

        /// <summary>
        /// Picks the tag from the runtime type; null and NullObject become JSON null, and a type
        /// outside this list, such as float or decimal, returns null so JSONObject.Put stores
        /// nothing.
        /// </summary>
        public static JSONValue CreateObject(object value)
        {
			int type;
			if (value == null || value == NullObject)
			{
				type = TYPE_NULL;
			}
			else if (value is string)
			{
				type = TYPE_STRING;
			}
			else if (value is JSONObject)
			{
				type = TYPE_JSONOBJECT;
			}
			else if (value is JSONArray)
			{
				type = TYPE_JSONARRAY;
			}
			else if (value is int)
			{
				type = TYPE_INT;
			}
			else if (value is bool)
			{
				type = TYPE_BOOLEAN;
			}
			else if (value is long)
			{
				type = TYPE_LONG;
			}
			else if (value is double)
			{
				type = TYPE_DOUBLE;
			}
			else
			{
				return null;
			}
			return new JSONValue(type, value);
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }

        public bool IsNull
        {
            get
            {
                return _type == TYPE_NULL;
            }
        }

        public bool OptBoolean(bool fallback)
        {
            return _type == TYPE_BOOLEAN ? (bool)_value : fallback;
        }

        public double OptDouble(double fallback)
        {
            return (_type == TYPE_DOUBLE || _type == TYPE_INT) ? Convert.ToDouble(_value) : fallback;
        }

        /// <summary>
        /// Only int entries; a long is never narrowed, whatever its size.
        /// </summary>
        public int OptInt(int fallback)
        {
            return (_type == TYPE_INT) ? (int)_value : fallback;
        }

        public long OptLong(long fallback)
        {
            return (_type == TYPE_LONG || _type == TYPE_INT) ? Convert.ToInt64(_value) : fallback;
        }

        public string OptString(string fallback)
        {
            return (_type == TYPE_STRING) ? (string)_value : fallback;
        }

        public JSONObject ValueJSONObject
        {
            get
            {
                return (_type == TYPE_JSONOBJECT) ? (JSONObject)_value : null;
            }
        }

        public JSONArray ValueJSONArray
        {
            get
            {
                return (_type == TYPE_JSONARRAY) ? (JSONArray)_value : null;
            }
        }

        public void AppendToStringBuilder(StringBuilder sb)
        {
            switch (_type)
            {
                case TYPE_NULL:
                    sb.Append("null");
                    break;
                case TYPE_STRING:
                    EscapeToBuilderWithQuotes(sb, (string)_value);
                    break;
                case TYPE_BOOLEAN:
                    // bool.ToString gives True or False, lowered here to JSON's true and false.
                    sb.Append(_value.ToString().ToLower());
                    break;
                // Numbers use the invariant culture so the decimal separator is always '.', e.g.
                // 1.5; a JSONObject is written through its own ToString.
                default:
                    sb.Append(Convert.ToString(_value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        public static void EscapeToBuilderWithQuotes(StringBuilder sb, string original)
        {
            sb.Append('"');
            EscapeToBuilder(sb, original);
            sb.Append('"');
        }
        /// <summary>
        /// Copies runs of plain characters in one Append and replaces each special character with a
        /// backslash pair. start marks where the pending run begins and readLength its size; an
        /// escaped character flushes the run, then advances start past itself. For a, newline, b:
        /// "a" is flushed at the newline, \n is written, and "b" is flushed at the end.
        /// </summary>
        public static void EscapeToBuilder(StringBuilder sb, string original)
        {
            int start = 0;
            int readLength = 0;
            char escapedChar;
            foreach (char c in original)
            {
                switch (c)
                {
                    case '/':
                        escapedChar = '/';
                        break;
                    case '\\':
                        escapedChar = '\\';
                        break;
                    case '"':
                        escapedChar = '"';
                        break;
                    case '\n':
                        escapedChar = 'n';
                        break;
                    case '\r':
                        escapedChar = 'r';
                        break;
                    case '\t':
                        escapedChar = 't';
                        break;
                    case '\b':
                        escapedChar = 'b';
                        break;
                    case '\f':
                        escapedChar = 'f';
                        break;
                    default:
                        escapedChar = '\0';
                        break;
                }
                if (escapedChar != '\0')
                {
                    if (readLength > 0)
                    {
                        sb.Append(original, start, readLength);
                        start += readLength;
                        readLength = 0;
                    }
                    start++; // skip the character we just handled
                    sb.Append('\\');
                    sb.Append(escapedChar);
                }
                else
                {
                    readLength++;
                }
            }
            if (readLength > 0)
            {
                sb.Append(original, start, readLength);
            }
        }
	}
}
