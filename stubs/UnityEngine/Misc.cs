// Stand-in for the Unity engine: time from a fixed step, the application and scene loads, resources, PlayerPrefs in a file, logging, input, screen, device, web requests, Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static float delta;
        internal static bool inFixed;

        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        public static bool isEditor => false;
        /// <summary>
        /// Fixed values: this stub always reports a player build on Windows, whatever machine runs
        /// it, where Unity reports the editor state and the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static string streamingAssetsPath { get; } = EngineHost.Env("UNITY_STREAMING_ASSETS", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        public static int targetFrameRate { get; set; } = -1;
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadAsync(name);
        public static void Quit() => EngineHost.Quit();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;

        public bool isDone => done;
        public float progress => done ? 1 : progressValue;
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.Load(path);
    }

    public class TextAsset : Object
    {
        internal string content = "";

        public string text => content;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        // Each value is kept as a type letter and its text, and the file is rewritten on every change.
        static Dictionary<string, string> Prefs => prefs ??= Read();

        // As the engine does, a missing or unreadable file reads as empty; the next save writes a good one.
        static Dictionary<string, string> Read()
        {
            if (!File.Exists(EngineHost.PlayerPrefsPath)) return new Dictionary<string, string>();
            try { return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(EngineHost.PlayerPrefsPath)); }
            catch (JsonException) { return new Dictionary<string, string>(); }
        }

        static string Get(string key, char type) => Prefs.TryGetValue(key, out var v) && v[0] == type ? v.Substring(1) : null;

        static void Set(string key, char type, string value)
        {
            Prefs[key] = type + value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() => File.WriteAllText(EngineHost.PlayerPrefsPath, JsonSerializer.Serialize(Prefs));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Empty body: Unity draws the line in the Scene view for the given duration; here nothing
        /// is drawn.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum KeyCode { Escape = 27, Space = 32, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, A = 97, D = 100, H = 104, J = 106, X = 120 }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    // Stands in for the touch screen: no touches; the pointer the host holds down reads as mouse button 0; keys pressed by the host are down for one frame.
    public static class Input
    {
        /// <summary>
        /// GetKey makes the same test as GetKeyDown, unlike Unity, where GetKey stays true for
        /// every frame the key is held and GetKeyDown only for the first.
        /// </summary>
        public static bool GetKey(KeyCode key) => EngineHost.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.PointerHeld;
        public static Vector3 mousePosition => EngineHost.PointerPosition;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
    }

    public struct Resolution
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the monitor's mode; SetResolution
        /// below changes width and height but not this, and it ignores the fullscreen argument.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1280, height = 720 };
        public static int sleepTimeout { get; set; } = -2;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string deviceUniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class Profiler
    {
        public static string logFile => "";
        public static uint usedHeapSize => (uint)GC.GetTotalMemory(false);
        public static uint GetMonoHeapSize() => (uint)GC.GetGCMemoryInfo().HeapSizeBytes;
        public static uint GetMonoUsedSize() => (uint)GC.GetTotalMemory(false);
        public static uint GetTotalAllocatedMemory() => (uint)GC.GetTotalAllocatedBytes();
        public static uint GetTotalReservedMemory() => (uint)GC.GetGCMemoryInfo().TotalCommittedBytes;
        public static uint GetTotalUnusedReservedMemory() => (uint)Math.Max(0, GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false));
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    // Web requests go to EngineHost.WebRedirect instead of the host the code names; local paths read the file.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] data;
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                try { data = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url); }
                catch (Exception e) { failure = e.Message; }
                return;
            }
            Uri original = new Uri(url), target = new Uri(EngineHost.WebRedirect);
            var address = new UriBuilder(original) { Scheme = target.Scheme, Host = target.Host, Port = !target.IsDefaultPort || original.IsDefaultPort ? target.Port : original.Port };
            task = Send(address.Uri, form);
        }

        async Task Send(Uri address, WWWForm form)
        {
            try
            {
                var response = form == null ? await client.GetAsync(address) : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { failure = e.Message; }
        }

        public bool isDone => task == null || task.IsCompleted;
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// Each read gives a new, empty Texture2D and ignores the downloaded bytes, where Unity
        /// decodes the image from the response.
        /// </summary>
        public Texture2D texture => new Texture2D();
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) => throw new NotSupportedException("AndroidJavaObject is only supported on Android");
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => throw new NotSupportedException();
        public void CallStatic(string methodName, params object[] args) => throw new NotSupportedException();
        public FieldType Get<FieldType>(string fieldName) => throw new NotSupportedException();
        public FieldType GetStatic<FieldType>(string fieldName) => throw new NotSupportedException();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
