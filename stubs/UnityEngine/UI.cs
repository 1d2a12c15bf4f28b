// Stand-in for the Unity engine: UI (Graphic, Text, Image, Button, InputField) and UnityEvent
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        /// <summary>
        /// Invoke loops over a copy of the listener list, so a listener that adds or removes
        /// listeners during Invoke does not change the current call.
        /// </summary>
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

        internal UnityEvent Copy()
        {
            var e = new UnityEvent();
            e.listeners.AddRange(listeners);
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string value = "";

        /// <summary>
        /// Unlike Unity's Text, which only stores the string, this setter passes the field and the
        /// new value to Host.ShowText.
        /// </summary>
        public string text { get { return value; } set { Host.ShowText(this, ref this.value, value); } }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
