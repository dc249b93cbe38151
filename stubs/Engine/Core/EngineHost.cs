// Stand-in only: the host's side of Unity (the player loop a real build runs, and the editor's settings). The example
// and the tests drive the engine stand-in through this class: scenes, frames, input, device settings.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool PointerOverUI;                 // what EventSystem.IsPointerOverGameObject answers
        public static bool IsPlaying = true;              // Application.isPlaying; false = edit mode: no lifecycle messages
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability Reachability = NetworkReachability.NotReachable;
        public static string PersistentDataPath;          // null: $PERSISTENT_DATA_PATH, else ~/.local/share/snake-game
        public static Vector3? MousePosition;             // Input.mousePosition; null = the centre of the screen
        public static int ScreenWidth = 1080, ScreenHeight = 1920;   // Screen and the cameras' pixel size
        public static bool QuitRequested;                 // set by Application.Quit
        public static readonly List<Exception> Exceptions = new List<Exception>();  // every exception a message or coroutine threw
        public static bool RethrowExceptions;             // true: such an exception propagates out of Step/LoadFirstScene
        public static event Action AfterReset;            // lets replacements drop their own static state

        public static int FrameCount => Time.frameCount;

        /// Destroys every object and scene at once (no messages), forgets the registered scenes, and puts time, input and
        /// settings back to their defaults.
        public static void Reset()
        {
            Runtime.Clear();
            Coroutines.Clear();
            SceneRegistry.Reset();
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            Application.Reset();
            PointerOverUI = false; IsPlaying = true; QuitRequested = false; RethrowExceptions = false;
            Platform = RuntimePlatform.LinuxPlayer; Reachability = NetworkReachability.NotReachable;
            PersistentDataPath = null; MousePosition = null; ScreenWidth = 1080; ScreenHeight = 1920;
            Exceptions.Clear();
            AfterReset?.Invoke();
        }

        public static void RegisterScene(string name, int buildIndex, Action build) => SceneRegistry.Register(name, buildIndex, build);

        /// What the player does at launch: builds that scene now (single mode); its objects wake.
        public static void LoadFirstScene(string name) { var e = SceneRegistry.Find(name); if (e != null) { SceneRegistry.LoadNow(e, LoadSceneMode.Single, null); Runtime.ProcessDestroys(); } }
        public static void LoadFirstScene(int buildIndex) { var e = SceneRegistry.Find(buildIndex); if (e != null) { SceneRegistry.LoadNow(e, LoadSceneMode.Single, null); Runtime.ProcessDestroys(); } }

        /// One frame of 1/60 s.
        public static void Step() => Runtime.Step();

        /// Frames until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++) Runtime.Step();
        }

        public static void PressMouseButton(int button) => Input.Queue(KeyCode.Mouse0 + button);
        public static void PressKey(KeyCode key) => Input.Queue(key);

        /// A root object kept out of every scene: no messages; children parented under it are out too. Instantiate copies it.
        public static GameObject CreatePrefab(string name)
        {
            SceneRegistry.s_ToPrefab = true;
            try { return new GameObject(name); }
            finally { SceneRegistry.s_ToPrefab = false; }
        }

        public static void SendApplicationPause(bool paused) => Runtime.SendToAll("OnApplicationPause", paused);
        public static void SendApplicationQuit() => Runtime.SendToAll("OnApplicationQuit");
    }
}
