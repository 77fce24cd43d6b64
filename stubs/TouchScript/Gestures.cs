// Replacement for the TouchScript gesture library, written from the scripts' calls: the gestures
// the scripts subscribe to, with the members they use and no others.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TouchScript.Hit
{
    /// <summary>What a pointer hit; present for a `using` in the scripts.</summary>
    public class HitData { }
}

namespace TouchScript.Gestures
{
    /// <summary>
    /// A gesture is a component on the object it watches. The pointers that go down on that object
    /// reach it through the engine's pointer hand-over; it works out its events from their positions
    /// and times.
    /// </summary>
    public abstract class Gesture : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        protected readonly Dictionary<int, Vector2> pointers = new Dictionary<int, Vector2>();

        public virtual void OnPointerDown(PointerEventData eventData) => pointers[eventData.pointerId] = eventData.position;

        public virtual void OnDrag(PointerEventData eventData) => pointers[eventData.pointerId] = eventData.position;

        public virtual void OnPointerUp(PointerEventData eventData) => pointers.Remove(eventData.pointerId);

        void OnDisable() => pointers.Clear();
    }

    /// <summary>Pressed when the first pointer goes down.</summary>
    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (pointers.Count == 1) Pressed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Released when the last pointer goes up.</summary>
    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (pointers.Count == 0) Released?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Tapped when a pointer goes up near where it went down, within a short time.</summary>
    public class TapGesture : Gesture
    {
        const float MaxDistance = 20, MaxTime = 0.5f;
        Vector2 start;
        float startTime;
        public event EventHandler<EventArgs> Tapped;

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (pointers.Count == 0)
            {
                start = eventData.position;
                startTime = Time.time;
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (pointers.Count == 0 && (eventData.position - start).magnitude <= MaxDistance && Time.time - startTime <= MaxTime)
                Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One pointer: PanStarted once it has moved past a small threshold, then Panned on
    /// each move.</summary>
    public class PanGesture : Gesture
    {
        const float Threshold = 5;
        Vector2 start;
        bool panning;
        public Vector2 ScreenPosition { get; private set; }
        public event EventHandler<EventArgs> PanStarted, Panned;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            start = eventData.position;
            panning = false;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            if (pointers.Count != 1) return;
            ScreenPosition = eventData.position;
            if (!panning && (ScreenPosition - start).magnitude > Threshold)
            {
                panning = true;
                PanStarted?.Invoke(this, EventArgs.Empty);
            }
            if (panning) Panned?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Flicked on release when the pointer moved at least MinDistance within the last
    /// FlickTime seconds; not when a second pointer joined it.</summary>
    public class FlickGesture : Gesture
    {
        public enum GestureDirection { Horizontal, Vertical }

        const float FlickTime = 0.1f, MinDistance = 50;
        readonly List<(float time, Vector2 position)> track = new List<(float, Vector2)>();
        bool several;
        public Vector2 ScreenFlickVector { get; private set; }
        public GestureDirection Direction { get; private set; }
        public event EventHandler<EventArgs> Flicked;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            several = pointers.Count > 1;
            track.Clear();
            track.Add((Time.time, eventData.position));
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            track.Add((Time.time, eventData.position));
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (pointers.Count != 0 || several) return;
            Vector2 from = track[0].position;
            foreach (var point in track)
                if (point.time <= Time.time - FlickTime + 1e-4f) from = point.position;
            Vector2 move = eventData.position - from;
            if (move.magnitude < MinDistance) return;
            ScreenFlickVector = move;
            Direction = Math.Abs(move.x) >= Math.Abs(move.y) ? GestureDirection.Horizontal : GestureDirection.Vertical;
            Flicked?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>With two pointers, StateChanged on each move of either.</summary>
    public class ScaleGesture : Gesture
    {
        /// <summary>The ratio of the pointers' new distance to the one before the last move.</summary>
        protected float deltaScale = 1;
        public event EventHandler<EventArgs> StateChanged;

        public override void OnDrag(PointerEventData eventData)
        {
            float before = Spread();
            base.OnDrag(eventData);
            if (pointers.Count != 2 || before <= 0) return;
            deltaScale = Spread() / before;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        float Spread()
        {
            var points = new List<Vector2>(pointers.Values);
            return points.Count == 2 ? (points[0] - points[1]).magnitude : 0;
        }
    }
}

namespace TouchScript.Gestures.Simple
{
    public class SimpleScaleGesture : ScaleGesture
    {
        public float LocalDeltaScale => deltaScale;
    }
}
