/*
 * Represents a JSON value as a tree of JsonNode objects, where each node is one of the nested
 * subclasses created by the implicit conversions or the New* factory methods. The base class
 * answers every Is* query with false and makes every As* accessor throw InvalidCastException, so
 * each subclass overrides only the queries and conversions it supports. Callers read values
 * through the explicit cast operators, which dispatch to the protected As* overrides. Indexer
 * getters return the shared null_node for missing entries instead of throwing, so lookups chain,
 * e.g. node["a"]["b"][0], and end in a null node that tests false.
 */
using System;
using System.Collections.Generic;

namespace TinyJSON
{
    // A JsonNode is a union structure which can hold one of several
    // types of data: strings, numbers, arrays (indexed by leading
    // position), tables (indexed by key name), or one of true,
    // false, or null.
    public class JsonNode
    {
        // These are the types of data that can be stored in a JsonNode.
        public enum Type
        {
            /// <summary>
            /// Each concrete subclass below returns one of these from GetKind; a bare JsonNode also
            /// reports NULL.
            /// </summary>
            NULL, BOOL, SHORT, USHORT, INT, UINT, FLOAT, DOUBLE, LONG, ULONG, STRING, ARRAY, TABLE
        };

        /// <summary>
        /// Single shared NullNode returned by the indexer getters for absent entries, so a failed
        /// lookup allocates nothing; NewNull and the array setter's padding create fresh NullNode
        /// instances instead.
        /// </summary>
        protected static NullNode null_node = new NullNode();

        public JsonNode() { }

        // Abstract value access
        public virtual Type GetKind() { return Type.NULL; }
        public virtual bool IsNull() { return false; }
        public virtual bool IsBool() { return false; }
        /// <summary>
        /// The numeric queries ask whether the stored value fits the named type, not whether it was
        /// stored as that type: a ShortNode holding 5 answers true to IsShort, IsUShort, IsInt,
        /// IsUInt, IsLong and IsULong.
        /// </summary>
        public virtual bool IsShort() { return false; }
        public virtual bool IsUShort() { return false; }
        public virtual bool IsInt() { return false; }
        public virtual bool IsUInt() { return false; }
        public virtual bool IsLong() { return false; }
        public virtual bool IsULong() { return false; }
        public virtual bool IsFloat() { return false; }
        public virtual bool IsDouble() { return false; }
        public virtual bool IsNumber() { return false; }
        public virtual bool IsString() { return false; }
        public virtual bool IsArray() { return false; }
        public virtual bool IsTable() { return false; }
        /// <summary>
        /// Protected so they are reached through the explicit cast operators below; any kind that
        /// does not override one makes the matching cast throw InvalidCastException.
        /// </summary>
        protected virtual bool AsBool() { throw new InvalidCastException(); }
        protected virtual short AsShort() { throw new InvalidCastException(); }
        protected virtual ushort AsUShort() { throw new InvalidCastException(); }
        protected virtual int AsInt() { throw new InvalidCastException(); }
        protected virtual uint AsUInt() { throw new InvalidCastException(); }
        protected virtual long AsLong() { throw new InvalidCastException(); }
        protected virtual ulong AsULong() { throw new InvalidCastException(); }
        protected virtual float AsFloat() { throw new InvalidCastException(); }
        protected virtual double AsDouble() { throw new InvalidCastException(); }
        /// <summary>
        /// Unlike the other accessors this has a working default that falls back to the node's
        /// ToString text, e.g. an IntNode holding 42 yields "42" and a NullNode yields "null".
        /// </summary>
        protected virtual string AsString() { return ToString(); }
        protected virtual List<JsonNode> AsArray() { throw new InvalidCastException(); }
        protected virtual Dictionary<string, JsonNode> AsTable() { throw new InvalidCastException(); }

        // Abstract collection structure
        public virtual void Clear() { throw new NotImplementedException(); }

        // Abstract array operators
        public virtual int Count
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Reading an index from a node that is not an array returns the shared null node, while
        /// writing throws NotImplementedException unless ArrayNode overrides it.
        /// </summary>
        public virtual JsonNode this[int index]
        {
            get { return null_node; }
            set { throw new NotImplementedException(); }
        }

        // Abstract table operators
        public virtual JsonNode this[string key]
        {
            // Same contract for string keys: reads on a non-table yield the shared null node, and
            // writes throw unless TableNode overrides them.
            get { return null_node; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// TableNode overrides only this key overload and ArrayNode only the index overload, so
        /// calling the other overload on either collection throws NotImplementedException.
        /// </summary>
        public virtual void Remove(string key)
        {
            throw new NotImplementedException();
        }

        public virtual void Remove(int index)
        {
            throw new NotImplementedException();
        }

        // Some interactions between node types are a little bit
        // unusual, like booleans and null. Defining the behavior here
        // provides the most intuitive behavior
        public static bool operator true(JsonNode node)
        {
            // Null counts as false, a bool node yields its own value, and every other node,
            // including 0, empty strings and empty arrays, counts as true; e.g. if
            // (node["missing"]) skips its body because the lookup returns null_node.
            if (node.IsNull())
                return false;
            else if (node.IsBool())
                return node.AsBool();
            else
                return true;
        }

        /// <summary>
        /// C# requires operator true and operator false to be declared as a pair; this one returns
        /// the opposite of operator true in each of the three cases.
        /// </summary>
        public static bool operator false(JsonNode node)
        {
            if (node.IsNull())
                return true;
            else if (node.IsBool())
                return !node.AsBool();
            else
                return false;
        }

        // Casting operators
        public static explicit operator bool(JsonNode node) { return node.AsBool(); }
        /// <summary>
        /// Explicit because they can fail: each forwards to the matching As* override, so (int) of
        /// a StringNode throws InvalidCastException, and (ushort) of a ShortNode holding -1 throws
        /// from its range check.
        /// </summary>
        public static explicit operator short(JsonNode node) { return node.AsShort(); }
        public static explicit operator ushort(JsonNode node) { return node.AsUShort(); }
        public static explicit operator int(JsonNode node) { return node.AsInt(); }
        public static explicit operator uint(JsonNode node) { return node.AsUInt(); }
        public static explicit operator long(JsonNode node) { return node.AsLong(); }
        public static explicit operator ulong(JsonNode node) { return node.AsULong(); }
        public static explicit operator float(JsonNode node) { return node.AsFloat(); }
        public static explicit operator double(JsonNode node) { return node.AsDouble(); }
        /// <summary>
        /// Goes through AsString, which only StringNode overrides; other kinds return their
        /// ToString text instead of throwing.
        /// </summary>
        public static explicit operator string(JsonNode node) { return node.AsString(); }
        /// <summary>
        /// Returns the node's own list or dictionary, not a copy, so edits through the result
        /// change the node.
        /// </summary>
        public static explicit operator List<JsonNode>(JsonNode node) { return node.AsArray(); }
        public static explicit operator Dictionary<string, JsonNode>(JsonNode node) { return node.AsTable(); }

        // Imposing operators: this makes implicit conversion easy.
        public static implicit operator JsonNode(bool b) { return new BoolNode(b); }
        public static implicit operator JsonNode(short i) { return new ShortNode(i); }
        public static implicit operator JsonNode(ushort i) { return new UShortNode(i); }
        public static implicit operator JsonNode(int i) { return new IntNode(i); }
        public static implicit operator JsonNode(uint u) { return new UIntNode(u); }
        public static implicit operator JsonNode(float d) { return new FloatNode(d); }
        public static implicit operator JsonNode(double d) { return new DoubleNode(d); }
        public static implicit operator JsonNode(long l) { return new LongNode(l); }
        public static implicit operator JsonNode(string s) { return new StringNode(s); }
        /// <summary>
        /// The list or dictionary passed in is kept by reference, so later changes made to it
        /// through the caller's variable show through the node.
        /// </summary>
        public static implicit operator JsonNode(List<JsonNode> list) { return new ArrayNode(list); }
        public static implicit operator JsonNode(Dictionary<string, JsonNode> table) { return new TableNode(table); }

        // Factory operators
        public static JsonNode NewNull() { return new NullNode(); }
        public static JsonNode NewBool(bool b) { return new BoolNode(b); }
        public static JsonNode NewShort(short i) { return new ShortNode(i); }
        public static JsonNode NewUShort(ushort i) { return new UShortNode(i); }
        public static JsonNode NewInt(int i) { return new IntNode(i); }
        public static JsonNode NewUInt(uint u) { return new UIntNode(u); }
        public static JsonNode NewLong(long i) { return new LongNode(i); }
        public static JsonNode NewULong(ulong i) { return new ULongNode(i); }
        public static JsonNode NewFloat(float d) { return new FloatNode(d); }
        public static JsonNode NewDouble(double d) { return new DoubleNode(d); }
        public static JsonNode NewString(string s) { return new StringNode(s); }
        public static JsonNode NewArray() { return new ArrayNode(); }
        public static JsonNode NewTable() { return new TableNode(); }

        // Concrete representations
        protected class NullNode : JsonNode
        {
            /// <summary>
            /// Overrides only the kind, the text and IsNull, so every other query and indexer on a
            /// null node falls to the base defaults, which is what lets chained lookups keep
            /// returning null nodes.
            /// </summary>
            public NullNode() { }
            public override Type GetKind() { return Type.NULL; }
            public override string ToString() { return "null"; }
            public override bool IsNull() { return true; }
        }

        protected class BoolNode : JsonNode
        {
            protected bool b;
            public BoolNode(bool b) { this.b = b; }
            public override Type GetKind() { return Type.BOOL; }
            /// <summary>
            /// bool.ToString gives True or False with a capital letter, so (string) of a bool node
            /// is "True" rather than the JSON spelling.
            /// </summary>
            public override string ToString() { return b.ToString(); }
            public override bool IsBool() { return true; }
            protected override bool AsBool() { return b; }
        }

        protected class ShortNode : JsonNode
        {
            protected short i;
            public ShortNode(short i) { this.i = i; }
            public override Type GetKind() { return Type.SHORT; }
            public override string ToString() { return i.ToString(); }
            public override bool IsNumber() { return true; }
            public override bool IsShort() { return true; }
            /// <summary>
            /// The unsigned queries and conversions depend on the sign: for -3, IsUShort, IsUInt
            /// and IsULong are false and the matching casts throw, while for 3 all of them succeed.
            /// </summary>
            public override bool IsUShort() { return i >= 0; }
            public override bool IsInt() { return true; }
            public override bool IsUInt() { return i >= 0; }
            public override bool IsLong() { return true; }
            public override bool IsULong() { return i >= 0; }
            protected override short AsShort() { return i; }
            protected override ushort AsUShort() { if (i >= 0) return (ushort)i; else throw new InvalidCastException(); }
            protected override int AsInt() { return (int)i; }
            protected override uint AsUInt() { if (i >= 0) return (uint)i; else throw new InvalidCastException(); }
            protected override float AsFloat() { return (float)i; }
            protected override double AsDouble() { return (double)i; }
            protected override long AsLong() { return (long)i; }
            protected override ulong AsULong() { if (i >= 0) return (ulong)i; else throw new InvalidCastException(); }
        }

        protected class UShortNode : JsonNode
        {
            protected ushort i;
            public UShortNode(ushort i) { this.i = i; }
            public override Type GetKind() { return Type.USHORT; }
            public override string ToString() { return i.ToString(); }
            public override bool IsNumber() { return true; }
            /// <summary>
            /// Only the short range can be exceeded: 40000 is above Int16.MaxValue (32767), so
            /// IsShort is false and AsShort throws, while every wider type accepts it.
            /// </summary>
            public override bool IsShort() { return i <= Int16.MaxValue; }
            public override bool IsUShort() { return true; }
            public override bool IsInt() { return true; }
            public override bool IsUInt() { return true; }
            public override bool IsLong() { return true; }
            public override bool IsULong() { return true; }
            protected override short AsShort() { if (i <= Int16.MaxValue) return (short)i; else throw new InvalidCastException(); }
            protected override ushort AsUShort() { return i; }
            protected override int AsInt() { return (int)i; }
            protected override uint AsUInt() { return i; }
            protected override float AsFloat() { return (float)i; }
            protected override double AsDouble() { return (double)i; }
            protected override long AsLong() { return (long)i; }
            protected override ulong AsULong() { return (ulong)i; }
        }

        /// <summary>
        /// No short or ushort members are overridden, so an IntNode holding 5 reports IsShort false
        /// and (short) throws, even though the value would fit.
        /// </summary>
        protected class IntNode : JsonNode
        {
            protected int i;
            public IntNode(int i) { this.i = i; }
            public override Type GetKind() { return Type.INT; }
            public override string ToString() { return i.ToString(); }
            public override bool IsNumber() { return true; }
            public override bool IsInt() { return true; }
            public override bool IsUInt() { return i >= 0; }
            public override bool IsLong() { return true; }
            public override bool IsULong() { return i >= 0; }
            protected override int AsInt() { return i; }
            protected override uint AsUInt() { if (i >= 0) return (uint)i; else throw new InvalidCastException(); }
            protected override float AsFloat() { return (float)i; }
            protected override double AsDouble() { return (double)i; }
            protected override long AsLong() { return (long)i; }
            protected override ulong AsULong() { if (i >= 0) return (ulong)i; else throw new InvalidCastException(); }
        }

        protected class UIntNode : JsonNode
        {
            protected uint u;
            public UIntNode(uint u) { this.u = u; }
            public override Type GetKind() { return Type.UINT; }
            public override string ToString() { return u.ToString(); }
            public override bool IsNumber() { return true; }
            /// <summary>
            /// Values above Int32.MaxValue (2147483647), e.g. 3000000000, fail IsInt and AsInt; the
            /// long and ulong conversions accept every uint.
            /// </summary>
            public override bool IsInt() { return u <= Int32.MaxValue; }
            public override bool IsUInt() { return true; }
            public override bool IsLong() { return true; }
            public override bool IsULong() { return true; }
            protected override int AsInt() { if (u <= Int32.MaxValue) return (int)u; else throw new InvalidCastException(); }
            protected override uint AsUInt() { return u; }
            protected override long AsLong() { return (long)u; }
            protected override ulong AsULong() { return (ulong)u; }
            protected override float AsFloat() { return (float)u; }
            protected override double AsDouble() { return (double)u; }
        }

        // We loose precision when we implicitly convert here: a float
        // only has about 7 digits of precision, and this results in
        // implicit casts not always yielding the correct values when
        // combined with code that compares directly on floats.

        protected class FloatNode : JsonNode
        {
            protected float f;
            public FloatNode(float f) { this.f = f; }
            public override Type GetKind() { return Type.FLOAT; }
            public override string ToString() { return f.ToString(); }
            public override bool IsNumber() { return true; }
            /// <summary>
            /// Only IsFloat and IsNumber are true here, so queries such as IsInt answer false even
            /// though the integral casts below succeed.
            /// </summary>
            public override bool IsFloat() { return true; }
            protected override float AsFloat() { return f; }
            protected override ulong AsULong() { return (ulong)f; }
            protected override long AsLong() { return (long)f; }
            /// <summary>
            /// C# casts from float to integral types truncate toward zero: 2.9 gives 2 and -2.9
            /// gives -2.
            /// </summary>
            protected override int AsInt() { return (int)f; }
            protected override double AsDouble() { return (double)f; }
        }

        // Same deal here, this time with a double
        protected class DoubleNode : JsonNode
        {
            protected double d;
            public DoubleNode(double d) { this.d = d; }
            public override Type GetKind() { return Type.DOUBLE; }
            public override string ToString() { return d.ToString(); }
            public override bool IsNumber() { return true; }
            public override bool IsDouble() { return true; }
            protected override double AsDouble() { return d; }
            /// <summary>
            /// The integral casts truncate toward zero as in FloatNode, and narrowing to float
            /// rounds to the nearest float, which can drop digits the double held.
            /// </summary>
            protected override long AsLong() { return (long)d; }
            protected override int AsInt() { return (int)d; }
            protected override float AsFloat() { return (float)d; }
        }

        protected class LongNode : JsonNode
        {
            /// <summary>
            /// Only long and the floating types are reachable: even a LongNode holding 7 reports
            /// IsInt false, and (int) throws InvalidCastException.
            /// </summary>
            protected long l;
            public LongNode(long l) { this.l = l; }
            public override Type GetKind() { return Type.LONG; }
            public override string ToString() { return l.ToString(); }
            public override bool IsNumber() { return true; }
            public override bool IsLong() { return true; }
            protected override long AsLong() { return l; }
            protected override float AsFloat() { return (float)l; }
            protected override double AsDouble() { return (double)l; }
        }

        protected class ULongNode : JsonNode
        {
            protected ulong ul;
            public ULongNode(ulong ul) { this.ul = ul; }
            public override Type GetKind() { return Type.ULONG; }
            public override string ToString() { return ul.ToString(); }
            public override bool IsNumber() { return true; }
            /// <summary>
            /// Values above Int64.MaxValue fail IsLong and AsLong; the float and double conversions
            /// accept every value but round large ones.
            /// </summary>
            public override bool IsLong() { return ul <= Int64.MaxValue; }
            public override bool IsULong() { return true; }
            protected override long AsLong() { if (ul <= Int64.MaxValue) return (long)ul; else throw new InvalidCastException(); }
            protected override ulong AsULong() { return ul; }
            protected override float AsFloat() { return (float)ul; }
            protected override double AsDouble() { return (double)ul; }
        }

        protected class StringNode : JsonNode
        {
            protected string s;
            public StringNode(string s) { this.s = s; }
            public override Type GetKind() { return Type.STRING; }
            /// <summary>
            /// Both ToString and AsString give the raw text with no JSON quoting or escaping.
            /// </summary>
            public override string ToString() { return s.ToString(); }
            public override bool IsString() { return true; }
            protected override string AsString() { return s; }
        }

        protected class ArrayNode : JsonNode
        {
            // The array is the simplest representation, this is just
            // a list of JsonNodes.
            protected List<JsonNode> list;
            public ArrayNode() { list = new List<JsonNode>(); }
            public ArrayNode(List<JsonNode> list) { this.list = list; }
            public override Type GetKind() { return Type.ARRAY; }
            public override string ToString() { return list.ToString(); }
            public override bool IsArray() { return true; }
            protected override List<JsonNode> AsArray() { return list; }
            public override void Clear() { list.Clear(); }
            public override int Count { get { return list.Count; } }

            public override JsonNode this[int index]
            {
                get
                {
                    // Negative or past-the-end indexes return the shared null node instead of
                    // letting List throw ArgumentOutOfRangeException.
                    if ((index < 0) || (index >= list.Count))
                        return null_node;
                    return list[index];
                }

                set
                {
                    // Writing past the end first grows the list with fresh null nodes: with 2
                    // elements, setting index 4 appends nulls at 2, 3 and 4, then overwrites index
                    // 4 with the value. A negative index adds nothing, and the assignment below
                    // then throws from List.
                    for (int i = list.Count; i <= index; i++)
                    {
                        list.Add(JsonNode.NewNull());
                    }
                    list[index] = value;
                }
            }

            /// <summary>
            /// Out-of-range indexes are ignored; a removal shifts later elements down by one, so
            /// their indexes change.
            /// </summary>
            public override void Remove(int index)
            {
                if (index >= 0 && index < list.Count)
                {
                    list.RemoveAt(index);
                }
            }
        }

        protected class TableNode : JsonNode
        {
            // A table is a data structure which indexes data by a
            // string.
            protected Dictionary<string, JsonNode> table;
            public TableNode()
            {
                table = new Dictionary<string, JsonNode>();
            }

            public TableNode(Dictionary<string, JsonNode> tb)
            {
                table = tb;
            }

            public override Type GetKind() { return Type.TABLE; }
            public override string ToString() { return table.ToString(); }
            public override bool IsTable() { return true; }
            protected override Dictionary<string, JsonNode> AsTable() { return table; }
            public override void Clear() { table.Clear(); }
            public override int Count { get { return table.Count; } }

            public override JsonNode this[string key]
            {
                get
                {
                    JsonNode ret;

                    // A missing key yields the shared null node, so reading an absent field does
                    // not throw KeyNotFoundException; a null key still throws
                    // ArgumentNullException from the dictionary.
                    if (!table.TryGetValue(key, out ret))
                    {
                        return null_node;
                    }
                    else
                    {
                        return ret;
                    }
                }

                set
                {
                    // Assigning replaces any existing entry, so each key maps to exactly one node
                    // afterwards.
                    if (table.ContainsKey(key))
                        table.Remove(key);
                    table[key] = value;
                }
            }

            /// <summary>
            /// Removing a key that is not present is silently ignored.
            /// </summary>
            public override void Remove(string key)
            {
                if (table.ContainsKey(key))
                    table.Remove(key);
            }
        }
    }
}
