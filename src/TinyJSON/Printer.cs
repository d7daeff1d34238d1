/*
 * Serialises a JsonNode tree into JSON text. String creates one StringBuilder and calls Write at
 * depth 0. Write picks output by node kind and recurses into array items and table values at depth
 * plus one. Strings go through WriteString, reals through WriteReal, and NewLine adds the
 * pretty-mode line breaks. A null node or an unlisted kind prints null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TinyJSON
{
    // Writes a JsonNode as JSON text: compact, or pretty (one item a line, indented by 4 spaces).
    // A FLOAT or DOUBLE keeps a fraction part ("1.0"), so the text parses back as a DOUBLE; NaN and
    // infinities, which JSON can't hold, print as null.
    public class Printer
    {
        /// <summary>
        /// Set only by the constructors; it decides whether NewLine writes anything and whether a
        /// table colon is followed by a space.
        /// </summary>
        private bool m_pretty;

        public Printer() : this(false)
        {
        }

        public Printer(bool pretty)
        {
            m_pretty = pretty;
        }

        public string String(JsonNode node)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, node, 0);
            return sb.ToString();
        }

        private void Write(StringBuilder sb, JsonNode node, int depth)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // A null node counts as NULL without calling GetKind, so it falls to the default case
            // and prints null.
            switch (node == null ? JsonNode.Type.NULL : node.GetKind())
            {
                case JsonNode.Type.BOOL:
                    sb.Append((bool)node ? "true" : "false");
                    break;
                case JsonNode.Type.SHORT:
                case JsonNode.Type.USHORT:
                case JsonNode.Type.INT:
                case JsonNode.Type.UINT:
                case JsonNode.Type.LONG:
                    // These kinds all print through the long conversion; ULONG has its own case
                    // because values above long.MaxValue only fit in ulong.
                    sb.Append(((long)node).ToString(ci));
                    break;
                case JsonNode.Type.ULONG:
                    sb.Append(((ulong)node).ToString(ci));
                    break;
                case JsonNode.Type.FLOAT:
                    // The float's own round-trip text is used, so 0.1f prints "0.1" rather than
                    // the longer digits of its double widening; the double value only serves the
                    // NaN and infinity check.
                    WriteReal(sb, (double)node, ((float)node).ToString("R", ci));
                    break;
                case JsonNode.Type.DOUBLE:
                    WriteReal(sb, (double)node, ((double)node).ToString("R", ci));
                    break;
                case JsonNode.Type.STRING:
                    WriteString(sb, (string)node);
                    break;
                case JsonNode.Type.ARRAY:
                {
                    List<JsonNode> list = (List<JsonNode>)node;
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        // The comma goes before every item but the first, then the line break, so
                        // in pretty mode each comma ends the previous item's line.
                        sb.Append(i > 0 ? "," : "");
                        NewLine(sb, depth + 1);
                        Write(sb, list[i], depth + 1);
                    }
                    // An empty array prints "[]" with no break even when pretty; otherwise the
                    // closing bracket sits at the parent's indent, e.g. pretty [1,2] at depth 0
                    // gives "[\n    1,\n    2\n]".
                    if (list.Count > 0)
                    {
                        NewLine(sb, depth);
                    }
                    sb.Append(']');
                    break;
                }
                case JsonNode.Type.TABLE:
                {
                    Dictionary<string, JsonNode> table = (Dictionary<string, JsonNode>)node;
                    sb.Append('{');
                    bool first = true;
                    // Keys come out in the dictionary's enumeration order, and each key is escaped
                    // like any string.
                    foreach (KeyValuePair<string, JsonNode> pair in table)
                    {
                        sb.Append(first ? "" : ",");
                        first = false;
                        NewLine(sb, depth + 1);
                        WriteString(sb, pair.Key);
                        sb.Append(m_pretty ? ": " : ":");
                        Write(sb, pair.Value, depth + 1);
                    }
                    if (table.Count > 0)
                    {
                        NewLine(sb, depth);
                    }
                    sb.Append('}');
                    break;
                }
                default:
                    sb.Append("null");
                    break;
            }
        }

        private void NewLine(StringBuilder sb, int depth)
        {
            if (m_pretty)
            {
                // The indent is depth times 4 spaces, e.g. depth 2 gives 8.
                sb.Append('\n').Append(' ', depth * 4);
            }
        }

        private static void WriteReal(StringBuilder sb, double value, string text)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                sb.Append("null");
                return;
            }
            sb.Append(text);
            // A whole number such as 3.0 gives "R" text "3", which becomes "3.0"; text in exponent
            // form such as "1E+20" is left unchanged.
            if (text.IndexOfAny(new char[] { '.', 'E', 'e' }) < 0)
            {
                sb.Append(".0");
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            // A null string prints as bare null, not as quotes.
            if (s == null)
            {
                sb.Append("null");
                return;
            }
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
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
