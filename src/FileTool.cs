/*
 * Plain File wrappers for text; SaveBytes writes a string despite its name and first creates any
 * missing folders on the path.
 */
using System.IO;
using UnityEngine;

public class FileTool
{
    public static string PersistentDataPathFolder
    {
        get { return Application.persistentDataPath; }
    }

    public static string ReadDatas(string path)
    {
        return File.ReadAllText(path);
    }

    public static void SaveBytes(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}
