// Stand-in for Easy Save 2 (ES2): a small working replacement saving "file?tag=name" as name=value lines in plain text files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class ES2
{
    // Stand-in only: the folder of the save files (the host sets it).
    public static string saveFolder;

    public static void Save<T>(T value, string identifier)
    {
        string file;
        string tag = Split(identifier, out file);
        Dictionary<string, string> tags = Read(file);
        tags[tag] = Format(value);
        Directory.CreateDirectory(saveFolder);
        File.WriteAllLines(file, tags.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static T Load<T>(string identifier)
    {
        string file;
        string tag = Split(identifier, out file);
        return (T)Parse(Read(file)[tag], typeof(T));
    }

    public static bool Exists(string identifier)
    {
        string file;
        string tag = Split(identifier, out file);
        return Read(file).ContainsKey(tag);
    }

    // "file?tag=name" gives the file's path and the tag name.
    private static string Split(string identifier, out string file)
    {
        int query = identifier.IndexOf("?tag=");
        file = Path.Combine(saveFolder, identifier.Substring(0, query));
        return identifier.Substring(query + 5);
    }

    private static Dictionary<string, string> Read(string file)
    {
        Dictionary<string, string> tags = new Dictionary<string, string>();
        if (File.Exists(file))
        {
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    tags[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
        }
        return tags;
    }

    private static string Format(object value)
    {
        if (value is IEnumerable<int> numbers)
        {
            return string.Join(",", numbers.Select(n => n.ToString(CultureInfo.InvariantCulture)));
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static object Parse(string text, Type type)
    {
        if (type == typeof(int[]) || type == typeof(List<int>))
        {
            List<int> numbers = text.Length == 0
                ? new List<int>()
                : text.Split(',').Select(n => int.Parse(n, CultureInfo.InvariantCulture)).ToList();
            return type == typeof(int[]) ? numbers.ToArray() : numbers;
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

namespace ES2Types
{
    // Marker only: GamePlayManager imports ES2Types, and a namespace exists in C# only through a type declared in it.
    public static class ES2TypesNamespace
    {
    }
}
