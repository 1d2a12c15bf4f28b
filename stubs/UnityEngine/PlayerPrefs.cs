// Stand-in for the Unity engine: PlayerPrefs, kept in a text file (Host.PrefsPath) written on Save
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

// file format, one key a line: <i|f|s> <key> <value>, key and value percent-escaped (Uri.EscapeDataString)
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    internal static string path;

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value ?? "";
    public static void DeleteKey(string key) => values.Remove(key);
    public static void DeleteAll() => values.Clear();

    public static void Save()
    {
        // With no path set, nothing is written; Unity keeps saved prefs in its own storage.
        if (string.IsNullOrEmpty(path)) return;
        var sb = new StringBuilder();
        foreach (var kv in values)
        {
            string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
            string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            sb.Append(type).Append(' ').Append(Uri.EscapeDataString(kv.Key)).Append(' ').Append(Uri.EscapeDataString(text)).Append('\n');
        }
        File.WriteAllText(path, sb.ToString());
    }

    internal static void Load(string file)
    {
        path = file;
        values.Clear();
        if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
        foreach (var line in File.ReadAllLines(file))
        {
            var parts = line.Split(' ');
            if (parts.Length != 3) continue;
            string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
            if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
            else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
            else values[key] = text;
        }
    }
}
