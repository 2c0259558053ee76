// Plain stand-in for the Unity engine (not Unity): the object model, the lifecycle messages and
// coroutines, run by EngineLoop.Step, which the host calls once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static int generation;
        internal readonly int born = generation;
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            // Unlike Unity, an object made before the last EngineLoop.Reset also tests false here,
            // because Reset raises generation; Unity has no such reset.
            return exists is not null && !exists.destroyed && exists.born == generation;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, t => { t.position = position; t.rotation = rotation; });
        }

        /// <summary>
        /// Destruction here is immediate: OnDestroy runs and the object tests false at once, while
        /// Unity's Destroy waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        EngineLoop.Send(b, "OnDestroy");
                        EngineLoop.awake.Remove(b);
                    }
                go.transform.Detach();
                EngineLoop.roots.Remove(go);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // Copies the hierarchy, then the serialized fields of each component; references into the
        // copied hierarchy point at the copies. The copy wakes once it is complete.
        static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.active = false;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            place?.Invoke(root.transform);
            root.SetActive(source.activeSelf);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            if (parent != null)
                to.Attach(parent);
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    // Only Object and Object[] references are remapped; a list, or a class that is
                    // not an Object, is assigned as is and so is shared between original and copy,
                    // whereas Unity's Instantiate gives the copy its own copy of such serialized
                    // data.
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object copy))
                        value = copy;
                    else if (value is Object[] array)
                    {
                        var mapped = (Object[])array.Clone();
                        for (int i = 0; i < mapped.Length; i++)
                            if (mapped[i] is not null && map.TryGetValue(mapped[i], out Object item))
                                mapped[i] = item;
                        value = mapped;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle that StopCoroutine can take; this one
        /// returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            new EngineLoop.Routine(this, routine).Resume();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects do
            // and others get a plain Transform.
            transform = (Transform)Attach(new RectTransform());
            EngineLoop.roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only waking happens on activation here; OnEnable and OnDisable are never sent,
            // unlike Unity, which sends them on each change.
            if (!was && activeInHierarchy)
                Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            if (c is MonoBehaviour && activeInHierarchy)
                Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        // Awake, once, for each behaviour now active in the hierarchy, parents before children.
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    EngineLoop.awake.Add(b);
                    EngineLoop.toStart.Add(b);
                    EngineLoop.Send(b, "Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // Unlike Unity, parent rotation and scale are ignored: world position is just the sum
            // of local positions up the chain, and rotation is kept as set.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only a direct child whose name equals n matches; Unity's Find also takes a path such as
        /// "a/b" to reach deeper children.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == n)
                    return child;
            return null;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            Detach();
            if (parent == null)
                EngineLoop.roots.Add(gameObject);
            else
                Attach(parent);
            if (worldPositionStays)
                position = world;
            if (!was && gameObject.activeInHierarchy)
                gameObject.Wake();
        }

        public void Translate(float x, float y, float z)
        {
            // Unity's Translate(x, y, z) moves in the transform's own rotated space by default;
            // this adds the offset straight to the world position.
            position += new Vector3(x, y, z);
        }

        internal void Attach(Transform parent)
        {
            EngineLoop.roots.Remove(gameObject);
            parentTransform = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            parentTransform?.children.Remove(this);
            parentTransform = null;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The frame loop the host drives: Start for behaviours woken since, Update for active ones,
    /// then the coroutines that are due.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Drops every object, behaviour and coroutine, and sets time and input back.</summary>
        public static void Reset()
        {
            Object.generation++;
            roots.Clear();
            awake.Clear();
            toStart.Clear();
            routines.Clear();
            Camera.cameras.Clear();
            frame = 0;
            Time.now = 0;
            Time.deltaTime = 0;
            Input.Release();
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            for (int i = 0; i < toStart.Count; i++)
            {
                MonoBehaviour b = toStart[i];
                if (b && !b.gameObject.activeInHierarchy)
                    continue;
                toStart.RemoveAt(i--);
                if (!b)
                    continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in awake.ToArray())
                if (b && b.started && b.gameObject.activeInHierarchy)
                    Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (frame >= r.frame && Time.now >= r.at)
                    r.Resume();
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = m;
            }
            if (m != null)
                ((Action)Delegate.CreateDelegate(typeof(Action), b, m))();
        }

        internal sealed class Routine
        {
            readonly MonoBehaviour owner;
            readonly IEnumerator body;
            internal int frame;
            internal double at;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }

            internal void Resume()
            {
                routines.Remove(this);
                if (!owner || !owner.gameObject.activeInHierarchy || !body.MoveNext())
                    return;
                frame = EngineLoop.frame + 1;
                at = body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
                routines.Add(this);
            }
        }
    }
}
