/*
 * Stand-in of the Unity engine (not Unity's code): the UI types (UnityEngine.UI) and UnityEvent
 * (UnityEngine.Events). Nothing is drawn; the console shows what they hold.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                a();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Its value stays between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        [SerializeField]
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }
}
