// Stand-in for the game engine (UnityEngine): objects, components, behaviours and the frame loop
// that the host drives. Not the engine; only what the scripts, the host and the other stand-ins use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A missing or destroyed object counts as false.
        public static implicit operator bool(Object o) => o is object && !o.destroyed;

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Copies a GameObject (or a component's object) with its components and children;
        /// references inside the copied tree point at the copies, and each UnityEvent is copied.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(o);
                        if (value is Object r && map.TryGetValue(r, out Object mapped)) f.SetValue(o, mapped);
                        else if (value is Events.UnityEvent e) f.SetValue(o, e.Copy());
                    }
            Engine.Refresh(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.active = source.active;
            go.components.Clear();
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = c.CloneFor(go);
                map[c] = copy;
                go.Attach(copy);
                if (c == source.transform) go.transform = (Transform)copy;
            }
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Only a component is removed here, and at once, with no OnDisable or OnDestroy sent; a
        /// GameObject passed in is left untouched. Unity destroys GameObjects as well, puts off the
        /// removal until the end of the current frame and sends those messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is Component c)) return;
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Remove(b);
                Engine.StopCoroutines(b, null, null);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public List<T> GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found;
        }

        /// <summary>
        /// Children on inactive objects are searched too. Unity's GetComponentInChildren without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>The first live object of that name.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.Find(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName)
        {
            if (!Engine.Broadcast(this, methodName))
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableSent;

        internal override Component CloneFor(GameObject go)
        {
            var b = (MonoBehaviour)base.CloneFor(go);
            b.awoken = b.started = b.onEnableSent = false;
            return b;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName, null);

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, null, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.now + time, this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int afterFrame;
        internal double resumeAt;
        internal bool endOfFrame, done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>
    /// The frame loop of the stand-in: the host builds a scene between Reset and Loaded, then calls
    /// Frame with a fixed step of game time. Messages (Awake, OnEnable, Start, Update, ...) are found
    /// by name, private ones and those of base classes too; an exception in one is logged and the
    /// frame goes on.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(double time, MonoBehaviour target, string method)> invokes =
            new List<(double, MonoBehaviour, string)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        public static int frameCount { get; private set; }

        /// <summary>Empties the scene and starts loading a new one: no messages until Loaded.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            frameCount = 0;
            loading = true;
            Time.now = 0;
            Time.deltaTime = 0;
            Input.EndFrame();
            Input.mousePosition = Vector3.zero;
            Application.quitRequested = false;
            EventSystems.Pointer.Reset();
        }

        /// <summary>Ends loading: Awake and OnEnable reach every live behaviour, in creation order.</summary>
        public static void Loaded()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Refresh(go);
        }

        public static IEnumerable<GameObject> Roots() => objects.FindAll(g => g.transform.parent == null);

        /// <summary>
        /// Only Start, Update, due Invoke calls, OnWillRenderObject and coroutines run in a frame
        /// of this stub. Unity also sends FixedUpdate and LateUpdate, which are never sent here.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                    {
                        b.started = again = true;
                        Send(b, "Start");
                    }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");
            foreach (var call in invokes.ToArray())
                if (call.time <= Time.now + 1e-6)
                {
                    invokes.Remove(call);
                    Send(call.target, call.method);
                }
            Resume(false);
            Render();
            Resume(true);
            Input.EndFrame();
        }

        static void Render()
        {
            var frustums = new List<Plane[]>();
            var renderers = new List<Renderer>();
            foreach (GameObject go in objects)
            {
                Camera cam = go.GetComponent<Camera>();
                if (cam != null && cam.isActiveAndEnabled) frustums.Add(GeometryUtility.CalculateFrustumPlanes(cam));
                Renderer r = go.GetComponent<Renderer>();
                if (r != null) renderers.Add(r);
            }
            foreach (Renderer r in renderers)
            {
                r.isVisible = r.gameObject.activeInHierarchy && frustums.Exists(planes => GeometryUtility.TestPlanesAABB(planes, r.bounds));
                if (r.isVisible) Broadcast(r.gameObject, "OnWillRenderObject");
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object and its children become live or
        /// not; an object that is no longer live loses its coroutines.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                bool live = go.activeInHierarchy;
                if (live && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                bool on = b.isActiveAndEnabled;
                if (on && !b.onEnableSent)
                {
                    b.onEnableSent = true;
                    Send(b, "OnEnable");
                }
                else if (!on && b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Send(b, "OnDisable");
                }
                if (!go.activeInHierarchy) StopCoroutines(b, null, null);
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the named message on the behaviour if it has one; false if it has none.</summary>
        internal static bool Send(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        /// <summary>Sends the message to every enabled behaviour on the object; false if none has it.</summary>
        internal static bool Broadcast(GameObject go, string name)
        {
            bool received = false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (b.isActiveAndEnabled) received |= Send(b, name);
            return received;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner && (name == null || c.name == name) && (routine == null || c.routine == routine))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            object wait = c.routine.Current;
            c.endOfFrame = wait is WaitForEndOfFrame;
            c.resumeAt = wait is WaitForSeconds w ? Time.now + w.seconds : 0;
            c.afterFrame = frameCount;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.endOfFrame != endOfFrame) continue;
                if (endOfFrame || (c.afterFrame < frameCount && Time.now >= c.resumeAt - 1e-6)) Step(c);
            }
        }
    }
}
