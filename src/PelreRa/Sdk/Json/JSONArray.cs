/*
 * Writes a list of JSON values as text: "[", each value through its own AppendToStringBuilder with
 * commas between them, then "]". A null list becomes an empty one, which prints "[]".
 */
using System.Collections.Generic;
using System.Text;

namespace PelreRa.Sdk.Json
{
    public class JSONArray
    {
        protected List<JSONValue> values;

        public JSONArray(List<JSONValue> items)
        {
            values = items ?? new List<JSONValue>();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(values.Count * 8);
            sb.Append('[');
            for (int i = 0; i < values.Count; ++i)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                values[i].AppendToStringBuilder(sb);
            }
            sb.Append(']');
            return sb.ToString();
        }
    }
}
