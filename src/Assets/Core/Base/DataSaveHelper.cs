/*
 * Saves objects as DesHelper-encoded JSON files under persistentDataPath/Data/, each named by the
 * object's runtime type, and reads them back into an existing reference.
 */
using UnityEngine;
using System;
public class DataSaveHelper
{ 
    static string m_savePath = Application.persistentDataPath+"/Data/";
    private const string DesKey = "KEY_HERE";
    public static void SaveData<T>(T obj)
    {
        string encode = DesHelper.Encode(JsonUtility.ToJson(obj),DesKey);
        FileUtility.SaveFile(m_savePath + obj.GetType().Name,
            encode, false);
    }

    public static bool ReadData<T>(ref T obj) where T:class,new()
    {
        // obj must be non-null, because its runtime type names the file; an empty load result, or
        // JSON that converts to null, returns false and leaves obj unchanged.
        string encoded = FileUtility.LoadFileAsString(m_savePath + obj.GetType().Name);
        if(String.IsNullOrEmpty(encoded))
        {
            return false;
        }
        string data = DesHelper.Decode(encoded,DesKey);
        T temp = JsonUtility.FromJson(data,typeof(T)) as T;
        if(temp == null)
        {
            return false;
        }
        obj = temp;
        return true;
    }
}
