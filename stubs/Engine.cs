// Stand-in for the Unity engine (headless, for running the game's scripts frame by frame): objects,
// components, the message and coroutine loop, transforms, triggers, visibility and the host's controls.
// Only what the game's scripts call; written from those calls, not from the engine's sources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public enum Space { World, Self }

    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.components)
                    if (c is T t) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;
        string tagName = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Engine.Register(this);
        }

        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool CompareTag(string t) { return tagName == t; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = transform.parent;
                return p == null ? !prefab : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.HierarchyChanged(this, !before);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }
        public T GetComponentInChildren<T>() where T : class
        {
            T mine = GetComponent<T>();
            if (mine != null) return mine;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            if (activeInHierarchy && !Engine.building) Engine.Activate(this);
            return c;
        }
        public void SendMessage(string methodName)
        {
            // A message that no component implements is silently dropped here, while Unity's
            // SendMessage, with its default RequireReceiver option, logs an error.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) Engine.Call(b, methodName);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live()) if (go.name == name) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            foreach (GameObject go in Engine.Live()) if (go.tag == tag) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal virtual void Attach(GameObject go) { owner = go; go.components.Add(this); }
        public bool CompareTag(string t) { return owner.CompareTag(t); }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && !Engine.building) Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this && c.routine.GetType().Name.StartsWith("<" + methodName + ">")) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.now + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Quaternion by = Quaternion.Euler(x, y, z);
            rotation = relativeTo == Space.World ? by * rotation : rotation * by;
        }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }
        public void LookAt(Transform target) { LookAt(target.position); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool before = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (before != gameObject.activeInHierarchy) Engine.HierarchyChanged(gameObject, !before);
        }
    }

    /// <summary>The host's side: scenes, the frame loop, and what the engine keeps between frames.</summary>
    public static class Engine
    {
        public static float step = 1f / 60f;
        public static bool quitRequested;
        public static readonly List<string> logs = new List<string>();
        public static Action<string> output = Console.WriteLine;

        internal static double now;
        internal static int frame;
        internal static bool building;
        static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<GameObject> built = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;

        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }

        public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Clears the world, the clock, input and saved-prefs cache; PlayerPrefs then read from savePath.</summary>
        public static void Reset(string savePath)
        {
            Unload();
            now = 0; frame = 0; quitRequested = false; pendingScene = null;
            logs.Clear();
            Input.Release();
            Application.persistentDataPath = savePath;
            PlayerPrefs.Reload();
        }

        /// <summary>Destroys the current scene and builds the named one: all Awake/OnEnable before any Start.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
                return;
            }
            Unload();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in built.ToArray()) if (go.activeInHierarchy) Activate(go);
            built.Clear();
        }

        /// <summary>The scene's first component of that type, on an active or inactive object (prefabs left out).</summary>
        public static Component Find(Type type)
        {
            foreach (GameObject go in world)
                if (!go.destroyed && !Root(go.transform).gameObject.prefab)
                    foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T Find<T>() where T : Component { return (T)Find(typeof(T)); }

        /// <summary>Keeps an object (and its children) out of the scene, as a prefab to clone.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>Sends a message (such as OnApplicationPause) to every live behaviour, as the engine does for app events.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in Behaviours()) if (b.live) Call((MonoBehaviour)b, message, args);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / step);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            now += step * Time.timeScale;
            Input.BeginFrame();
            foreach (Behaviour b in Behaviours())
                if (b.live && !b.started) { b.started = true; Call((MonoBehaviour)b, "Start"); }
            foreach (Behaviour b in Behaviours()) if (b.live && b.started) Call((MonoBehaviour)b, "FixedUpdate");
            foreach (GameObject go in Live())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                // Bodies only move by velocity times the unscaled step, with no gravity,
                // collisions or drag, and they keep moving at Time.timeScale 0; Unity applies
                // gravity to a Rigidbody by default and halts physics when the time scale is 0.
                if (body != null) go.transform.position += body.velocity * step;
            }
            Triggers();
            foreach (Behaviour b in Behaviours()) if (b.live && b.started) Call((MonoBehaviour)b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && frame >= c.resumeFrame && now + 1e-6 >= c.resumeAt) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
            {
                if (now + 1e-6 < i.at) continue;
                if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
                if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            Visibility();
            EndOfFrame();
        }

        internal static void Register(GameObject go)
        {
            world.Add(go);
            if (building) built.Add(go);
        }

        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in world.ToArray()) if (go.activeInHierarchy) yield return go;
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            foreach (GameObject go in Live())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b) yield return b;
        }

        /// <summary>An object became active in the hierarchy: Awake once, then OnEnable, per behaviour.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Renderer r) r.visible = false;
                if (!(c is MonoBehaviour b) || !go.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b.live && go.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Renderer r) r.visible = false;
                if (!(c is MonoBehaviour b)) continue;
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                b.StopAllCoroutines();
            }
        }

        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            if (nowActive) Activate(go); else Deactivate(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) HierarchyChanged(child.gameObject, nowActive);
        }

        internal static void Refresh(Behaviour b)
        {
            if (!(b is MonoBehaviour m)) return;
            if (b.enabled && !b.live)
            {
                if (!b.awoken) { b.awoken = true; Call(m, "Awake"); }
                b.live = true;
                Call(m, "OnEnable");
            }
            else if (!b.enabled && b.live) { b.live = false; Call(m, "OnDisable"); }
        }

        /// <summary>Calls a message by name (private ones too) on the most derived type that has it; logs what it throws.</summary>
        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message) { method = m; break; }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            ParameterInfo[] parameters = method.GetParameters();
            try { method.Invoke(b, args != null && parameters.Length == args.Length ? args : new object[parameters.Length]); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // Coroutine or IEnumerator included, resumes it on the next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : now;
        }

        static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Live())
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled) colliders.Add(col);
            HashSet<(Collider, Collider)> still = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two enabled colliders whose bounds overlap count, with no Rigidbody or
                    // isTrigger needed, unlike Unity, which sends trigger messages only when one
                    // side has a Rigidbody and one is a trigger.
                    if (Root(a.transform) == Root(b.transform) || !a.bounds.Intersects(b.bounds)) continue;
                    still.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching.Clear();
            touching.UnionWith(still);
            foreach ((Collider a, Collider b) in entered)
            {
                // Only OnTriggerEnter is sent; this stub has no OnTriggerStay or OnTriggerExit,
                // which Unity also sends.
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
        }

        static Transform Root(Transform t) { return t.parent == null ? t : Root(t.parent); }

        static void Send(GameObject go, string message, object arg)
        {
            // An object switched off by an earlier message of this frame gets no further ones.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && go.activeInHierarchy) Call(b, message, arg == null ? new object[0] : new[] { arg });
        }

        static void Visibility()
        {
            // Visibility is judged against Camera.main alone, while Unity's OnBecameVisible and
            // OnBecameInvisible count every camera.
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (GameObject go in Live())
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Renderer r) || !r.enabled || !go.activeInHierarchy) continue;
                    bool inside = cam.Sees(go.transform.position);
                    if (inside && !r.visible) { r.visible = true; Send(go, "OnBecameVisible", null); }
                    else if (!inside && r.visible) { r.visible = false; Send(go, "OnBecameInvisible", null); }
                }
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                world.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    b.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        static void Unload()
        {
            foreach (GameObject go in world.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            world.Clear();
            built.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            destroyQueue.Clear();
        }

        /// <summary>Clones a whole hierarchy, re-pointing references into the original at the clone's own parts.</summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> copies = new List<GameObject>();
            bool wasBuilding = building;
            building = true;
            GameObject root = CopyTree(source, null, map, copies);
            building = wasBuilding;
            root.name = source.name + " (Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (place != null) place(root.transform);
            if (!building)
            {
                built.RemoveAll(copies.Contains);
                foreach (GameObject go in copies) if (go.activeInHierarchy) Activate(go);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            GameObject to = new GameObject(from.name);
            map[from] = to;
            copies.Add(to);
            to.tag = from.tag;
            to.layer = from.layer;
            if (!from.activeSelf) to.SetActive(false);
            to.transform.SetParent(parent, false);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            map[from.transform] = to.transform;
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(to);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map, copies);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Object[] array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other references, such as a list of numbers or a plain class instance, are shared
            // with the original here, while Unity deep-copies serialized lists and classes into
            // the clone.
            return value;
        }
    }
}
