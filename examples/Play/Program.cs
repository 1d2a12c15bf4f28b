/*
 * Drives the game from standard input without a player: Main points the host's prefs file and web
 * base at local places, registers and loads the scene "main", runs 0.1 s, then hands each trimmed
 * line to Command until input ends or "quit" comes. Command splits a verb from up to two arguments
 * and turns them into host time steps, touches, key presses, button clicks, reflective method
 * calls or input-field text. Bad input and thrown errors become lines written through Host.Output,
 * and the session goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does what Unity would do around the scripts. Loads the scene "main", then runs the
/// loop as the commands on standard input say, one a line.
/// </summary>
public static class Program
{
    const string Usage = "commands: wait <seconds> | drag <pixels> | key <Space|B|M> | click <path> | call <path> <method> | type <path> <text> | focus <on|off> | quit";

    public static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        // settings stay on this machine: the prefs file here, the studio's reports to a closed local port
        Host.PrefsPath = Environment.GetEnvironmentVariable("PLAY_PREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "play.prefs");
        Host.WebBase = Environment.GetEnvironmentVariable("PLAY_WEB_BASE") ?? "http://127.0.0.1:9";
        Scene.Register();
        SceneManager.LoadScene("main");
        Host.Run(0.1f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Command(line.Trim())) break;
        }
    }

    /// <summary>
    /// Runs one command; false on quit.
    /// </summary>
    public static bool Command(string line)
    {
        if (line.Length == 0) return true;
        // At most three parts, so for "type f hello world" parts[2] is "hello world" and the last
        // argument may hold spaces.
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = parts[0];
        string arg = parts.Length > 1 ? parts[1] : null;
        float number;
        try
        {
            if (verb == "quit") return false;
            // Invariant culture makes "0.5" parse as a half under any system locale; an unparsable
            // number falls through to the usage line.
            if (verb == "wait" && arg != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                Host.Run(number);
            else if (verb == "drag" && arg != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                Drag(number);
            else if (verb == "key" && arg != null && Enum.IsDefined(typeof(KeyCode), arg) && arg != "None")
            {
                // Enum.IsDefined matched the exact, case-sensitive KeyCode name, so any key name
                // is accepted, not only the three in Usage; "None" is refused.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Host.Step();
            }
            else if (verb == "click" && arg != null)
                Click(line.Substring(verb.Length).Trim());
            else if (verb == "call" && parts.Length == 3)
                Call(arg, parts[2]);
            else if (verb == "type" && arg != null)
            {
                // Unlike click, which takes the whole rest of the line as its path, the path here
                // is only the second word; with no text the field is set to empty.
                var field = Find(arg)?.GetComponent<InputField>();
                if (field == null) Host.Output("no input field at " + arg);
                else field.text = parts.Length == 3 ? parts[2] : "";
            }
            else if (verb == "focus" && (arg == "on" || arg == "off"))
                Host.SetFocus(arg == "on");
            else
                Host.Output(Usage);
        }
        catch (Exception e)
        {
            // Methods run by Call go through reflection, which wraps their exceptions; the inner
            // one is reported so the output names the script's own error.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Host.Output(e.GetType().FullName + ": " + e.Message);
        }
        return true;
    }

    /// <summary>
    /// A one-finger horizontal drag: down, five moves, up, one step each.
    /// </summary>
    static void Drag(float pixels)
    {
        // Starts at the screen centre; with "drag 30" each of the five moves adds 6 pixels in x,
        // ending 30 to the right, and a negative number drags left.
        var at = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Host.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
        Host.Step();
        const int Moves = 5;
        var delta = new Vector2(pixels / Moves, 0);
        for (int i = 0; i < Moves; i++)
        {
            at += delta;
            Host.SetTouches(new Touch { position = at, deltaPosition = delta, phase = TouchPhase.Moved });
            Host.Step();
        }
        Host.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
        Host.Step();
        // With no touches given, the steps after the drag see no finger, so the Ended touch is not
        // seen again.
        Host.SetTouches();
    }

    static GameObject Find(string path)
    {
        // GameObject.Find sees only active objects and accepts a slash-separated path such as
        // Canvas/Game, so an inactive target is reported as missing.
        var go = GameObject.Find(path);
        if (go == null) Host.Output("no active object at " + path);
        return go;
    }

    static void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        // onClick.Invoke runs the listeners directly, without a pointer event, so the button's
        // interactable state is not checked.
        var button = go.GetComponent<Button>();
        if (button == null) Host.Output("no button at " + path);
        else button.onClick.Invoke();
    }

    /// <summary>
    /// Calls the public method of that name, without arguments, on the object's scripts, as a
    /// button's onClick would.
    /// </summary>
    static void Call(string path, string method)
    {
        var go = Find(path);
        if (go == null) return;
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods with no parameters match, inherited ones included;
            // scripts are tried in component order and only the first match is invoked.
            var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(script, null);
                return;
            }
        }
        Host.Output("no public method " + method + " on " + path);
    }
}
