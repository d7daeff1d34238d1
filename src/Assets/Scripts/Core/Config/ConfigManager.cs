/*
 * Loads CSV config tables on demand from Resources, decodes them with DesHelper, parses them into
 * configItem objects and caches them in m_configSet, then builds typed records from a row and a
 * key by reflection. Each public query looks up the cache by the requested type's name. On a miss
 * it takes the text after the first underscore as the file name and loads that file. If the parsed
 * item's cache key still differs from the type name, the query fails. Init and UnInit only empty
 * the cache, so later queries load the files again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigManager
{
	public static void Init ()
	{
		m_configSet.Clear ();
	}



	public static void UnInit ()
	{
		m_configSet.Clear ();
	}

	static void LoadCsvFile (string name)
	{
		string path = "Common/CsvFile/" + name + ".csv";
		var obj = Resources.Load (path) as TextAsset;

		if (obj == null) {
			Debug.LogError (string.Format ("load csv file error ! {0}", name ));
			return;
		}
	
		// Every file loaded through this path is treated as encoded, so its text is decoded before
		// parsing.
		AddConfig (obj.text, name, true);

		// Asks Unity to release assets that are no longer referenced, once the text has been
		// parsed into the cache.
		Resources.UnloadUnusedAssets ();
	
	}

	static void AddConfig (string data, string fileName, bool isEncode)
	{
		if (string.IsNullOrEmpty (data)) {
			return;
		}
		if (isEncode) {
		
			data = DesHelper.Decode (data, DesHelper.ClientDesKey);
		}
		configItem item = CsvFileHelper.Parse2Config (data, fileName);
		string key = "cfg_" + System.IO.Path.GetFileNameWithoutExtension (item.name);
		// Dictionary.Add throws on a key that is already present, so a table can be added only
		// once until Init or UnInit clears the set.
		m_configSet.Add (key, item);
	}

	public static object GetRecordByIndex (System.Type type, int index, string key)
	{
		string name = type.Name;
		if (!m_configSet.ContainsKey (name)) {
			// Example: a type named "cfg_Item" gives IndexOf 3 and table "Item", loaded from
			// Common/CsvFile/Item.csv. A name with no underscore gives -1, so the whole name is
			// used.
			int t = name.IndexOf ("_");
			string table = name.Substring (t + 1, name.Length - t - 1);
			LoadCsvFile (table);
			if (!m_configSet.ContainsKey (name)) {
				Debug.LogError (string.Format ("加载配置文件失败 {0}", name));
				return null;
			}
		}

		configItem config = m_configSet [name];
		// Returns null when the row index or the key is absent, as well as when the conversion
		// fails.
		if (config.dataItems.ContainsKey (index) && config.dataItems [index].data.ContainsKey (key)) {

			List<string> list = config.dataItems [index].data [key];
			return ConvertListString2Type (list, type);

		}

		return null;
	}

	public static object GetRecordByIndex (System.Type type, int index, int key)
	{
		// The int key is matched as its decimal string, so 5 looks up "5".
		string sKey = key.ToString ();
		return GetRecordByIndex (type, index, sKey);
	}

	public static int GetRecordNum (System.Type type, int index)
	{
		string name = type.Name;
		if (!m_configSet.ContainsKey (name)) {
			int t = name.IndexOf ("_");
			string table = name.Substring (t + 1, name.Length - t - 1);
			LoadCsvFile (table);
			if (!m_configSet.ContainsKey (name)) {
				return 0;
			}
		}

		// Counts the keys in one row's data, and returns 0 when the table or the row is missing.
		if (m_configSet [name].dataItems.ContainsKey (index)) {
			return m_configSet [name].dataItems [index].data.Count;
		}

		return 0;
	}

	public static int GetRecordCount (System.Type type)
	{
		string name = type.Name;
		if (!m_configSet.ContainsKey (name)) {
			int t = name.IndexOf ("_");
			string table = name.Substring (t + 1, name.Length - t - 1);
			LoadCsvFile (table);
			if (!m_configSet.ContainsKey (name)) {
				return 0;
			}
		}

		// Number of rows in the table, or 0 if it could not be loaded.
		return m_configSet [name].dataItems.Count;

	}



	static object ConvertListString2Type (List<string> data, System.Type type)
	{
		// CreateInstance needs a public parameterless constructor. Cell i fills the i-th public
		// field in the order GetFields returns them, and an empty cell leaves that field at its
		// default.
		object o = System.Activator.CreateInstance (type);
		var fields = type.GetFields ();


		for (int i = 0; i < fields.Length; i++) {

			try {

				if (string.IsNullOrEmpty (data [i]))
					continue;
				
				// type is array
				if (fields [i].FieldType.IsArray) {

					// Array cells are split on ASCII or full-width semicolons with empty pieces
					// dropped, so "1;2；;3" becomes int[] {1,2,3}.
					var strArray = data [i].Split (new char[]{ ';', '；' } , System.StringSplitOptions.RemoveEmptyEntries);
					var elemType = fields [i].FieldType.GetElementType ();
					var arr = System.Array.CreateInstance (elemType, strArray.Length);
					for (int j = 0; j < arr.Length; j++) {
						arr.SetValue (System.Convert.ChangeType (strArray [j], elemType), j);
					}
					fields [i].SetValue (o, arr);
					continue;
				}
					
				var val = System.Convert.ChangeType (data [i], fields [i].FieldType);
				fields [i].SetValue (o, val);
			} catch (System.Exception) {
				// Any failed conversion, or fewer cells than fields (data[i] out of range),
				// discards the whole record and returns null.
				Debug.LogErrorFormat("[{0}]ConvertType to {1}  Error {2}", type, fields [i].FieldType, i < data.Count ? data [i] : null);

				return null;

			}

		}

		return o;

	}
		
	
	static Dictionary <string, configItem> m_configSet = new Dictionary <string, configItem> ();
}
