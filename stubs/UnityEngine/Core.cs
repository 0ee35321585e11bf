// Stand-in for the Unity engine: Application, Screen, Time, Input, Debug, JsonUtility, QualitySettings,
// the simple components (Camera, CanvasGroup, Animation, audio), assets (Sprite, Texture2D, AudioClip)
// and the Android bridge (AndroidJavaClass, com.unity3d.player.UnityPlayer).
#pragma warning disable SYSLIB0050 // Unity's own rule for what is serialised: [Serializable], [NonSerialized]
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever machine runs it, where Unity reports the platform the
        /// player actually runs on; isPlaying is likewise fixed at true.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                // Unity picks this folder itself and reads no environment variable; here
                // PERSISTENT_DATA_PATH wins, else a ShopPlayer folder under local application data
                // or the temp folder, and the folder is created on every read.
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                {
                    string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    p = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "ShopPlayer");
                }
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// Only prints the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => ConsoleDevice.Print("open URL " + url);
        public static void Quit()
        {
            if (ConsoleDevice.quit) return;
            ConsoleDevice.quit = true;
            Player.Quit();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 until SetResolution changes both at once, where Unity reports the
        /// real display or window size.
        /// </summary>
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        internal static void Reset() => SetResolution(1080, 1920, true);
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Only stored, so textures keep their full size, where Unity drops that many top mip
        /// levels.
        /// </summary>
        public static int masterTextureLimit { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame moves time by exactly 1/60 s times timeScale and unscaledTime by 1/60 s,
        /// where Unity measures real elapsed time; at timeScale 1, 60 frames make one second of
        /// time, and at 0.5 they make half a second.
        /// </summary>
        const double Step = 1.0 / 60.0;
        static double t, unscaled;
        public static float time => (float)t;
        public static float unscaledTime => (float)unscaled;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => (float)Step * timeScale;
        public static float fixedDeltaTime { get; set; } = (float)Step;
        internal static void Advance() { t += Step * timeScale; unscaled += Step; }
        internal static void Reset() { t = unscaled = 0; timeScale = 1f; fixedDeltaTime = (float)Step; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    // Set by the console device: keys go down for one frame, the mouse is held during a swipe.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        internal static bool mouseHeld;
        internal static float mouseX, mouseY;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 is ever reported held, and only while the console device holds it during a
        /// swipe.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// Any other axis name reads 0, where Unity throws for an axis that is not set up in the
        /// Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;

        internal static void PressKey(KeyCode key) => next.Add(key);
        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(next); next.Clear();
        }
        internal static void EndFrame() => down.Clear();
        internal static void Reset() { down.Clear(); next.Clear(); mouseHeld = false; mouseX = mouseY = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) => ConsoleDevice.Print(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => ConsoleDevice.Print("error: " + (message?.ToString() ?? "Null"));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Player.LogException(exception);
    }

    // Public and [SerializeField] fields through System.Text.Json; like Unity, a null string is written as "".
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, obj, obj.GetType());
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            Fill(doc.RootElement, objectToOverwrite);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void Write(Utf8JsonWriter w, object value, Type type)
        {
            if (type == typeof(string)) { w.WriteStringValue((string)value ?? ""); return; }
            if (type.IsEnum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (type.IsPrimitive || type == typeof(decimal)) { JsonSerializer.Serialize(w, value, type); return; }
            if (value is Object) { w.WriteStartObject(); w.WriteNumber("instanceID", value.GetHashCode()); w.WriteEndObject(); return; }
            if (value is IList list)
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                foreach (object item in list) Write(w, item, et);
                w.WriteEndArray();
                return;
            }
            if (value == null) value = Activator.CreateInstance(type);
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(type)) { w.WritePropertyName(f.Name); Write(w, f.GetValue(value), f.FieldType); }
            w.WriteEndObject();
        }

        static void Fill(JsonElement e, object obj)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(obj, Read(v, f.FieldType));
        }

        static object Read(JsonElement e, Type type)
        {
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
            if (type.IsEnum) return Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return e.Deserialize(type);
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement x in e.EnumerateArray()) items.Add(Read(x, et));
                if (type.IsArray) { Array a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                var l = (IList)Activator.CreateInstance(type);
                foreach (object x in items) l.Add(x);
                return l;
            }
            object o = Activator.CreateInstance(type, true);
            Fill(e, o);
            return o;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindWithTag("MainCamera");
                return g != null ? g.GetComponent<Camera>() : null;
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true, interactable = true, ignoreParentGroups;
    }

    // No clip is loaded, so nothing ever plays: Play prints "anim PATH NAME" and IsPlaying is false.
    public sealed class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public bool Play() => Play("");
        public bool Play(string animation)
        {
            ConsoleDevice.Print("anim " + ConsoleDevice.PathOf(gameObject) + " " + animation);
            return false;
        }
        public bool IsPlaying(string name) => false;
        public bool isPlaying => false;
        public void Stop() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying => false;
        /// <summary>
        /// Play and Stop do nothing and isPlaying stays false, so no clip ever sounds, unlike
        /// Unity.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { _name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size from a PNG or JPEG header, as decoding would give it.
        public bool LoadImage(byte[] data)
        {
            if (!ImageSize(data, out int w, out int h)) { width = height = 8; return false; }
            width = w; height = h;
            return true;
        }

        internal static bool ImageSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b == null) return false;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                return true;
            }
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return false;
            int i = 2;
            while (i + 9 < b.Length)
            {
                if (b[i] != 0xFF) { i++; continue; }
                int m = b[i + 1];
                if (m == 0xFF || m == 0x01 || (m >= 0xD0 && m <= 0xD9)) { i += m == 0xFF ? 1 : 2; continue; }
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = b[i + 5] << 8 | b[i + 6];
                    w = b[i + 7] << 8 | b[i + 8];
                    return true;
                }
                i += 2 + (b[i + 2] << 8 | b[i + 3]);
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, _name = texture != null ? texture.name : "" };
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    // Calls the C# class of the same full name (the plug-in's stand-in) by reflection.
    public class AndroidJavaObject : IDisposable
    {
        internal Type type;

        /// <summary>
        /// Only static methods can be called, and they are looked up on a C# class rather than a
        /// Java one; the first method whose name and argument count match, and whose parameter
        /// types accept each argument as it is, is the one called.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        /// <summary>
        /// Does nothing, where Unity releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        object Invoke(string methodName, object[] args)
        {
            args ??= Array.Empty<object>();
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || ps.Length != args.Length) continue;
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++) ok = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
                if (ok) return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + methodName + " in " + type.FullName);
        }

        internal static Type Resolve(string className)
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                if (!seen.Add(a.FullName)) continue;
                Type t = a.GetType(className, false);
                if (t != null) return t;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    if (!seen.Contains(r.FullName) && !r.Name.StartsWith("System") && r.Name != "netstandard" && r.Name != "mscorlib")
                        try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = Resolve(className); }
    }
}

namespace com.unity3d.player
{
    // UnitySendMessage may come from any thread; it is delivered as SendMessage at the next frame.
    public static class UnityPlayer
    {
        static readonly Queue<(string obj, string method, string message)> queue = new Queue<(string, string, string)>();

        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            lock (queue) queue.Enqueue((gameObject, methodName, message));
        }

        internal static bool Pending { get { lock (queue) return queue.Count > 0; } }
        internal static void Clear() { lock (queue) queue.Clear(); }

        internal static void Deliver()
        {
            (string obj, string method, string message)[] items;
            lock (queue) { items = queue.ToArray(); queue.Clear(); }
            foreach (var (obj, method, message) in items)
            {
                string[] parts = UnityEngine.Player.Split(obj);
                UnityEngine.GameObject g = parts.Length == 0 ? null : UnityEngine.Player.FindReal(parts, parts.Length);
                if (g == null) UnityEngine.Debug.LogError("UnitySendMessage: object " + obj + " not found");
                else UnityEngine.Player.SendMessage(g, method, message, true);
            }
        }
    }
}
