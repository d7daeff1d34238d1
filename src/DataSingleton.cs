/*
 * Adds Save and Read to Singleton<T>, writing this object and restoring m_Instance through
 * DataSaveHelper.
 */
using UnityEngine;

public class DataSingleton<T>: Singleton<T>  where T:class , new()
{
    public virtual void Save()
    {
        DataSaveHelper.SaveData(this);
    }

    public virtual void Read()
    {
        DataSaveHelper.ReadData<T>(ref m_Instance);
    }
}
