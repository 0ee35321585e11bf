// Stand-in for the Unity engine: Object, GameObject (with Find placeholders and prefabs), Component,
// Transform/RectTransform, Behaviour, MonoBehaviour, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        [NonSerialized] internal string _name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        // False for destroyed objects and for placeholders nobody has used yet.
        internal virtual bool Alive => !destroyed;
        // A placeholder that found its path taken stands for that object.
        internal virtual Object Resolved => this;

        public static bool operator ==(Object a, Object b)
        {
            a = a is null ? null : a.Resolved;
            b = b is null ? null : b.Resolved;
            bool an = a is null || !a.Alive, bn = b is null || !b.Alive;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && o.Resolved.Alive;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => _name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Player.Clone(original, position, rotation);
        public static Object Instantiate(Object original) => Player.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Player.Clone(original, position, rotation);

        public static void Destroy(Object obj) => Player.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Player.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = !target ? null : target is Component c ? c.gameObject : (target as GameObject)?.U;
            // The mark goes on the hierarchy's root even when a child is passed; Unity's
            // DontDestroyOnLoad only works for root GameObjects and does not keep a child object.
            if (g != null) g.root.dontDestroy = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Player.SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.comps)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal string phPath;      // set while this is an unused placeholder
        [NonSerialized] internal GameObject forward;  // the existing object a placeholder turned out to be
        [NonSerialized] internal RectTransform tr;
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true, isPrefabRoot, dontDestroy, pendingDestroy;
        [NonSerialized] internal string tagField = "Untagged";
        [NonSerialized] internal int layerField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { Init(name); Player.roots.Add(this); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
        GameObject(string path, bool placeholder) { phPath = path; _name = path; }

        void Init(string name)
        {
            _name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside a UI hierarchy.
            tr = new RectTransform { go = this };
            comps.Add(tr);
        }

        // Makes a root object kept out of the scene: Find and tag searches never see it.
        public static GameObject CreatePrefab(string name)
        {
            var g = new GameObject(name);
            Player.roots.Remove(g);
            Player.prefabRoots.Add(g);
            g.isPrefabRoot = true;
            return g;
        }

        internal override bool Alive => phPath == null && (forward != null ? forward.Alive : !destroyed);
        internal override Object Resolved => (Object)forward ?? this;

        // Every use goes through here: a placeholder becomes real, a destroyed object throws.
        internal GameObject U
        {
            get
            {
                if (phPath != null) Materialise();
                GameObject g = forward ?? this;
                if (g.destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
                return g;
            }
        }

        void Materialise()
        {
            string path = phPath;
            phPath = null;
            if (Player.placeholders.TryGetValue(path, out GameObject p) && ReferenceEquals(p, this)) Player.placeholders.Remove(path);
            string[] parts = Player.Split(path);
            GameObject existing = Player.FindReal(parts, parts.Length);
            if (existing != null) { forward = existing; return; }
            Transform parent = null;
            int start = 0;
            for (int k = parts.Length - 1; k >= 1 && parent == null; k--)
            {
                GameObject found = Player.FindReal(parts, k);
                if (found != null) { parent = found.tr; start = k; }
            }
            for (int i = start; i < parts.Length - 1; i++)
            {
                var g = new GameObject(parts[i]);
                if (parent != null) g.tr.SetParent(parent, false);
                parent = g.tr;
            }
            Init(parts[parts.Length - 1]);
            Player.roots.Add(this);
            if (parent != null) tr.SetParent(parent, false);
        }

        internal GameObject root { get { Transform t = tr; while (t.parentT != null) t = t.parentT; return t.go; } }

        public override string name { get => U._name; set => U._name = value; }
        public GameObject gameObject => U;
        public Transform transform => U.tr;
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get => U.tagField; set => U.tagField = value; }
        /// <summary>
        /// Any int is stored as the layer here, while Unity rejects values outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get => U.layerField; set => U.layerField = value; }
        public bool activeSelf => U.activeSelfField;
        public bool activeInHierarchy => U.ActiveInHierarchy;
        internal bool ActiveInHierarchy { get { for (Transform t = tr; t != null; t = t.parentT) if (!t.go.activeSelfField) return false; return true; } }
        public bool CompareTag(string t) => U.tagField == t;

        public void SetActive(bool value)
        {
            GameObject g = U;
            if (g.activeSelfField == value) return;
            bool was = g.ActiveInHierarchy;
            g.activeSelfField = value;
            if (was && !value) Player.StopRoutinesUnder(g);
            if (!was && g.ActiveInHierarchy && Player.InScene(g) && !Player.building) Player.AwakeUnder(g);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        // A component the scripts ask for and the object lacks is added: the scene would have held it.
        public Component GetComponent(Type type)
        {
            GameObject g = U;
            foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            return g.AddComponent(type);
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in U.comps) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            GameObject g = U;
            if (typeof(Transform).IsAssignableFrom(type)) return g.tr;
            var c = (Component)Activator.CreateInstance(type, true);
            g.Attach(c);
            if (c is MonoBehaviour mb && !Player.building && g.ActiveInHierarchy && Player.InScene(g)) Player.Awake(mb);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) Player.behaviours.Add(mb);
        }

        public void SendMessage(string methodName) => Player.SendMessage(U, methodName, null, false);
        public void SendMessage(string methodName, object value) => Player.SendMessage(U, methodName, value, true);

        /// <summary>
        /// A path with no match gives a placeholder here rather than null as in Unity. It compares
        /// equal to null and tests false until a member is used; that use then builds the path, or
        /// forwards to an object made there in the meantime.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = Player.Split(name);
            if (parts.Length == 0) return null;
            GameObject g = Player.FindReal(parts, parts.Length);
            if (g != null) return g;
            string key = string.Join("/", parts);
            if (!Player.placeholders.TryGetValue(key, out GameObject ph))
                Player.placeholders[key] = ph = new GameObject(key, true);
            return ph;
        }
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Player.SceneObjects()) if (g.tagField == tag && g.ActiveInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Player.SceneObjects()) if (g.tagField == tag && g.ActiveInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        internal override bool Alive => !destroyed && go != null && go.Alive;
        public GameObject gameObject
        {
            get
            {
                if (destroyed || go == null || go.destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                return go;
            }
        }
        public Transform transform => gameObject.tr;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public override string ToString() => (go != null ? go._name : "") + " (" + GetType().FullName + ")";
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition;
        Vector3 m_LocalScale = Vector3.one;
        Quaternion m_LocalRotation = Quaternion.identity;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        /// <summary>
        /// World rotation is the same field as local rotation here, while Unity combines it with
        /// the parents' rotations.
        /// </summary>
        public Quaternion rotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        // World position: the parents' positions added up (the scene's rotations and scales are not modelled).
        public Vector3 position
        {
            get => parentT == null ? m_LocalPosition : parentT.position + m_LocalPosition;
            set => m_LocalPosition = parentT == null ? value : value - parentT.position;
        }
        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            GameObject g = go;
            if (p != null && (p.destroyed || p.go == null)) p = null;
            for (Transform t = p; t != null; t = t.parentT)
                if (t == this) { Debug.LogError("SetParent: " + g._name + " cannot be a child of its own descendant"); return; }
            Vector3 world = position;
            bool wasActive = g.ActiveInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else { Player.roots.Remove(g); Player.prefabRoots.Remove(g); g.isPrefabRoot = false; }
            parentT = p;
            if (p != null) p.children.Add(this);
            else Player.roots.Add(g);
            if (worldPositionStays) position = world;
            if (!wasActive && g.ActiveInHierarchy && Player.InScene(g) && !Player.building) Player.AwakeUnder(g);
            if (wasActive && !g.ActiveInHierarchy) Player.StopRoutinesUnder(g);
        }

        List<Transform> Siblings => parentT != null ? parentT.children : null;
        public void SetSiblingIndex(int index)
        {
            // Root objects keep their order here; in Unity this also reorders objects at the
            // scene's root.
            if (Siblings == null) return;
            Siblings.Remove(this);
            Siblings.Insert(Mathf.Clamp(index, 0, Siblings.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Finds the child at a '/'-separated path, making what is missing (the scene would have held it).
        public Transform Find(string n)
        {
            Transform cur = gameObject.tr;
            foreach (string part in Player.Split(n))
            {
                Transform next = cur.children.Find(c => c.go._name == part && !c.go.destroyed);
                if (next == null)
                {
                    var g = new GameObject(part);
                    g.tr.SetParent(cur, false);
                    next = g.tr;
                }
                cur = next;
            }
            return cur;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain independent fields here; Unity derives offsetMin, offsetMax, sizeDelta
        /// and anchoredPosition from one another and the anchors, so setting one changes the
        /// others.
        /// </summary>
        public Vector2 sizeDelta, offsetMin, offsetMax, anchoredPosition;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// Changing enabled here calls neither OnEnable nor OnDisable, which Unity sends when a
        /// behaviour in an active object is switched on or off.
        /// </summary>
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Player.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Player.FindMethod(GetType(), methodName, 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null));
            foreach (Player.Routine r in Player.routines) if (r.handle == c) r.method = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine c) => Player.StopRoutines(r => r.handle == c);
        public void StopCoroutine(string methodName) => Player.StopRoutines(r => r.owner == this && r.method == methodName);

        public void Invoke(string methodName, float time) => Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, time = Time.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, time = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Player.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is made with a plain constructor call, so Awake and OnEnable, which Unity
        /// calls on a new ScriptableObject, never run.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    // Yield instructions
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is only 0 or 1 here; Unity reports fractional progress while the operation
        /// runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    // Attributes the scripts carry
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) => Player.pendingScene = sceneBuildIndex;
    }
}
