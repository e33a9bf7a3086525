// Stand-in for the Unity engine, not the engine itself: UI components and events that hold their
// state; the host in example/ makes the clicks, presses and slider moves.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal override UnityEventBase Copy() => new UnityEvent { listeners = new List<UnityAction>(listeners) };
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
        internal override UnityEventBase Copy() => new UnityEvent<T0> { listeners = new List<UnityAction<T0>>(listeners) };
    }
}

namespace UnityEngine.UI
{
    /// <summary>The host clicks it only while it is active and interactable.</summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        public float size;
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Toggle : Behaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Dropdown : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Pointer-down and pointer-up callbacks, fired by the host only while the trigger is enabled.</summary>
    public class EventTrigger : Behaviour
    {
        public UnityEvent pointerDown = new UnityEvent();
        public UnityEvent pointerUp = new UnityEvent();
        public void OnPointerDown() { if (enabled) pointerDown.Invoke(); }
        public void OnPointerUp() { if (enabled) pointerUp.Invoke(); }
    }
}
