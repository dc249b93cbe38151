// Stand-in for Unity's Time, Input, KeyCode, Application and Debug (UnityEngine), driven by EngineHost.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Frame = 1f / 60f, fixedDeltaTime = 0.02f;
        internal static double s_Time;
        internal static void Reset() { s_Time = 0; frameCount = 0; }
        internal static void Advance() { frameCount++; s_Time += Frame; }
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_Time;   // no time scale here: the same clock
        /// <summary>
        /// Always 1/60 s in this stub, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => Frame;
        public static int frameCount { get; private set; }
    }

    public enum KeyCode   // every name the example's "key NAME" command may parse
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        internal static void Reset() { s_Queued.Clear(); s_Down.Clear(); }
        internal static void Queue(KeyCode k) => s_Queued.Add(k);
        internal static void BeginFrame() { s_Down.Clear(); s_Down.UnionWith(s_Queued); s_Queued.Clear(); }
        internal static void EndFrame() => s_Down.Clear();

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetMouseButtonDown(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum ThreadPriority { High = 4 }
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static bool isPlaying => EngineHost.IsPlaying;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static NetworkReachability internetReachability => EngineHost.Reachability;
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                // Unity builds this path from the company and product names; this stub reads
                // PERSISTENT_DATA_PATH or falls back to a fixed folder under the user profile.
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "snake-game");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        internal static void Reset() => logMessageReceived = null;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Debug
    {
        static void Write(LogType type, string text, string stack = "")
        {
            string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Log ? "" : "Error: ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stack, type);
        }
        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Write(LogType.Log, Text(message));
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message));
        public static void LogError(object message) => Write(LogType.Error, Text(message));
        public static void LogException(Exception exception)
        {
            var st = exception.StackTrace ?? "";
            var nl = st.IndexOf('\n');
            var top = (nl >= 0 ? st.Substring(0, nl) : st).Trim();
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}" + (top.Length > 0 ? " (" + top + ")" : ""), st);
        }
        /// <summary>
        /// Draws nothing in this stub; Unity shows these lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
