using System.IO;
using System.Text;

/// <summary>
/// Text files of the save data.
/// </summary>
public static class FileUtility
{
    /// <summary>
    /// Writes text to path (UTF-8), making the folders as needed; append adds to the end of the file.
    /// </summary>
    public static void SaveFile(string path, string text, bool append)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }

        if (append)
        {
            File.AppendAllText(path, text, new UTF8Encoding(false));
        }
        else
        {
            File.WriteAllText(path, text, new UTF8Encoding(false));
        }
    }

    /// <summary>
    /// The file's text, or an empty string when nothing was saved there.
    /// </summary>
    public static string LoadFileAsString(string path)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        return File.ReadAllText(path, Encoding.UTF8);
    }
}
