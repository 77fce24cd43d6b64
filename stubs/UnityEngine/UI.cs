// Stand-in for the game engine's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems), with the pointer hand-over that the host uses in place of a screen.
// Not the engine; only what the scripts, the host and the other stand-ins use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        /// <summary>
        /// With no texture set this gives null, while Unity's RawImage falls back to a white
        /// texture.
        /// </summary>
        public Texture mainTexture => texture;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            // No range check here: Unity clamps the value to minValue and maxValue (and rounds it
            // when wholeNumbers is set), while this stub stores any value and raises
            // onValueChanged on every change.
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public int pointerId;
        public Camera pressEventCamera;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    /// <summary>
    /// The host's pointers: each goes down on an object (entering it first), moves and goes up, and
    /// reaches that object's enabled pointer handlers (the gestures among them); entering and leaving
    /// an object reach its enter and exit handlers and, on a 3D object, OnMouseEnter and OnMouseExit.
    /// </summary>
    public static class Pointer
    {
        static readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();
        static GameObject hovered;

        internal static void Reset()
        {
            pressed.Clear();
            hovered = null;
        }

        public static void Down(GameObject target, int pointerId, Vector2 position)
        {
            Hover(target, position);
            pressed[pointerId] = target;
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(Data(pointerId, position)));
        }

        public static void Move(int pointerId, Vector2 position)
        {
            if (pressed.TryGetValue(pointerId, out GameObject target))
                Send<IDragHandler>(target, h => h.OnDrag(Data(pointerId, position)));
        }

        public static void Up(int pointerId, Vector2 position)
        {
            if (pressed.Remove(pointerId, out GameObject target))
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(Data(pointerId, position)));
        }

        /// <summary>
        /// Enter and exit go only to the object itself; Unity's event system also sends them to its
        /// parents, up to the common ancestor of the old and new objects.
        /// </summary>
        public static void Hover(GameObject target, Vector2 position)
        {
            if (target == hovered) return;
            GameObject left = hovered;
            hovered = target;
            if (left != null)
            {
                Send<IPointerExitHandler>(left, h => h.OnPointerExit(Data(0, position)));
                if (!(left.transform is RectTransform)) Engine.Broadcast(left, "OnMouseExit");
            }
            if (target != null)
            {
                Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(Data(0, position)));
                if (!(target.transform is RectTransform)) Engine.Broadcast(target, "OnMouseEnter");
            }
        }

        static PointerEventData Data(int pointerId, Vector2 position) =>
            new PointerEventData { pointerId = pointerId, position = position };

        static void Send<T>(GameObject target, Action<T> call)
        {
            foreach (Component c in target.components.ToArray())
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try { call(handler); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }
    }
}
