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
        string decode = FileUtility.LoadFileAsString(m_savePath + obj.GetType().Name);
        if(String.IsNullOrEmpty(decode))
        {
            return false;
        }
        string data = DesHelper.Decode(decode,DesKey);
        T temp = JsonUtility.FromJson(data,typeof(T)) as T;
        if(temp == null)
        {
            return false;
        }
        obj = temp;
        return true;
    }
}
