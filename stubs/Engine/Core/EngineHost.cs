// Stand-in only: the host's side of Unity (the player loop a real build runs). The example and the tests drive the
// engine stand-in through this class: scenes, frames, input.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool PointerOverUI;                 // what EventSystem.IsPointerOverGameObject answers
        public static event Action AfterReset;            // lets replacements drop their own static state
        public static bool IsPlaying = true;              // Application.isPlaying: false for the editor's previews
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;            // Application.platform
        public static NetworkReachability Reachability = NetworkReachability.NotReachable; // Application.internetReachability

        /// Destroys every object and scene at once (no messages), forgets the registered scenes, and resets time and input.
        public static void Reset()
        {
            Runtime.Clear();
            Coroutines.Clear();
            SceneRegistry.Reset();
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            Application.Reset();
            PointerOverUI = false;
            IsPlaying = true;
            Platform = RuntimePlatform.LinuxPlayer;
            Reachability = NetworkReachability.NotReachable;
            AfterReset?.Invoke();
        }

        public static void RegisterScene(string name, int buildIndex, Action build) => SceneRegistry.Register(name, buildIndex, build);

        /// What the player does at launch: builds that scene now (single mode); its objects wake.
        public static void LoadFirstScene(string name) { var e = SceneRegistry.Find(name); if (e != null) { SceneRegistry.LoadNow(e, LoadSceneMode.Single, null); Runtime.ProcessDestroys(); } }

        /// One frame of 1/60 s.
        public static void Step() => Runtime.Step();

        /// Frames until that much time has passed.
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
