using System;

/// <summary>
/// 草棵子的数据结构
/// </summary>
[Serializable]
public class GrassInfo
{
    /// <summary>
    /// Plain serializable record; nothing here checks Index.
    /// </summary>
    public int Index;
    public bool bLuck;
}
