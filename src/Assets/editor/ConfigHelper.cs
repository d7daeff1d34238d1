/*
 * Holds one table parsed from CSV: the header rows, and the data rows grouped by index section and
 * then keyed by their first cell.
 */
using System.Collections.Generic;

public class configItem
{
    public string name;
    public ConfigHead configHead = new ConfigHead();
    public Dictionary<int, DataItem> dataItems = new Dictionary<int, DataItem>();

    /// <summary>
    /// The DataItem for an index is created the first time that index is used. A key that repeats
    /// within the same index makes Dictionary.Add throw; the CSV reader catches and logs that
    /// error.
    /// </summary>
    public void Add(int index, string key, List<string> listData)
    {
        if (!dataItems.ContainsKey(index))
        {
            DataItem data = new DataItem();
            dataItems.Add(index, data);
        }

        dataItems[index].data.Add(key, listData);
    }
}

public class DataItem
{
    public Dictionary<string, List<string>> data = new Dictionary<string, List<string>>();
}


public class ConfigHead
{
    //英文名，用于对应命名
    public List<string> name;
    //数据类型
    public List<string> type;
    //描述 中文，用于注释存储
    public List<string> des;
    //针对类型，用于标识输出方向，-1为忽略，0为客户端使用，1为服务器使用 区别主要在于命名空间
    public List<string> filter;
}
