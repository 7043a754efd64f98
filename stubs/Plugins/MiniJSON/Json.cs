// Stand-in for MiniJSON (Calvin Rien's public-domain JSON helper): Json.Serialize writes
// dictionaries (as objects), lists and arrays, strings (escaped), numbers, booleans and null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            var sb = new StringBuilder();
            WriteValue(sb, obj);
            return sb.ToString();
        }

        static void WriteValue(StringBuilder sb, object value)
        {
            // Enums are written as their number here, while MiniJSON writes an enum's name as a
            // string.
            if (value == null)
                sb.Append("null");
            else if (value is string s)
                WriteString(sb, s);
            else if (value is bool b)
                sb.Append(b ? "true" : "false");
            else if (value is char c)
                WriteString(sb, c.ToString());
            else if (value is IDictionary dict)
                WriteObject(sb, dict);
            else if (value is IList list)
                WriteArray(sb, list);
            else if (value is float f)
                sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
            else if (value is double d)
                sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
            else if (value is int || value is uint || value is long || value is ulong || value is short
                || value is ushort || value is byte || value is sbyte || value is decimal)
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is Enum)
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            else
                WriteString(sb, value.ToString());
        }

        static void WriteObject(StringBuilder sb, IDictionary dict)
        {
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry e in dict)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteString(sb, e.Key.ToString());
                sb.Append(':');
                WriteValue(sb, e.Value);
            }
            sb.Append('}');
        }

        static void WriteArray(StringBuilder sb, IList list)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                WriteValue(sb, list[i]);
            }
            sb.Append(']');
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ' || c > '~')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
