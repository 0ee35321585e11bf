// Stand-in for the Unity engine: the player loop (world, lifecycle, coroutines, invokes, messages,
// Instantiate copies, end-of-frame destroys and scene loads).
#pragma warning disable SYSLIB0050 // Unity's own rule for what is serialised: [Serializable], [NonSerialized]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    internal static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>(), prefabRoots = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int pendingScene = -1, currentScene = -1, frame;
        internal static bool building, inEndOfFrame;

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public string method;   // the name it was started by, for StopCoroutine(string)
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle = new Coroutine();
            public int waitFrame;
            public float waitTime = -1f;
            public bool endOfFrame, done;
            public Func<bool> ready;
        }

        internal static void ResetWorld()
        {
            roots.Clear(); prefabRoots.Clear(); placeholders.Clear(); behaviours.Clear(); routines.Clear();
            invokes.Clear(); toDestroy.Clear();
            pendingScene = -1; currentScene = -1; frame = 0; building = false; inEndOfFrame = false;
        }

        // ---------- hierarchy ----------
        internal static string[] Split(string path) => (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].tr);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.go.destroyed) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.tr.children.ToArray())
                foreach (GameObject d in Subtree(c.go)) yield return d;
        }

        // The first scene object, in hierarchy order, named parts[n-1] whose parents are named parts[0..n-2].
        internal static GameObject FindReal(string[] parts, int n)
        {
            string last = parts[n - 1];
            foreach (GameObject g in SceneObjects())
            {
                if (g._name != last) continue;
                Transform t = g.tr.parentT;
                int i = n - 2;
                while (i >= 0 && t != null && t.go._name == parts[i]) { t = t.parentT; i--; }
                if (i < 0) return g;
            }
            return null;
        }

        internal static bool InScene(GameObject g) => !g.destroyed && !g.root.isPrefabRoot && roots.Contains(g.root);

        // ---------- reflection helpers ----------
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == paramCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
            methodCache[key] = m;
            return m;
        }

        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        // Sends a message like Unity's: every behaviour on the object with a method of that name.
        internal static object CallMessage(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            return m == null ? null : Call(mb, m, args);
        }

        internal static void LogException(Exception e)
        {
            string at = "";
            foreach (StackFrame f in new StackTrace(e).GetFrames())
            {
                Type t = f.GetMethod()?.DeclaringType;
                if (t == null || t.Assembly == typeof(Player).Assembly || t.Assembly.GetName().Name.StartsWith("System")) continue;
                at = " (at " + t.FullName + "." + f.GetMethod().Name + ")";
                break;
            }
            ConsoleDevice.Print("exception: " + e.GetType().Name + ": " + e.Message + at);
        }

        internal static void SendMessage(GameObject g, string name, object value, bool hasValue)
        {
            if (!g.ActiveInHierarchy) return;   // as in Unity, inactive objects get no messages
            bool received = false;
            foreach (Component c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = null;
                object arg = null;
                if (hasValue)
                {
                    m = FindMethod(mb.GetType(), name, 1);
                    if (m != null && !Convert(value, m.GetParameters()[0].ParameterType, out arg)) m = null;
                }
                if (m == null && (m = FindMethod(mb.GetType(), name, 0)) == null && !hasValue)
                {
                    m = FindMethod(mb.GetType(), name, 1);
                    if (m != null) arg = m.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(m.GetParameters()[0].ParameterType) : null;
                }
                if (m == null) continue;
                received = true;
                object result = m.GetParameters().Length == 0 ? Call(mb, m) : Call(mb, m, arg);
                if (result is IEnumerator routine) StartRoutine(mb, routine);  // like Unity, a coroutine method runs as one
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // A message's value (from the console, a string) converted to the method's parameter.
        static bool Convert(object value, Type to, out object result)
        {
            result = value;
            if (value == null) { result = to.IsValueType ? Activator.CreateInstance(to) : null; return true; }
            if (to.IsInstanceOfType(value)) return true;
            if (value is string s)
            {
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                try
                {
                    if (to.IsEnum) { result = Enum.Parse(to, s, true); return true; }
                    if (to == typeof(int)) { result = int.Parse(s, inv); return true; }
                    if (to == typeof(float)) { result = float.Parse(s, inv); return true; }
                    if (to == typeof(double)) { result = double.Parse(s, inv); return true; }
                    if (to == typeof(long)) { result = long.Parse(s, inv); return true; }
                    if (to == typeof(bool)) { result = bool.Parse(s); return true; }
                }
                catch (FormatException) { }
                return false;
            }
            try { result = System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture); return true; }
            catch { return false; }
        }

        // ---------- lifecycle ----------
        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            // Awake is not followed here by OnEnable, which Unity sends right after Awake to a
            // behaviour that is enabled.
            CallMessage(mb, "Awake");
        }

        internal static void AwakeUnder(GameObject g)
        {
            foreach (GameObject d in Subtree(g))
            {
                if (!d.ActiveInHierarchy || d.destroyed) continue;
                foreach (Component c in d.comps.ToArray())
                    if (c is MonoBehaviour mb && !c.destroyed) Awake(mb);
            }
        }

        static bool Running(MonoBehaviour mb) => mb.started && !mb.destroyed && mb.enabled && mb.go.ActiveInHierarchy && InScene(mb.go);

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.awoken || mb.destroyed || !mb.enabled || !mb.go.ActiveInHierarchy || !InScene(mb.go)) continue;
                mb.started = true;
                if (CallMessage(mb, "Start") is IEnumerator e) StartRoutine(mb, e);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Running(mb)) CallMessage(mb, message);
        }

        // ---------- coroutines ----------
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            if (!owner.go.ActiveInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.go._name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            r.waitTime = -1f; r.ready = null; r.endOfFrame = false;
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); Finish(r); return; }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { Finish(r); return; }
                    continue;
                }
                object y = top.Current;
                r.waitFrame = frame + 1;
                switch (y)
                {
                    case WaitForSeconds w: r.waitTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: r.endOfFrame = true; r.waitFrame = inEndOfFrame ? frame + 1 : frame; return;
                    case Coroutine c: r.ready = () => c.done; return;
                    case CustomYieldInstruction cy: r.ready = () => !cy.keepWaiting; return;
                    case AsyncOperation op: r.ready = () => op.isDone; return;
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    default: return;
                }
            }
        }

        static void Finish(Routine r)
        {
            r.done = true;
            r.handle.done = true;
            routines.Remove(r);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (!r.owner.Alive || !r.owner.go.ActiveInHierarchy) { Finish(r); continue; }
                if (endOfFrame != r.endOfFrame || frame < r.waitFrame) continue;
                if (!endOfFrame && ((r.waitTime >= 0 && Time.time < r.waitTime) || (r.ready != null && !r.ready()))) continue;
                Step(r);
            }
        }

        internal static void StopRoutines(Predicate<Routine> which)
        {
            foreach (Routine r in routines.ToArray()) if (which(r)) Finish(r);
        }

        internal static void StopRoutinesUnder(GameObject g) => StopRoutines(r => r.owner.go != null && !r.owner.go.ActiveInHierarchy);

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.time > Time.time) continue;
                if (!i.owner.Alive) { invokes.Remove(i); continue; }
                if (i.rate >= 0) i.time += Math.Max(i.rate, 1e-4f); else invokes.Remove(i);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m);
            }
        }

        // ---------- destroy ----------
        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (obj is GameObject g) obj = g.U;
            toDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g0) obj = g0.U;
            if (obj is GameObject g)
            {
                var all = new List<GameObject>(Subtree(g));
                // Only OnDestroy goes to the behaviours being destroyed; Unity first sends
                // OnDisable to each one that was enabled and active.
                foreach (GameObject d in all)
                    foreach (Component c in d.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) CallMessage(mb, "OnDestroy");
                if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
                roots.Remove(g); prefabRoots.Remove(g);
                foreach (GameObject d in all)
                {
                    d.destroyed = true;
                    foreach (Component c in d.comps) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform returns quietly in this stub; Unity logs an error
                // instead, saying a Transform can't be destroyed and pointing to destroying the
                // game object.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.awoken) CallMessage(mb, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
                if (c is MonoBehaviour mb2) behaviours.Remove(mb2);
            }
            else obj.destroyed = true;
            routines.RemoveAll(r => { if (r.owner.Alive) return false; r.done = r.handle.done = true; return true; });
            invokes.RemoveAll(i => !i.owner.Alive);
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component oc ? oc.gameObject : ((GameObject)original).U;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(src, null, map, pairs);
            copy._name = src._name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (position.HasValue) copy.tr.localPosition = position.Value;
            if (rotation.HasValue) copy.tr.localRotation = rotation.Value;
            if (!building && copy.ActiveInHierarchy) AwakeUnder(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src._name) { tagField = src.tagField, layerField = src.layerField, activeSelfField = src.activeSelfField };
            if (parent != null) { roots.Remove(g); g.tr.parentT = parent; parent.children.Add(g.tr); }
            map[src] = g;
            map[src.tr] = g.tr;
            pairs.Add((src.tr, g.tr));
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.tr.children) CopyTree(child.go, g.tr, map, pairs);
            return g;
        }

        // Copies what Unity serialises: for the engine's own components every field, for scripts the
        // public and [SerializeField] fields. References into the copied hierarchy point to the copies;
        // events come back empty (listeners added in code are not copied).
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Player).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (CopyValue(f.GetValue(from), f.FieldType, engine, map, out object v)) f.SetValue(to, v);
                }
            }
        }

        static bool CopyValue(object value, Type type, bool engine, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // A null field stays null in the copy, whereas Unity's serialiser gives a null
            // serialised array, List or [Serializable] class field a new empty instance.
            if (value == null) return true;
            if (value is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
            if (value is Events.UnityEventBase) { result = Activator.CreateInstance(value.GetType(), true); return true; }
            Type vt = value.GetType();
            if (vt.IsValueType || value is string) return true;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) if (CopyValue(arr.GetValue(i), vt.GetElementType(), engine, map, out object e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value) { CopyValue(item, vt.GetGenericArguments()[0], engine, map, out object e); list.Add(e); }
                result = list;
                return true;
            }
            if (vt.IsSerializable && !vt.Assembly.GetName().Name.StartsWith("System") && vt.Assembly != typeof(object).Assembly)
            {
                // All fields of a [Serializable] object are carried over, private and
                // [NonSerialized] ones included; Unity's serialiser copies only its public and
                // [SerializeField] fields.
                object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                foreach (FieldInfo f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string) && CopyValue(f.GetValue(value), f.FieldType, engine, map, out object e)) f.SetValue(clone, e);
                result = clone;
                return true;
            }
            return engine;  // a script's field of a type Unity does not serialise keeps its initial value
        }

        // ---------- scenes ----------
        internal static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out Action build)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered."); return; }
            foreach (GameObject g in roots.ToArray()) if (!g.dontDestroy) DestroyNow(g);
            foreach (var (path, ph) in new List<KeyValuePair<string, GameObject>>(placeholders)) if (ph.phPath != null) placeholders.Remove(path);
            currentScene = index;
            building = true;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { building = false; }
            foreach (GameObject g in roots.ToArray()) if (g.activeSelfField && !g.destroyed) AwakeUnder(g);
        }

        // ---------- one frame ----------
        internal static void Frame()
        {
            frame++;
            Time.Advance();
            Net.Publish();
            com.unity3d.player.UnityPlayer.Deliver();
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate and one 2D physics step run exactly once per frame here; Unity runs
            // FixedUpdate once per fixed time step that fits the time passed, which can be none or
            // several times in one frame.
            Broadcast("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime * Time.timeScale);
            RunStarts();
            // No LateUpdate is broadcast in this frame; Unity calls LateUpdate on running
            // behaviours each frame, after Update and the coroutines.
            Broadcast("Update");
            RunInvokes();
            RunRoutines(false);
            GUI.BeginFrame();
            Broadcast("OnGUI");
            GUI.EndFrame();
            EndOfFrame();
            Input.EndFrame();
        }

        // The end of a frame; the console device also ends with it the frame a command came in.
        internal static void EndOfFrame()
        {
            RunDestroys();                 // as in Unity, destroyed objects are gone before WaitForEndOfFrame resumes
            inEndOfFrame = true;
            RunRoutines(true);
            inEndOfFrame = false;
            RunDestroys();
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
        }

        static void RunDestroys()
        {
            foreach (var d in toDestroy.ToArray())
                if (d.time <= Time.time) { toDestroy.Remove(d); DestroyNow(d.obj); }
        }

        internal static void Quit()
        {
            // Only OnApplicationQuit is sent here; when Unity quits it also disables and destroys
            // the loaded objects, sending OnDisable and OnDestroy.
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.awoken && !mb.destroyed) CallMessage(mb, "OnApplicationQuit");
        }
    }
}
