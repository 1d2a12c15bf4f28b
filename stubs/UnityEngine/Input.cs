// Stand-in for the Unity engine: Input (keys, touches, mouse) and Event for OnGUI, fed by the Host
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { None = 0, Space = 32, B = 98, M = 109 }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3 }

public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public TouchPhase phase { get; set; }
}

public class Event
{
    public static Event current { get; internal set; }
    public EventType type { get; set; }
    public Vector2 mousePosition { get; set; }
}

public static class Input
{
    internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    static readonly List<Event> queued = new List<Event>();
    internal static Touch[] touches = new Touch[0];
    static Vector3 mouse;
    static bool held, queuedHeld, wentDown, wentUp, downNow, upNow;

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    /// <summary>
    /// True only in the step after PressKey, just like GetKeyDown, whereas Unity's GetKey stays
    /// true for as long as the key is held.
    /// </summary>
    public static bool GetKey(KeyCode key) => down.Contains(key);
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    public static Vector3 mousePosition => mouse;
    /// <summary>
    /// Only button 0 is tracked, so buttons 1 and 2 always give false, unlike Unity, which reports
    /// the right and middle buttons.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonDown(int button) => button == 0 && downNow;
    public static bool GetMouseButtonUp(int button) => button == 0 && upNow;

    internal static void SetMouse(Vector3 position, bool press)
    {
        mouse = position;
        held = press;
        if (press || queuedHeld)
        {
            var type = press ? (queuedHeld ? EventType.MouseDrag : EventType.MouseDown) : EventType.MouseUp;
            if (type == EventType.MouseDown) wentDown = true;
            if (type == EventType.MouseUp) wentUp = true;
            // OnGUI's y axis points down from the top of the screen
            queued.Add(new Event { type = type, mousePosition = new Vector2(position.x, Screen.height - position.y) });
        }
        queuedHeld = press;
    }

    internal static void BeginStep()
    {
        down.Clear();
        down.UnionWith(pressed);
        pressed.Clear();
        downNow = wentDown;
        upNow = wentUp;
        wentDown = wentUp = false;
    }

    internal static List<Event> TakeEvents()
    {
        var r = new List<Event>(queued);
        queued.Clear();
        return r;
    }

    internal static void Clear()
    {
        pressed.Clear();
        down.Clear();
        queued.Clear();
        touches = new Touch[0];
        mouse = Vector3.zero;
        held = queuedHeld = wentDown = wentUp = downNow = upNow = false;
        Event.current = null;
    }
}
