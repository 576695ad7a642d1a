// Replacement for Easy Save 2 (ES2): values saved by key into one plain text file, ES2.txt, in
// Application.persistentDataPath, one "key=value" line a key, readable and editable by hand.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "ES2.txt"); } }

    static Dictionary<string, string> Read() { return KeyValueFile.Read(FilePath); }

    public static void Save<T>(T param, string identifier)
    {
        // Line breaks in a saved value come back as spaces in this stub, unlike Easy Save, which
        // loads a string back exactly as it was saved.
        KeyValueFile.Set(FilePath, identifier, param is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture)
            : param is float f ? f.ToString("R", CultureInfo.InvariantCulture)
            : Convert.ToString(param, CultureInfo.InvariantCulture).Replace("\n", " "));
    }

    public static bool Exists(string identifier) { return Read().ContainsKey(identifier); }

    public static T Load<T>(string identifier)
    {
        string text;
        if (!Read().TryGetValue(identifier, out text))
            throw new KeyNotFoundException("ES2: no data saved under the key '" + identifier + "' in " + FilePath);
        if (typeof(T) == typeof(T_BigInteger)) return (T)(object)new T_BigInteger(text);
        if (typeof(T) == typeof(DateTime)) return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }
}

/// <summary>A plain text file of "key=value" lines, as the stand-ins keep their data.</summary>
internal static class KeyValueFile
{
    internal static Dictionary<string, string> Read(string path)
    {
        var values = new Dictionary<string, string>();
        if (File.Exists(path))
            foreach (var line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        return values;
    }

    internal static void Write(string path, Dictionary<string, string> values)
    {
        File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    internal static void Set(string path, string key, string value)
    {
        var values = Read(path);
        values[key] = value;
        Write(path, values);
    }
}
