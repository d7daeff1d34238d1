/*
 * Turns JSON text, or the binary node form, into JsonNode trees. Text is read by recursive
 * descent: Parse stores the text and a cursor in m_text and m_pos, and every helper reads and
 * advances that shared cursor, so calls on one instance must not overlap. The binary path is
 * static and reads from a BinaryReader; the overload with a target merges the result into an
 * existing table. Errors are FormatExceptions built by Error with the cursor position. Only
 * Load(string) turns them into null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace TinyJSON
{
    // Reads JSON text, and the binary form of a JsonNode, into JsonNodes.
    // Numbers become the smallest of INT, LONG, ULONG that holds them; with a fraction or exponent, DOUBLE.
    //
    // Binary form (little-endian, as BinaryWriter writes it): one byte (byte)JsonNode.Type, then the value:
    //   NULL nothing; BOOL one byte 0/1; SHORT, USHORT 2 bytes; INT, UINT, FLOAT 4; LONG, ULONG, DOUBLE 8;
    //   STRING a 7-bit encoded byte count and the UTF-8 bytes (BinaryWriter.Write(string));
    //   ARRAY a 7-bit encoded count (BinaryWriter.Write7BitEncodedInt), then each item;
    //   TABLE a 7-bit encoded count, then each key (as a STRING value, no type byte) and its node.
    public class Parser
    {
        /// <summary>
        /// Both are reset by each Parse call.
        /// </summary>
        private string m_text;
        private int m_pos;

        public Parser()
        {
        }

        // The node of a JSON text; null when the text is not JSON.
        public JsonNode Load(string text)
        {
            // Only FormatException becomes null here; the byte overload lets it through.
            try
            {
                return Parse(text);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        // UTF-8 JSON text; throws a FormatException when it is not JSON.
        public JsonNode Load(byte[] data)
        {
            return Parse(Encoding.UTF8.GetString(data));
        }

        public JsonNode LoadBinary(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
            {
                JsonNode node = ReadBinary(reader);
                // One node must use the whole array, so trailing bytes throw; a stream that ends
                // too early makes BinaryReader throw EndOfStreamException instead.
                if (reader.BaseStream.Position != reader.BaseStream.Length)
                {
                    throw new FormatException("data after the JSON node");
                }
                return node;
            }
        }

        // Loads the binary form and merges it into target's table: key by key, a table into a table
        // (nested too), any other value replaces. Returns target, or the loaded node when either is no table.
        public JsonNode LoadBinary(byte[] data, JsonNode target)
        {
            // The node is fully read before merging, so bad data throws and leaves target
            // unchanged.
            return Merge(target, LoadBinary(data));
        }

        private static JsonNode Merge(JsonNode target, JsonNode incre)
        {
            // For example, target {a:{x:1,y:2}} merged with {a:{y:3}} gives {a:{x:1,y:3}}, but
            // merged with {a:5} gives {a:5}.
            if (target == null || !target.IsTable() || !incre.IsTable())
            {
                return incre;
            }
            // Each incoming key is merged and stored back, so keys found only in target stay as
            // they were.
            foreach (KeyValuePair<string, JsonNode> pair in (Dictionary<string, JsonNode>)incre)
            {
                target[pair.Key] = Merge(target[pair.Key], pair.Value);
            }
            return target;
        }

        private static JsonNode ReadBinary(BinaryReader reader)
        {
            // The cast accepts any byte; a value that no case names reaches the throw after the
            // switch.
            JsonNode.Type type = (JsonNode.Type)reader.ReadByte();
            switch (type)
            {
                case JsonNode.Type.NULL: return JsonNode.NewNull();
                case JsonNode.Type.BOOL: return JsonNode.NewBool(reader.ReadBoolean());
                case JsonNode.Type.SHORT: return JsonNode.NewShort(reader.ReadInt16());
                case JsonNode.Type.USHORT: return JsonNode.NewUShort(reader.ReadUInt16());
                case JsonNode.Type.INT: return JsonNode.NewInt(reader.ReadInt32());
                case JsonNode.Type.UINT: return JsonNode.NewUInt(reader.ReadUInt32());
                case JsonNode.Type.FLOAT: return JsonNode.NewFloat(reader.ReadSingle());
                case JsonNode.Type.DOUBLE: return JsonNode.NewDouble(reader.ReadDouble());
                case JsonNode.Type.LONG: return JsonNode.NewLong(reader.ReadInt64());
                case JsonNode.Type.ULONG: return JsonNode.NewULong(reader.ReadUInt64());
                case JsonNode.Type.STRING: return JsonNode.NewString(reader.ReadString());
                case JsonNode.Type.ARRAY:
                {
                    JsonNode array = JsonNode.NewArray();
                    List<JsonNode> list = (List<JsonNode>)array;
                    // The count is read once, in the loop header, before any item.
                    for (int i = 0, n = ReadCount(reader); i < n; i++)
                    {
                        list.Add(ReadBinary(reader));
                    }
                    return array;
                }
                case JsonNode.Type.TABLE:
                {
                    JsonNode table = JsonNode.NewTable();
                    for (int i = 0, n = ReadCount(reader); i < n; i++)
                    {
                        string key = reader.ReadString();
                        table[key] = ReadBinary(reader);
                    }
                    return table;
                }
            }
            throw new FormatException("unknown JSON node type " + (int)type);
        }

        private static int ReadCount(BinaryReader reader)
        {
            // Read7BitEncodedInt itself throws FormatException beyond five bytes; this check
            // rejects the negative values five bytes can still encode.
            int n = reader.Read7BitEncodedInt();
            if (n < 0)
            {
                throw new FormatException("bad count");
            }
            return n;
        }

        private JsonNode Parse(string text)
        {
            if (text == null)
            {
                // Null becomes a FormatException so that Load(string) also returns null for it.
                throw new FormatException("no text");
            }
            m_text = text;
            m_pos = 0;
            // Exactly one value, then only whitespace: "[1] x" fails with "text after the value".
            JsonNode node = ParseValue();
            SkipSpace();
            if (m_pos < m_text.Length)
            {
                throw Error("text after the value");
            }
            return node;
        }

        private JsonNode ParseValue()
        {
            SkipSpace();
            if (m_pos >= m_text.Length)
            {
                throw Error("no value");
            }
            // The first character after spaces picks the kind of value; a number must start with
            // '-' or a digit, so "+1" and ".5" fail.
            char c = m_text[m_pos];
            switch (c)
            {
                case '{': return ParseTable();
                case '[': return ParseArray();
                case '"': return JsonNode.NewString(ParseString());
                case 't': return Word("true", JsonNode.NewBool(true));
                case 'f': return Word("false", JsonNode.NewBool(false));
                case 'n': return Word("null", JsonNode.NewNull());
            }
            if (c == '-' || (c >= '0' && c <= '9'))
            {
                return ParseNumber();
            }
            throw Error("unexpected '" + c + "'");
        }

        private JsonNode ParseTable()
        {
            JsonNode table = JsonNode.NewTable();
            m_pos++;
            SkipSpace();
            if (Peek() == '}')
            {
                m_pos++;
                return table;
            }
            while (true)
            {
                SkipSpace();
                // Peek gives '\0' at the end, so an unfinished table fails here; after a ',' a key
                // is required, so {"a":1,} fails too.
                if (Peek() != '"')
                {
                    throw Error("a key must be a string");
                }
                string key = ParseString();
                SkipSpace();
                if (Next() != ':')
                {
                    throw Error("':' expected");
                }
                table[key] = ParseValue();
                SkipSpace();
                // Next throws at the end of the text, so a missing '}' fails with "unexpected
                // end".
                char c = Next();
                if (c == '}')
                {
                    return table;
                }
                if (c != ',')
                {
                    throw Error("',' or '}' expected");
                }
            }
        }

        private JsonNode ParseArray()
        {
            JsonNode array = JsonNode.NewArray();
            List<JsonNode> list = (List<JsonNode>)array;
            m_pos++;
            SkipSpace();
            // An empty array returns at once; a trailing comma, as in [1,], makes ParseValue fail
            // on ']'.
            if (Peek() == ']')
            {
                m_pos++;
                return array;
            }
            while (true)
            {
                list.Add(ParseValue());
                SkipSpace();
                char c = Next();
                if (c == ']')
                {
                    return array;
                }
                if (c != ',')
                {
                    throw Error("',' or ']' expected");
                }
            }
        }

        private string ParseString()
        {
            StringBuilder sb = new StringBuilder();
            // Steps past the opening quote; Next throws at the end, so an unclosed string fails.
            m_pos++;
            while (true)
            {
                char c = Next();
                if (c == '"')
                {
                    return sb.ToString();
                }
                // Any other character, raw newlines and control characters included, is copied as
                // it stands.
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                c = Next();
                switch (c)
                {
                    case '"': case '\\': case '/': sb.Append(c); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        // Exactly four hex digits must follow; each escape yields one UTF-16 unit
                        // of at most 0xFFFF, so a surrogate pair arrives as two escapes appended
                        // one after the other.
                        if (m_pos + 4 > m_text.Length
                            || !int.TryParse(m_text.Substring(m_pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                        {
                            throw Error("bad \\u escape");
                        }
                        sb.Append((char)code);
                        m_pos += 4;
                        break;
                    default: throw Error("bad escape '\\" + c + "'");
                }
            }
        }

        private JsonNode ParseNumber()
        {
            int start = m_pos;
            bool real = false;
            // Each part must have at least one digit (SkipDigits throws otherwise), so "-", "1."
            // and "1e" fail; leading zeros as in "007" pass.
            if (Peek() == '-')
            {
                m_pos++;
            }
            SkipDigits();
            if (Peek() == '.')
            {
                real = true;
                m_pos++;
                SkipDigits();
            }
            if (Peek() == 'e' || Peek() == 'E')
            {
                real = true;
                m_pos++;
                if (Peek() == '+' || Peek() == '-')
                {
                    m_pos++;
                }
                SkipDigits();
            }

            string s = m_text.Substring(start, m_pos - start);
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Integers try int, then long, then ulong: 42 gives INT, 3000000000 gives LONG,
            // 10000000000000000000 gives ULONG, and anything beyond ulong falls through to DOUBLE.
            if (!real)
            {
                int i;
                long l;
                ulong ul;
                if (int.TryParse(s, NumberStyles.AllowLeadingSign, ci, out i))
                {
                    return JsonNode.NewInt(i);
                }
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, ci, out l))
                {
                    return JsonNode.NewLong(l);
                }
                // NumberStyles.None rejects a sign, so only positive values above long's range
                // become ULONG.
                if (ulong.TryParse(s, NumberStyles.None, ci, out ul))
                {
                    return JsonNode.NewULong(ul);
                }
            }
            double d;
            // The invariant culture makes '.' the decimal point whatever the machine's culture.
            if (!double.TryParse(s, NumberStyles.Float, ci, out d))
            {
                throw Error("bad number '" + s + "'");
            }
            return JsonNode.NewDouble(d);
        }

        private void SkipDigits()
        {
            int start = m_pos;
            while (m_pos < m_text.Length && m_text[m_pos] >= '0' && m_text[m_pos] <= '9')
            {
                m_pos++;
            }
            if (m_pos == start)
            {
                throw Error("digit expected");
            }
        }

        private JsonNode Word(string word, JsonNode node)
        {
            // An ordinal compare, so "True" fails; letters right after the word, as in "nullx",
            // are left to the caller, which then fails on them.
            if (string.CompareOrdinal(m_text, m_pos, word, 0, word.Length) != 0)
            {
                throw Error(word + " expected");
            }
            m_pos += word.Length;
            return node;
        }

        private void SkipSpace()
        {
            // char.IsWhiteSpace accepts more than JSON's four space characters, and a byte-order
            // mark is skipped anywhere between tokens.
            while (m_pos < m_text.Length && (char.IsWhiteSpace(m_text[m_pos]) || m_text[m_pos] == '\uFEFF'))
            {
                m_pos++;
            }
        }

        private char Peek()
        {
            // '\0' at the end lets callers compare without a bounds check.
            return m_pos < m_text.Length ? m_text[m_pos] : '\0';
        }

        private char Next()
        {
            if (m_pos >= m_text.Length)
            {
                throw Error("unexpected end");
            }
            // Unlike Peek, reaching the end here is an error.
            return m_text[m_pos++];
        }

        private FormatException Error(string what)
        {
            // The position is the cursor when the error is built, often just past the character
            // that Next consumed.
            return new FormatException("JSON: " + what + " at " + m_pos);
        }
    }
}
