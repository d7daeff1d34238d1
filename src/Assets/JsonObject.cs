/*
 * Wraps a TinyJSON JsonNode in an object that builds, parses, queries, edits and prints JSON. Each
 * instance holds one node in m_tiny_node. Constructors and MergeFrom replace that node, while Add,
 * AddField, SetField, Merge and Clear change it in place. One parser and two printers are static
 * and shared by all instances, and each has its own lock object that serializes calls into it.
 * Table keys are cached lazily in m_keys and rebuilt by SetKeys after most table edits. Reads come
 * in two forms: lowercase properties and As methods cast directly, while the capitalized methods
 * check the kind first and fall back to a default.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using TinyJSON;

public class JsonObject 
{
	/// <summary>
	/// Shared by all instances; print uses it only while holding m_printer_lock.
	/// </summary>
	private static Printer m_printer = new Printer();
	/// <summary>
	/// Built with the flag set to true and used only for pretty output, under
	/// m_pretty_printer_lock.
	/// </summary>
	private static Printer m_pretty_printer = new Printer(true);

	/// <summary>
	/// Shared parser; every Load and LoadBinary call in this class holds m_parser_lock while using
	/// it.
	/// </summary>
	private static Parser m_parser = new Parser();
	private static object m_printer_lock = new object();
	private static object m_pretty_printer_lock = new object();
	private static object m_parser_lock = new object();

	private JsonNode m_tiny_node;

	/// <summary>
	/// Key cache for table nodes. It stays null until keys is first read, MergeFrom resets it to
	/// null, and SetKeys refills it.
	/// </summary>
	private BetterList<string> m_keys = null;

	
	/// <summary>
	/// Creates a node of the requested kind holding an empty or zero value, e.g. TABLE gives an
	/// empty table and INT gives 0. A kind not listed here leaves m_tiny_node null.
	/// </summary>
	public JsonObject(JsonNode.Type t)
	{
		switch (t)
		{
			case JsonNode.Type.NULL:
				m_tiny_node = JsonNode.NewNull();
				break;
			case JsonNode.Type.BOOL:
				m_tiny_node = JsonNode.NewBool(false);
				break;
			case JsonNode.Type.INT:
				m_tiny_node = JsonNode.NewInt(0);
				break;
			case JsonNode.Type.UINT:
				m_tiny_node = JsonNode.NewUInt(0);
				break;
			case JsonNode.Type.FLOAT:
				m_tiny_node = JsonNode.NewFloat(0);
				break;
			case JsonNode.Type.DOUBLE:
				m_tiny_node = JsonNode.NewDouble(0);
				break;
			case JsonNode.Type.LONG:
				m_tiny_node = JsonNode.NewLong(0);
				break;
			case JsonNode.Type.ULONG:
				m_tiny_node = JsonNode.NewULong(0);
				break;
			case JsonNode.Type.STRING:
				m_tiny_node = JsonNode.NewString(string.Empty);
				break;
			case JsonNode.Type.ARRAY:
				m_tiny_node = JsonNode.NewArray();
				break;
			case JsonNode.Type.TABLE:
				m_tiny_node = JsonNode.NewTable();
				break;

		}
	}

	public JsonObject(bool b)
	{
		m_tiny_node = JsonNode.NewBool(b);
	}

	public JsonObject (float f)
	{
		m_tiny_node = JsonNode.NewFloat(f);
	}

	public JsonObject (double d)
	{
		m_tiny_node = JsonNode.NewDouble(d);
	}
	public JsonObject (int i)
	{
		m_tiny_node = JsonNode.NewInt(i);
	}

	public JsonObject (long i)
	{
		m_tiny_node = JsonNode.NewLong(i);
	}

	/// <summary>
	/// Builds a table whose values are the dictionary's strings, each converted by the JsonNode
	/// cast from string.
	/// </summary>
	public JsonObject (Dictionary<string, string> dic)
	{
		m_tiny_node = JsonNode.NewTable();
		foreach(KeyValuePair<string, string> pair in dic)
		{
			m_tiny_node[pair.Key] = (JsonNode)pair.Value;
		}
	}


	public JsonObject ()
	{
		m_tiny_node = JsonNode.NewNull();
	}

	/// <summary>
	/// is_bin selects LoadBinary instead of Load. Null or empty input and any parse exception all
	/// yield a NULL node, so a failed parse looks the same as a JSON null.
	/// </summary>
	public JsonObject (byte[] json, bool is_bin = false)
	{
		if (json == null || json.Length == 0) {
			m_tiny_node = JsonNode.NewNull ();
			return;
		}

		try {
			if (is_bin) {
				lock (m_parser_lock) {
					m_tiny_node = m_parser.LoadBinary (json);
				}
			} else {
				lock (m_parser_lock) {
					m_tiny_node = m_parser.Load (json);
				}
			}
		} catch {
			m_tiny_node = JsonNode.NewNull ();
		}
	}

	/// <summary>
	/// Parses the text as JSON. Null gives a NULL node, and blank or whitespace-only text is kept
	/// as a string node. If Load returns null or throws, the original text is kept as a string
	/// node, and a throw is also logged.
	/// </summary>
	public JsonObject (string str)
	{
		if (str == null) {
			m_tiny_node = JsonNode.NewNull ();
			return;
		}

		if (str.Trim () == string.Empty) {
			m_tiny_node = JsonNode.NewString (str);
			return;
		}

		try {
			lock (m_parser_lock) {
				m_tiny_node = m_parser.Load (str);
			}

			if (m_tiny_node == null) {
				m_tiny_node = JsonNode.NewString (str);
			}
		} catch {
			try {
				m_tiny_node = JsonNode.NewString (str);

				Debug.LogError ("JSON FORMAT ERROR2!");
			} catch {
				Debug.LogError ("JSON FORMAT ERROR3!");
			}
		}
	}

	/// <summary>
	/// Wraps the given node without copying it, so later edits through this object change that same
	/// node.
	/// </summary>
	public JsonObject (JsonNode data)
	{
		if (data == null) {
			m_tiny_node = JsonNode.NewNull();
			return;
		}
		m_tiny_node = data;
	}

	/// <summary>
	/// Returns false for a null reference or a NULL-kind node. Any other kind counts as valid,
	/// including an empty string or an empty table.
	/// </summary>
	public static bool IsValid(JsonObject json)
	{
		return (json != null && json.m_tiny_node.GetKind() != JsonNode.Type.NULL);
	}
	/// <summary>
	/// Casts directly with no kind check; Str() is the checked form.
	/// </summary>
	public string str
	{
		get
		{
			return (string)m_tiny_node;
		}
	}

	/// <summary>
	/// Returns string.Empty for a non-string node, e.g. a number.
	/// </summary>
	public string Str()
	{
		if (m_tiny_node != null && m_tiny_node.IsString())
			return (string)m_tiny_node;

		return string.Empty;
	}

	public int i
	{
		get
		{
			return (int)m_tiny_node;
		}
	}

	/// <summary>
	/// Any number kind is cast to int; other kinds give 0, so a string node holding 5 yields 0.
	/// </summary>
	public int I()
	{
		if (m_tiny_node != null && m_tiny_node.IsNumber())
			return (int)m_tiny_node;

		return 0;
	}

	public long l
	{
		get
		{
			return (long)m_tiny_node;
		}
	}

	public long L()
	{
		if (m_tiny_node != null && m_tiny_node.IsNumber())
			return (long)m_tiny_node;

		return 0;
	}

	public float f
	{
		get
		{
			return (float)m_tiny_node;
		}
	}

	public float F()
	{
		if (m_tiny_node != null && m_tiny_node.IsNumber())
			return (float)m_tiny_node;

		return 0;
	}

	public double d
	{
		get
		{
			return (double)m_tiny_node;
		}
	}

	
	public double D()
	{
		if (m_tiny_node != null && m_tiny_node.IsNumber())
			return (double)m_tiny_node;

		return 0f;
	}


	public bool b
	{
		get
		{
			return (bool)m_tiny_node;
		}
	}

	public bool B()
	{
		if (m_tiny_node != null && m_tiny_node.IsBool())
			return (bool)m_tiny_node;

		return false;
	}

	public int count
	{
		get
		{
			return m_tiny_node.Count;
		}
	}

	public int Count()
	{
		return count;
	}

	public JsonObject list_at(int index)
	{
		return GetListAt(index);
	}
	/// <summary>
	/// Built on first access. SetKeys refills this same list object, so a held reference sees later
	/// key changes until MergeFrom drops the cache.
	/// </summary>
	public BetterList<string> keys
	{
		get
		{
			if(m_keys == null)
			{
				SetKeys();
			}
			return m_keys;
		}
	}

	/// <summary>
	/// Walks the table's enumeration and returns the key at that position. The post-increment
	/// compares before counting, so index 0 is the first key. Non-table nodes and negative or
	/// too-large indexes give string.Empty.
	/// </summary>
	public string keys_at(int index)
	{
		string key = string.Empty; 
		if(m_tiny_node.GetKind() == JsonNode.Type.TABLE)
		{
			int i = 0;

			foreach(var pair in (Dictionary<string, JsonNode>)m_tiny_node)
			{
				if(i++ == index)
				{
					key = pair.Key;
					break;
				}

			}
		}

		return key;

	}

	/// <summary>
	/// Passes the binary data to LoadBinary together with the current node and stores whatever it
	/// returns. The key cache is refreshed only when the result is a table. Empty input returns
	/// false without touching the node. If LoadBinary throws, the error is logged and false is
	/// returned; because the assignment never ran, the field still refers to the earlier node.
	/// </summary>
	public bool Merge(byte[] incre_data)
	{
		if(incre_data == null || incre_data.Length == 0)
		{
			return false;
		}

		try{
			lock (m_parser_lock) {
				m_tiny_node = m_parser.LoadBinary (incre_data, m_tiny_node);
			}
			if(m_tiny_node.GetKind() == JsonNode.Type.TABLE)
			{
				SetKeys();
			}
		} catch {
			Debug.LogError ("JSON FORMAT ERROR2!");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Despite the name, this replaces the whole node by parsing the text, with the same rules as
	/// the string constructor. m_keys is cleared first so the next keys read rebuilds it.
	/// </summary>
	public void MergeFrom(string str)
	{
		m_keys = null;
		if (str == null) {
			m_tiny_node = JsonNode.NewNull ();
			return;
		}

		if (str.Trim () == string.Empty) {
			m_tiny_node = JsonNode.NewString (str);
			return;
		}

		try {
			lock (m_parser_lock) {
				m_tiny_node = m_parser.Load (str);
			}

			if (m_tiny_node == null) {
				m_tiny_node = JsonNode.NewString (str);
			}
		} catch {
			try {
				m_tiny_node = JsonNode.NewString (str);

				Debug.LogError ("JSON FORMAT ERROR2!");
			} catch {
				Debug.LogError ("JSON FORMAT ERROR3!");
			}
		}
	}
		

	/// <summary>
	/// Wraps the text as a string node without parsing it, unlike the string constructor, which
	/// would first try to parse text such as 12 as JSON.
	/// </summary>
	public static JsonObject StringJson(string str)
	{
		if(str == null)
		{
			return new JsonObject();
		}
		return new JsonObject() { m_tiny_node = JsonNode.NewString(str) };
	}
	/// <summary>
	/// Catches any exception from GetListAt and returns null instead; list_at calls GetListAt
	/// without this guard.
	/// </summary>
	public JsonObject this[int index]
	{
		get
		{
			try
			{
				return GetListAt(index);
			} catch
			{
				return null;
			}
		}
	}
	public JsonObject GetIndex(int index)
	{
		return this[index];
	}

	/// <summary>
	/// Returns null when the node is not a table or the stored value has kind NULL, so a key
	/// holding JSON null reads the same as a missing key; HasField tells them apart. The result
	/// wraps the child node itself, so edits through it reach this table.
	/// </summary>
	public JsonObject this[string index]
	{
		get
		{
			JsonObject field = null;
			if (m_tiny_node.GetKind() == JsonNode.Type.TABLE && m_tiny_node[index].GetKind() != JsonNode.Type.NULL)
				field = new JsonObject (m_tiny_node[index]);
			return field;
		}
	}

	override public string ToString()
	{
		return print(false);
	}

	public string ToString(bool pretty)
	{
		return print (pretty);
	}

	/// <summary>
	/// A null node gives string.Empty. Pretty output uses its own printer and lock, so the compact
	/// and pretty paths never wait on each other.
	/// </summary>
	public string print(bool pretty = false)
	{
		if (m_tiny_node != null) {
		    if (pretty) {
				lock (m_pretty_printer_lock) {
					return m_pretty_printer.String (m_tiny_node);
				}
			} 

			lock (m_printer_lock) {
				return m_printer.String (m_tiny_node);
			}

		}

		return string.Empty;
	}
		


	public void AddField(bool val)
	{
		Add (new JsonObject (val));
	}

	public void AddField(long val)
	{
		Add (new JsonObject (val));
	}

	public void AddField (double val)
	{
		Add (new JsonObject (val));
	}

	/// <summary>
	/// Goes through the double overload, so the value is appended as a DOUBLE node.
	/// </summary>
	public void AddField (float val)
	{
		AddField ((double)val);
	}

	public void AddField(int val)
	{
		Add (new JsonObject (val));
	}
		
	/// <summary>
	/// The text goes through the parsing string constructor, so text that is valid JSON is stored
	/// as its parsed value. Use AddField(StringJson(text)) to keep it as a string.
	/// </summary>
	public void AddField(string val)
	{
		Add (new JsonObject (val));
	}

	public void AddField(JsonObject val)
	{
		Add (val);
	}



	/// <summary>
	/// Appends by writing at index Count, e.g. an array of 2 items gets the new one at index 2. The
	/// argument's node is stored by reference, not copied. Non-array targets and null arguments are
	/// logged and ignored.
	/// </summary>
	public void Add(JsonObject obj)
	{
		if(obj != null)
		{
			if(m_tiny_node.GetKind() == JsonNode.Type.ARRAY)
			{
				m_tiny_node[m_tiny_node.Count] = obj.m_tiny_node;
			}
			else
			{
				Debug.LogError("tried to add an object to a non-array JSONObject1.");
				return;
			}
		}
		else
		{
			Debug.LogError("ERROR! OBJ IS NULL,DO NOT TRY TO ADD A NULL VALUE.");
		}
	}

	public void AddField(string name, bool val)
	{
		AddField (name, new JsonObject (val));
	}

	public void AddField(string name, long val)
	{
		AddField (name, new JsonObject (val));
	}

	public void AddField(string name, double val)
	{
		AddField (name, new JsonObject (val));
	}

	public void AddField(string name, float val)
	{
		AddField (name, new JsonObject (val));
	}

	public void AddField(string name, int val)
	{
		AddField (name, new JsonObject (val));
	}

	public void AddField(string name, string val)
	{
		AddField (name, new JsonObject (val));
	}
		
	/// <summary>
	/// Stores obj's node under name, replacing any existing value, then rebuilds the whole key
	/// cache, so each call makes a pass over the table. Non-table targets and a null obj are logged
	/// and ignored.
	/// </summary>
	public void AddField(string name, JsonObject obj)
	{
		if(obj != null)
		{
			if(!IsTable())
			{
				Debug.LogWarning("tried to add a field to a non-object JSONObject1.");
				return;
			}

			m_tiny_node [name] = obj.m_tiny_node;
			SetKeys();
		}
		else
		{
			Debug.LogError("ERROR! OBJ IS NULL,DO NOT TRY TO ADD A NULL VALUE.");
		}
	}

	/// <summary>
	/// Overwrites the element at index in an array; the key cache is not touched because arrays
	/// have no keys.
	/// </summary>
	public void SetField(int index, JsonObject obj)
	{
		if(obj != null)
		{
			if(!IsArray())
			{
				Debug.LogWarning ("tried to add a field to a non-ARRAY JSONObject1.");
				return;
			}
			m_tiny_node[index] = obj.m_tiny_node;
		}
		else
		{
			Debug.LogError("ERROR! OBJ IS NULL,DO NOT TRY TO ADD A NULL VALUE.");
		}
	}

	public void SetField(string name, JsonObject obj)
	{
		AddField (name, obj);
	}

	public JsonObject GetField(string name)
	{
		return this [name];
	}

	/// <summary>
	/// Unlike the string indexer, this returns true for a key whose value is JSON null.
	/// </summary>
	public bool HasField(string name)
	{
		if(m_tiny_node != null && IsTable() && name!= null)
		{
			return (((Dictionary<string, JsonNode>)m_tiny_node).ContainsKey(name));
		}
		return false;
	}

	/// <summary>
	/// The SetKeys call afterwards leaves the cache empty to match the emptied node.
	/// </summary>
	public void Clear()
	{
		m_tiny_node.Clear ();
		SetKeys ();
	}

	/// <summary>
	/// Deep-copies arrays and tables; a null node gives a null result rather than a NULL-kind
	/// object.
	/// </summary>
	public JsonObject Copy()
	{
		if (m_tiny_node == null)
			return null;

		return new JsonObject(CopyNode(m_tiny_node));
	}

	/// <summary>
	/// Rebuilds every array and table level, so structural edits on the copy never reach the
	/// source. Leaf nodes such as strings and numbers are reused as the same node objects.
	/// </summary>
	static JsonNode CopyNode(JsonNode node)
	{
		JsonNode copy = node;
		if (node.IsArray())
		{
			copy = JsonNode.NewArray();
			foreach (JsonNode item in (List<JsonNode>)node)
				((List<JsonNode>)copy).Add(CopyNode(item));
		}
		else if (node.IsTable())
		{
			copy = JsonNode.NewTable();
			foreach (var pair in (Dictionary<string, JsonNode>)node)
				copy[pair.Key] = CopyNode(pair.Value);
		}
		return copy;
	}

	/// <summary>
	/// Arrays are indexed directly. Tables return the value at that position in enumeration order,
	/// matching keys_at. Other kinds, or a table index past the end, give null.
	/// </summary>
	JsonObject GetListAt(int index)
	{
		JsonObject field = null;

		if(m_tiny_node.GetKind() == JsonNode.Type.ARRAY)
		{
			field = new JsonObject(m_tiny_node[index]);
		}

		if(m_tiny_node.GetKind() == JsonNode.Type.TABLE)
		{
			int i = 0;

			foreach(var pair in (Dictionary<string, JsonNode>)m_tiny_node)
			{
				if(i == index)
				{
					field = new JsonObject(pair.Value);
					break;
				}

				i++;
			}
		}
		return field;
	}

	/// <summary>
	/// Reuses the existing list when there is one; for a non-table node the list ends up empty.
	/// </summary>
	void SetKeys()
	{
		if (m_keys == null)
			m_keys = new BetterList<string> ();
		else
			m_keys.Clear ();

		if (m_tiny_node.GetKind() == JsonNode.Type.TABLE) {
			foreach (var pair in (Dictionary<string, JsonNode>)m_tiny_node)
				m_keys.Add (pair.Key);
		}
	}

	public bool IsNull(){
		return m_tiny_node.IsNull ();
	}
	public bool IsBool() {
		return m_tiny_node.IsBool ();
	}
	public bool IsInt() {
		return m_tiny_node.IsInt ();
	}
	public virtual bool IsLong() {
		return m_tiny_node.IsLong ();
	}
	public bool IsULong() {
		return m_tiny_node.IsULong ();
	}
	public bool IsUInt() {
		return m_tiny_node.IsUInt ();
	}
	public bool IsNumber() {
		return m_tiny_node.IsNumber ();
	}
	public virtual bool IsString() {
		return m_tiny_node.IsString ();
	}
	public bool IsArray() {
		return m_tiny_node.IsArray ();
	}
	public bool IsTable() {
		return m_tiny_node.IsTable ();
	}

	public bool AsBool() {
		return (bool)m_tiny_node;
	}

	public int AsInt() {
		return (int)m_tiny_node;
	}

	public long AsLong()  {
		return (long)m_tiny_node;
	}
	public ulong AsULong()  {
		return (ulong)m_tiny_node;
	}
	public uint AsUInt()  {
		return (uint)m_tiny_node;
	}
	/// <summary>
	/// Reads the node as double, then narrows it to float.
	/// </summary>
	public float AsFloat()  {
		return (float)(double)m_tiny_node;
	}
	public double AsDouble() {
		return (double)m_tiny_node;
	}
	public string AsString()  {
		return (string)m_tiny_node;
	}
	public List<JsonNode> AsArray() {
		return (List<JsonNode>)m_tiny_node;
	}
	public Dictionary<string, JsonNode> AsTable()  {
		return (Dictionary<string, JsonNode>)m_tiny_node;
	}
}
