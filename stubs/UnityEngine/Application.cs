// Stand-in for the Unity engine: Application, Screen, SystemInfo (read from this machine), Handheld, Random, Resources
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
    Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
    Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
    Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
}

public enum DeviceType { Unknown, Handheld, Console, Desktop }
public enum GraphicsDeviceType { Null }

public static class Application
{
    // always true in the stand-in: the scripts only run while the host plays
    public static bool isPlaying => true;
    public static string identifier => "com.DefaultCompany.Game";
    public static string productName => "Game";
    public static string version => "1.0";
    public static string unityVersion => "2018.4.36f1";

    public static SystemLanguage systemLanguage
    {
        get
        {
            var c = System.Globalization.CultureInfo.CurrentCulture;
            while (!c.IsNeutralCulture && c.Parent != c && c.Parent.Name != "") c = c.Parent;
            return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
        }
    }

    /// <summary>
    /// Only prints the URL on the host's output, where Unity opens it with the system's browser.
    /// </summary>
    public static void OpenURL(string url) => Host.Print("OpenURL " + url);
}

public struct Resolution
{
    public int width, height, refreshRate;
    public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
}

public static class Screen
{
    /// <summary>
    /// Width and height have setters here, unlike Unity, where both are read-only.
    /// </summary>
    public static int width { get; set; } = 720;
    public static int height { get; set; } = 1280;
    public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
}

public static class SystemInfo
{
    static string Read(string path) { try { return File.ReadAllText(path).Trim(); } catch (Exception) { return null; } }

    static string Field(string path, string key)
    {
        var text = Read(path);
        var line = text?.Split('\n').FirstOrDefault(l => l.StartsWith(key));
        return line?.Substring(line.IndexOfAny(new[] { ':', '=' }) + 1).Trim().Trim('"');
    }

    public static string deviceUniqueIdentifier => Read("/etc/machine-id") ?? Environment.MachineName;
    public static string processorType =>
        Field("/proc/cpuinfo", "model name") ?? System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString();
    public static int processorCount => Environment.ProcessorCount;

    public static int processorFrequency =>
        double.TryParse(Field("/proc/cpuinfo", "cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? (int)f : 0;

    // no graphics device in the stand-in
    public static string graphicsDeviceName => "Null Device";
    public static string graphicsDeviceVendor => "Unknown";
    public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
    public static int graphicsMemorySize => 0;
    public static int graphicsShaderLevel => 0;

    public static int systemMemorySize =>
        long.TryParse(Field("/proc/meminfo", "MemTotal")?.Split(' ')[0], out var kb) ? (int)(kb / 1024) : 0;

    public static string deviceModel => Read("/sys/devices/virtual/dmi/id/product_name") ?? "PC";
    public static DeviceType deviceType => DeviceType.Desktop;
    public static string deviceName => Environment.MachineName;

    public static string operatingSystem =>
        Environment.OSVersion.VersionString + " " + (Field("/etc/os-release", "PRETTY_NAME") ?? "") + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
}

public static class Handheld
{
    /// <summary>
    /// Only prints a line on the host's output, where Unity makes a handheld device vibrate.
    /// </summary>
    public static void Vibrate() => Host.Print("Vibrate");
}

public static class Random
{
    /// <summary>
    /// Seeded with a fixed 12345, so every run draws the same sequence, unlike Unity, which picks a
    /// different seed at startup.
    /// </summary>
    static System.Random rng = new System.Random(12345);
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
}

public static class Resources
{
    // what the host registered under the path: the asset as T, or the T component of a GameObject
    public static T Load<T>(string path) where T : Object
    {
        var o = Host.Resource(path);
        if (o is T t) return t;
        if (o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
        return null;
    }
}
