// Stand-in for the Unity engine: Debug, Application, Screen, SystemInfo, Input, PlayerPrefs, the attributes,
// enums and device classes (Android Java, vibration, legacy Network/WWW) the game's scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub, while Unity returns true only in the Editor or in a player
        /// built as a Development Build.
        /// </summary>
        public static bool isDebugBuild => true;
        static void Write(LogType type, object message)
        {
            string text = message is null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            // Only an exception passes a stack trace to logMessageReceived here, and every other
            // type passes an empty one, while Unity also attaches stack traces to ordinary logs as
            // its stack trace settings allow.
            Application.RaiseLog(text, type == LogType.Exception ? (message as Exception)?.StackTrace ?? "" : "", type);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context object is ignored here, while Unity uses it to highlight that object in the
        /// Editor.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// DrawLine and DrawRay draw nothing in this stub.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        /// <summary>
        /// Does nothing here, while Unity pauses the Editor.
        /// </summary>
        public static void Break() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        static string s_Persistent, s_Data;
        static RuntimePlatform? s_Platform;
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        internal static void RaiseLog(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
        internal static void RaiseQuitting() => quitting?.Invoke();
        internal static void RaiseFocus(bool focus) => focusChanged?.Invoke(focus);
        internal static void ResetEvents() { quitting = null; focusChanged = null; }

        // Paths come from UNITY_PERSISTENT_DATA_PATH / UNITY_DATA_PATH, the platform from UNITY_PLATFORM
        // (Android, IPhonePlayer; unset, LinuxPlayer), read again at each engine reset.
        internal static void ReadSettings()
        {
            string b = AppContext.BaseDirectory;
            s_Persistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            if (string.IsNullOrEmpty(s_Persistent)) s_Persistent = Path.Combine(b, "persistent");
            Directory.CreateDirectory(s_Persistent);
            s_Data = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
            if (string.IsNullOrEmpty(s_Data)) s_Data = b.TrimEnd('/', '\\');
            s_Platform = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
        }
        public static string persistentDataPath { get { if (s_Persistent == null) ReadSettings(); return s_Persistent; } }
        public static string dataPath { get { if (s_Data == null) ReadSettings(); return s_Data; } }
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.Combine(persistentDataPath, "cache");
        public static RuntimePlatform platform { get { if (s_Platform == null) ReadSettings(); return s_Platform.Value; } }
        public static bool isEditor => false;
        /// <summary>
        /// Stays false even when UNITY_PLATFORM sets platform to Android or IPhonePlayer, unlike
        /// Unity, which returns true on those platforms.
        /// </summary>
        public static bool isMobilePlatform => false;
        public static bool isPlaying => true;
        /// <summary>
        /// Always true here, even after focusChanged is raised with false, while Unity reports the
        /// player's real focus.
        /// </summary>
        public static bool isFocused => true;
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only a LANG value starting with "zh" gives Chinese, and any other or missing
                // value gives English, so no other language and never ChineseSimplified or
                // ChineseTraditional comes back, unlike Unity, which reports the device language.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static string version => "1.0";
        public static string identifier => "com.game.idiom";
        public static string productName => "Game";
        public static string companyName => "Game";
        public static string unityVersion => "2019.4";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void Quit() => Quit(0);
        /// <summary>
        /// Only logs a line and ignores the exit code, so the process keeps running and quitting is
        /// not raised, unlike Unity, which raises quitting and closes the player.
        /// </summary>
        public static void Quit(int exitCode) => Debug.Log("Application.Quit");
        /// <summary>
        /// Opens nothing in this stub.
        /// </summary>
        public static void OpenURL(string url) { }
    }

    public class Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub: setting orientation to a landscape value does not
        /// swap them, and SetResolution ignores its arguments.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// The whole screen in this stub, with no insets such as Unity reports for notched devices.
        /// </summary>
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool full) { }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed device values here, except processorCount, which reads the host.
        /// </summary>
        public static string deviceModel => "Linux Player";
        public static string deviceName => "Linux Player";
        public static string deviceUniqueIdentifier => "0000-stand-in-device";
        public static string operatingSystem => "Linux";
        public static int systemMemorySize => 4096;
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "None";
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324 }

    // The host passes a person's input through the event system; a touch in progress may be listed in
    // s_Touches (stand-in only). With no touch, GetTouch throws as Unity does.
    public static class Input
    {
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        public static int touchCount => s_Touches.Count;
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; }
        public static Touch GetTouch(int index) => index >= 0 && index < s_Touches.Count ? s_Touches[index] : throw new ArgumentException("Index out of bounds.");
        public static Touch[] touches => s_Touches.ToArray();
        public static Vector3 mousePosition => s_Touches.Count > 0 ? (Vector3)s_Touches[0].position : Vector3.zero;
        public static bool GetMouseButton(int b) => b == 0 && s_Touches.Count > 0;
        public static bool GetMouseButtonDown(int b) => b == 0 && s_Touches.Any(t => t.phase == TouchPhase.Began);
        public static bool GetMouseButtonUp(int b) => b == 0 && s_Touches.Any(t => t.phase == TouchPhase.Ended);
        /// <summary>
        /// No keyboard here: every key query gives false and every axis 0, whatever name or KeyCode
        /// is passed.
        /// </summary>
        public static bool anyKey => false;
        public static bool anyKeyDown => false;
        public static bool GetKey(KeyCode k) => false;
        public static bool GetKeyDown(KeyCode k) => false;
        public static bool GetKeyUp(KeyCode k) => false;
        public static bool GetKeyDown(string k) => false;
        public static float GetAxis(string axis) => 0f;
    }

    // PlayerPrefs: one file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static bool s_Loaded;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        internal static void Load()
        {
            s_Values.Clear();
            s_Loaded = true;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                s_Values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                              : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }
        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        static Dictionary<string, object> Values { get { if (!s_Loaded) Load(); return s_Values; } }
        static void Set(string key, object v) { Values[key] = v; Write(); }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        public static void Save() => Write();
    }

    // Device stand-ins: accept the call, return the default. The game's ad plug-in class is answered by its
    // stand-in (stubs/Engine/Vendor/ToutiaoAds.cs).
    public class AndroidJavaObject : IDisposable
    {
        readonly ToutiaoAds m_Ads;
        public AndroidJavaObject(string className, params object[] args) { if (className == ToutiaoAds.ClassName) m_Ads = new ToutiaoAds(); }
        public void Call(string methodName, params object[] args) { m_Ads?.Call(methodName, args); }
        public T Call<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T Get<T>(string fieldName) => default;
        public void Set<T>(string fieldName, T value) { }
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
        public void SetStatic<T>(string fieldName, T value) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
    public static class Handheld
    {
        /// <summary>
        /// No vibration in this stub.
        /// </summary>
        public static void Vibrate() { }
    }

    // Legacy networking (removed from Unity in 2018.2), as StorageTool still names it.
    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer();
    }
    public struct NetworkPlayer
    {
        /// <summary>
        /// Fixed values in this stub, not the device's address.
        /// </summary>
        public string ipAddress => "127.0.0.1";
        public string guid => "0";
    }

    // No network here: a request reports an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public WWW(string url, WWWForm form) : this(url) { }
        public WWW(string url, byte[] postData) : this(url) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
        public string url { get; }
        public string text => "";
        public byte[] bytes => new byte[0];
        public string error => "Cannot connect to destination host";
        public bool isDone => true;
        public float progress => 1f;
        public override bool keepWaiting => false;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
        public void Dispose() { }
    }
    public class WWWForm
    {
        internal readonly Dictionary<string, string> m_Fields = new Dictionary<string, string>();
        public void AddField(string name, string value) => m_Fields[name] = value;
        public void AddField(string name, int value) => m_Fields[name] = value.ToString(CultureInfo.InvariantCulture);
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value))));
        /// <summary>
        /// Always empty here, unlike Unity, whose WWWForm headers carry the form's Content-Type.
        /// </summary>
        public Dictionary<string, string> headers => new Dictionary<string, string>();
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
        public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class ContextMenuItemAttribute : Attribute { public ContextMenuItemAttribute(string name, string function) { } }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : UnityException
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + " " + userMessage) { }
    }
    public static class Assert
    {
        public static bool raiseExceptions = true;
        static void Fail(string message, string user)
        {
            if (raiseExceptions) throw new AssertionException(message, user);
            Debug.LogError(user == null ? message : message + " " + user);
        }
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("Assertion failure. Value was False", message); }
        public static void IsFalse(bool condition, string message = null) { if (condition) Fail("Assertion failure. Value was True", message); }
        public static void IsNull(object value, string message = null) { if (!(value is null || value is Object o && o == null)) Fail("Assertion failure. Value was not Null", message); }
        public static void IsNotNull(object value, string message = null) { if (value is null || value is Object o && o == null) Fail("Assertion failure. Value was Null", message); }
        public static void AreEqual<T>(T expected, T actual, string message = null) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail($"Assertion failure. Values are not equal. Expected: {expected} == {actual}", message); }
        public static void AreNotEqual<T>(T expected, T actual, string message = null) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail($"Assertion failure. Values are equal. Expected: {expected} != {actual}", message); }
    }
}

namespace UnityEngine.Networking
{
    // No network here: every request ends at once with a connection error.
    public class DownloadHandler : IDisposable
    {
        public string text => "";
        public byte[] data => new byte[0];
        public bool isDone => true;
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public class UploadHandler : IDisposable { public void Dispose() { } }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { } }
    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public string error => isDone ? "Cannot connect to destination host" : null;
        public long responseCode => 0;
        public float downloadProgress => isDone ? 1f : 0f;
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET);
        /// <summary>
        /// The posted data or form is dropped, and no uploadHandler is set.
        /// </summary>
        public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest(uri, kHttpVerbPOST);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, kHttpVerbPOST);
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) => new UnityWebRequest(uri, kHttpVerbPOST);
        /// <summary>
        /// Headers are discarded, and GetResponseHeader below always gives null.
        /// </summary>
        public void SetRequestHeader(string name, string value) { }
        public string GetResponseHeader(string name) => null;
        /// <summary>
        /// Finishes synchronously before returning: isDone is already true, result is
        /// ConnectionError and completed has already fired. Unity finishes the request on a later
        /// frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isDone = true;
            result = Result.ConnectionError;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.Finish();
            return op;
        }
        [Obsolete] public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        /// <summary>
        /// Does nothing, because the request is already finished when SendWebRequest returns.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
    }
}
