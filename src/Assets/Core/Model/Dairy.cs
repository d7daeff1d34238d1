using UnityEngine;
/// <summary>
/// Public fields only, so Unity serialization picks them up without attributes.
/// </summary>
[System.Serializable]
public class Dairy
{   
    /// <summary>
    /// 行
    /// </summary>
    public int id;
    /// <summary>
    /// 索引
    /// </summary>
    public int index;
    /// <summary>
    /// 日记label
    /// </summary>
    public int DesLb;
    /// <summary>
    /// 是否稀有
    /// </summary>
    public bool bRare;
}
