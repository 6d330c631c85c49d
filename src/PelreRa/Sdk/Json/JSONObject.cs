/*
 * Parses and builds JSON objects held as a name-to-JSONValue dictionary. Parse and ParseArray
 * start a hand-written recursive descent that walks the text with one index passed by ref.
 * ParseValue dispatches on the first non-space character to the string, object, array, number,
 * bool or null reader, and each reader leaves the index on the last character it consumed so the
 * caller steps past it with start++. A malformed piece makes its reader return null, which travels
 * up so the whole parse yields null. Typed getters read through GetJSONValue, which substitutes an
 * invalid value for missing names so each getter falls back to a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PelreRa.Sdk.Json
{
    public class JSONObject
    {
        public static readonly object NullObject = JSONValue.NullObject;
        /// <summary>
        /// Characters that end a number; ParseNumber takes everything up to the first of them, so a
        /// number must be followed by one.
        /// </summary>
        protected static readonly char[] NUMBERENDCHARS = { ',', '}', ']' };

        protected Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

        public JSONObject()
        {
        }

        public int Length
        {
            get
            {
                return values.Count;
            }
        }

        public bool Has(string name)
        {
            return values.ContainsKey(name);
        }

        /// <summary>
        /// True only for a name stored as JSON null; a missing name gives false, so use Has to tell
        /// the two apart.
        /// </summary>
        public bool IsNull(string name)
        {
            return GetJSONValue(name).IsNull;
        }

        /// <summary>
        /// Returns the boxed value, NullObject for a stored JSON null, and null for a missing name.
        /// </summary>
        public object Get(string name)
        {
            return GetJSONValue(name).Value;
        }

        public bool GetBoolean(string name)
        {
            return OptBoolean(name, false);
        }

        public bool OptBoolean(string name, bool fallback)
        {
            return GetJSONValue(name).OptBoolean(fallback);
        }

        /// <summary>
        /// Accepts int and double entries but not long ones, which fall back to 0.0.
        /// </summary>
        public double GetDouble(string name)
        {
            return OptDouble(name, 0.0);
        }

        public double OptDouble(string name, double fallback)
        {
            return GetJSONValue(name).OptDouble(fallback);
        }

        /// <summary>
        /// Only an int-typed entry is returned; 3000000000 parses as long, so GetInt gives 0 for it
        /// while GetLong returns the number.
        /// </summary>
        public int GetInt(string name)
        {
            return OptInt(name, 0);
        }

        public int OptInt(string name, int fallback)
        {
            return GetJSONValue(name).OptInt(fallback);
        }

        public long GetLong(string name)
        {
            return OptLong(name, 0);
        }

        public long OptLong(string name, long fallback)
        {
            return GetJSONValue(name).OptLong(fallback);
        }

        public string GetString(string name)
        {
            return OptString(name, null);
        }

        public string OptString(string name, string fallback)
        {
            return GetJSONValue(name).OptString(fallback);
        }

        public JSONObject GetJSONObject(string name)
        {
            return GetJSONValue(name).ValueJSONObject;
        }

        public JSONArray GetJSONArray(string name)
        {
            return GetJSONValue(name).ValueJSONArray;
        }

        public JSONObject Put(string name, bool value)
        {
            return PutValue(name, JSONValue.CreateBoolean(value));
        }

        public JSONObject Put(string name, int value)
        {
            return PutValue(name, JSONValue.CreateInt(value));
        }

        public JSONObject Put(string name, long value)
        {
            return PutValue(name, JSONValue.CreateLong(value));
        }

        public JSONObject Put(string name, double value)
        {
            return PutValue(name, JSONValue.CreateDouble(value));
        }

        /// <summary>
        /// A null value is stored as JSON null, while an unsupported type such as float makes
        /// CreateObject return null, so PutValue stores nothing.
        /// </summary>
        public JSONObject Put(string name, object value)
        {
            return PutValue(name, JSONValue.CreateObject(value));
        }

        /// <summary>
        /// Unlike Put, a null value leaves the object unchanged instead of storing JSON null.
        /// </summary>
        public JSONObject PutOpt(string name, object value)
        {
            return value != null ? Put(name, value) : this;
        }

        /// <summary>
        /// Get returns null only for a missing name, since a stored JSON null yields NullObject; so
        /// JSON null entries are removed too, and NullObject is returned for them.
        /// </summary>
        public object Remove(string name)
        {
            object prev = Get(name);
            if (prev != null)
            {
                values.Remove(name);
            }
            return prev;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(values.Count * 12);
            sb.Append('{');
            foreach (KeyValuePair<string, JSONValue> pair in values)
            {
                JSONValue.EscapeToBuilderWithQuotes(sb, pair.Key);
                sb.Append(':');
                pair.Value.AppendToStringBuilder(sb);
                sb.Append(',');
            }
            // Every pair is followed by a comma and the last one is dropped here; with no pairs
            // the builder holds only '{', so the result is "{}".
            if (sb[sb.Length - 1] == ',')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Returns null for null input, for text whose first non-space character is not '{', or for
        /// any malformed content inside.
        /// </summary>
        public static JSONObject Parse(string json)
        {
            if (json != null)
            {
                int index = 0;
                JSONObject value = ParseJSONObject(json, ref index, true);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        public static JSONArray ParseArray(string json)
        {
            if (json != null)
            {
                int index = 0;
                JSONArray value = ParseJSONArray(json, ref index, true);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// TryGetValue leaves value null for a missing name; the shared InvalidJSONValue is
        /// returned instead so callers never receive null.
        /// </summary>
        protected JSONValue GetJSONValue(string name)
        {
            JSONValue value;
            values.TryGetValue(name, out value);
            return value != null ? value : JSONValue.InvalidJSONValue;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the name already exists, so Put cannot
        /// overwrite an entry; a null name or value is skipped.
        /// </summary>
        protected JSONObject PutValue(string name, JSONValue value)
        {
            if (name != null && value != null)
            {
                values.Add(name, value);
            }
            return this;
        }

        /// <summary>
        /// On entry start is on the '{' (already checked by ParseValue when findFirstChar is
        /// false); on success start is left on the matching '}'.
        /// </summary>
        protected static JSONObject ParseJSONObject(string json, ref int start, bool findFirstChar)
        {
            if (findFirstChar && ParseNextChar(json, ref start) != '{')
            {
                return null;
            }
            int length = json.Length;
            string key;
            JSONObject result = new JSONObject();
            JSONValue value;
            char currentChar;
            bool expectNextPair = false;

            // Each pass steps past the '{' or ',' and expects a quoted key, or the closing brace
            // only if no comma came just before. For {"a":1} the key closes at index 3, ':' is at
            // 4, the value 1 at 5, and '}' at 6 returns the object. A trailing comma as in
            // {"a":1,} reaches '}' with expectNextPair set and fails.
            while (start < length)
            {
                start++;
                currentChar = ParseNextChar(json, ref start);
                if (currentChar == '"')
                {
                    key = ParseString(json, ref start);
                    if (key == null)
                    {
                        break;
                    }
                    // ParseString left start on the key's closing quote, so step past it before
                    // looking for ':'.
                    start++;
                    if (ParseNextChar(json, ref start) != ':')
                    {
                        break;
                    }
                    start++;
                    value = ParseValue(json, ref start);
                    if (value != null)
                    {
                        // A key repeated in the text makes Add throw ArgumentException rather than
                        // the parse returning null.
                        result.values.Add(key, value);
                    }
                    else
                    {
                        break;
                    }
                    start++;
                    currentChar = ParseNextChar(json, ref start);
                    expectNextPair = (currentChar == ',');
                    if (expectNextPair)
                    {
                        continue;
                    }
                }
                if (currentChar == '}' && !expectNextPair)
                {
                    return result;
                }
                break;
            }
            return null;
        }

        /// <summary>
        /// Same scheme as ParseJSONObject, for values between '[' and ']' with start left on the
        /// ']'.
        /// </summary>
        protected static JSONArray ParseJSONArray(string json, ref int start, bool findFirstChar)
        {
            if (findFirstChar && ParseNextChar(json, ref start) != '[')
            {
                return null;
            }
            char currentChar;
            int length = json.Length;
            List<JSONValue> items = new List<JSONValue>();
            JSONValue value;
            bool expectNextItem = false;

            while (start < length)
            {
                start++;
                value = ParseValue(json, ref start);
                if (value != null)
                {
                    items.Add(value);
                    start++;
                    currentChar = ParseNextChar(json, ref start);
                    expectNextItem = (currentChar == ',');
                    if (expectNextItem)
                    {
                        continue;
                    }
                }
                else
                {
                    // No value could be read, which is valid only at the ']' of an empty array
                    // such as "[]"; in "[1,]" expectNextItem is still true from the comma, so
                    // parsing fails.
                    currentChar = ParseNextChar(json, ref start);
                }
                if (currentChar == ']' && !expectNextItem)
                {
                    return new JSONArray(items);
                }
                break;
            }
            return null;
        }

        /// <summary>
        /// Skips whitespace and returns the next character without consuming it, leaving start on
        /// it, or '\0' when the text runs out.
        /// </summary>
        protected static char ParseNextChar(string json, ref int start)
        {
            int length = json.Length;
            while (start < length)
            {
                char ch = json[start];
                if (!char.IsWhiteSpace(ch))
                {
                    return ch;
                }
                start++;
            }
            return '\0';
        }

        /// <summary>
        /// With start on an opening quote, finds the next quote not escaped by counting the
        /// backslashes right before it: an odd count means escaped, so the search resumes past it.
        /// In "a\"b" the first candidate quote has one backslash and is skipped. Returns the raw
        /// text between the quotes with escape sequences left undecoded, leaves start on the
        /// closing quote, and returns null if none exists.
        /// </summary>
        protected static string ParseString(string json, ref int start)
        {
            int num;
            for (int searchStart = start + 1, length = json.Length; searchStart < length; searchStart = num + 1)
            {
                num = json.IndexOf('"', searchStart);
                if (num == -1)
                {
                    break;
                }
                int rsc = num - 1;
                bool slashIsReal = true;
                for (; rsc > start && json[rsc] == '\\'; rsc--)
                {
                    slashIsReal = !slashIsReal;
                }
                if (slashIsReal)
                {
                    string str = json.Substring(start + 1, num - start - 1);
                    start = num;
                    return str;
                }
            }
            return null;
        }

        /// <summary>
        /// The object and array readers get findFirstChar false because this check already found
        /// the opening bracket; a failed string, object or array read becomes null through the
        /// Create methods.
        /// </summary>
        protected static JSONValue ParseValue(string json, ref int start)
        {
            char currentChar = ParseNextChar(json, ref start);
            if (currentChar == '"')
            {
                return JSONValue.CreateString(ParseString(json, ref start));
            }
            if (currentChar == '{')
            {
                return JSONValue.CreateJSONObject(ParseJSONObject(json, ref start, false));
            }
            if (currentChar == '[')
            {
                return JSONValue.CreateJSONArray(ParseJSONArray(json, ref start, false));
            }
            if (currentChar == '-' || char.IsDigit(currentChar))
            {
                return ParseNumber(json, ref start);
            }
            if (currentChar == 't' || currentChar == 'T' || currentChar == 'f' || currentChar == 'F')
            {
                return ParseBool(json, ref start);
            }
            if (currentChar == 'n' || currentChar == 'N')
            {
                return ParseNull(json, ref start);
            }
            return null;
        }

        /// <summary>
        /// Takes the text up to the next ',', '}' or ']' and tries int, then long, then double, so
        /// 5 becomes int, 3000000000 long, and 1.5 or 1e3 double. Whitespace before the delimiter
        /// is allowed by these parse styles. start is set one before the delimiter; with no
        /// delimiter after the number, null is returned.
        /// </summary>
        protected static JSONValue ParseNumber(string json, ref int start)
        {
            int end = json.IndexOfAny(NUMBERENDCHARS, start);
            if (end > 0)
            {
                string str = json.Substring(start, end - start);
                int intValue;
                if (int.TryParse(str, out intValue))
                {
                    start = end - 1;
                    return JSONValue.CreateInt(intValue);
                }
                long longValue;
                if (long.TryParse(str, out longValue))
                {
                    start = end - 1;
                    return JSONValue.CreateLong(longValue);
                }
                double doubleValue;
                if (double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out doubleValue))
                {
                    start = end - 1;
                    return JSONValue.CreateDouble(doubleValue);
                }
            }
            return null;
        }

        /// <summary>
        /// Matching ignores case, so True and FALSE are accepted; start moves onto the word's last
        /// letter.
        /// </summary>
        protected static JSONValue ParseBool(string json, ref int start)
        {
            if (string.Compare(json, start, "true", 0, 4, true) == 0)
            {
                start += 3;
                return JSONValue.CreateBoolean(true);
            }
            if (string.Compare(json, start, "false", 0, 5, true) == 0)
            {
                start += 4;
                return JSONValue.CreateBoolean(false);
            }
            return null;
        }

        /// <summary>
        /// Returns the shared NullJSONValue, matched without regard to case like ParseBool.
        /// </summary>
        protected static JSONValue ParseNull(string json, ref int start)
        {
            if (string.Compare(json, start, "null", 0, 4, true) == 0)
            {
                start += 3;
                return JSONValue.NullJSONValue;
            }
            return null;
        }
    }
}
