/*
 * Reads a whole CSV file with the system's default encoding into a configItem. Lines are split at
 * every newline and every comma. Rows whose first cell holds {name}, {type}, {des} or {filter}
 * become header lists, and a {index}N row switches the current section to N. Every other row is
 * stored under the current section, keyed by its first cell. The table is named after the file,
 * without its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


/// <summary>
/// 读CSV文本
/// </summary>
public class CsvFileHelper
{
    //从本地csv文档读取
    public static configItem Read(string path)
    {
        FileStream fsRead = new FileStream(path, FileMode.Open, FileAccess.Read); //打开文件
        StreamReader sr = new StreamReader(fsRead, Encoding.Default);  //将数据导入流，按照系统默认编码格式来读取数据
        string allLinesText = sr.ReadToEnd(); //读取所有数据

        sr.Close();//关闭文件
        fsRead.Close();
        return Parse2Config(allLinesText, path);
    }

    public static configItem Parse2Config(string str, string fileName)
    {
        // A trailing \r is removed only from the last cell of each row, which handles CRLF line
        // endings.
        string[] contentLines = str.Split('\n');
        configItem item = new configItem();
        int index = 1;

        for (int i = 0; i < contentLines.Length; i++)
        {
            try
            {
                string[] items = contentLines[i].Split(new char[] { ',' });

                //清除引号、制表符和回车
                items[0] = items[0].Replace("\"", string.Empty);
                items[0] = items[0].Replace("\t", string.Empty);
                items[items.Length - 1] = items[items.Length - 1].Replace("\r", string.Empty);

                // Rows with no content, such as ",,,", are skipped.
                bool isEmpty = items.All(st => { return string.IsNullOrEmpty(st); });

                if (isEmpty)
                    continue;

                if (items[0].Contains("{name}"))
                {
                    // The marker cell is kept in the list, so header entries line up by column
                    // with the data rows, whose first cell is the key.
                    item.configHead.name = items.ToList();
                }
                else if (items[0].Contains("{type}"))
                {
                    item.configHead.type = items.ToList();
                }
                else if (items[0].Contains("{des}"))
                {
                    item.configHead.des = items.ToList();
                }
                else if (items[0].Contains("{filter}"))
                {
                    item.configHead.filter = items.ToList();
                }
                else if (items[0].Contains("{index}"))
                {
                    // Example: "{index}3" has "}" at position 6, so the substring is "3" and the
                    // index becomes 3. A number that will not parse is caught by the outer handler
                    // and leaves the index unchanged.
                    int pos = items[0].IndexOf("}");
                    items[0] = items[0].Substring(pos + 1, items[0].Length - pos - 1);
                    index = int.Parse(items[0]);
                }
                else
                {
                    try
                    {
                        // Rows that come before any {index} row go to section 1.
                        item.Add(index, items[0], items.ToList());
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("Error file: {0} ,{1}, {2}", fileName, items[0], e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogErrorFormat("Error {0}", e.Message);
            }
        }
        // The table name comes from the path's file name, with no extension.
        item.name = Path.GetFileNameWithoutExtension(fileName);
        return item;
    }
}
