// Stand-in for Unity's UnityEngine.SceneManagement: scenes registered by the host (EngineHost.RegisterScene) and built
// by their builder; LoadScene at the end of the frame, LoadSceneAsync with progress, MergeScenes, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
        internal int buildIndex = -1;
        internal bool isLoaded, unloaded, isPrefab, isDontDestroy;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    /// <summary>
    /// Only name, buildIndex and isLoaded are available here, while Unity's Scene also offers
    /// IsValid, path, rootCount and GetRootGameObjects.
    /// </summary>
    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        internal SceneData Data => SceneRegistry.Get(m_Handle);
        public string name => Data?.name;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data != null && Data.isLoaded && !Data.unloaded;
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object obj) => obj is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
        public override string ToString() => name ?? "(invalid scene)";
    }

    internal static class SceneRegistry
    {
        internal sealed class Entry { internal string name; internal int index; internal Action build; }
        sealed class AsyncJob { internal AsyncOperation op; internal Entry entry; internal LoadSceneMode mode; internal SceneData record; }

        static readonly List<Entry> s_Registered = new List<Entry>();
        static readonly Dictionary<int, SceneData> s_ByHandle = new Dictionary<int, SceneData>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();   // loaded or loading, without DontDestroyOnLoad
        static readonly List<Entry> s_Pending = new List<Entry>();   // LoadScene (single) at the end of the frame
        static readonly List<AsyncJob> s_Async = new List<AsyncJob>();
        static int s_NextHandle;
        internal static SceneData active, building, ddol, prefab;
        internal static bool s_ToPrefab;

        internal static void Reset()
        {
            s_Registered.Clear(); s_ByHandle.Clear(); loaded.Clear(); s_Pending.Clear(); s_Async.Clear();
            active = building = null;
            ddol = NewRecord("DontDestroyOnLoad", -1); ddol.isLoaded = true; ddol.isDontDestroy = true;
            prefab = NewRecord("(prefabs)", -1); prefab.isPrefab = true;
        }
        static SceneRegistry() { Reset(); }

        internal static SceneData Get(int handle) => handle != 0 && s_ByHandle.TryGetValue(handle, out var d) ? d : null;
        static SceneData NewRecord(string name, int index)
        {
            var d = new SceneData { handle = ++s_NextHandle, name = name, buildIndex = index };
            s_ByHandle[d.handle] = d;
            return d;
        }

        internal static void Register(string name, int buildIndex, Action build)
        {
            s_Registered.RemoveAll(e => e.name == name || e.index == buildIndex);
            s_Registered.Add(new Entry { name = name, index = buildIndex, build = build });
        }
        internal static Entry Find(string name)
        {
            foreach (var e in s_Registered) if (e.name == name) return e;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return null;
        }
        internal static Entry Find(int index)
        {
            foreach (var e in s_Registered) if (e.index == index) return e;
            Debug.LogError($"Scene with build index: {index} couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        /// Where a new GameObject goes: the prefab holder (EngineHost.CreatePrefab), the scene being built, or the active scene.
        internal static SceneData TargetScene()
        {
            if (s_ToPrefab) return prefab;
            if (building != null) return building;
            if (active == null)
            {
                active = NewRecord("Untitled", -1);
                active.isLoaded = true;
                loaded.Add(active);
            }
            return active;
        }

        internal static void QueueLoad(Entry e) { if (e != null) s_Pending.Add(e); }

        internal static void ProcessPendingLoads()
        {
            if (s_Pending.Count == 0) return;
            var batch = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (var entry in batch) { LoadNow(entry, LoadSceneMode.Single, null); Runtime.ProcessDestroys(); }
        }

        internal static void LoadNow(Entry entry, LoadSceneMode mode, SceneData record)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in loaded.ToArray())
                    if (s != record && (s.isLoaded || s.roots.Count > 0)) UnloadNow(s);
                Runtime.ProcessDestroys();
            }
            if (record == null) { record = NewRecord(entry.name, entry.index); loaded.Add(record); }
            var prev = building;
            building = record;
            try { entry.build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = prev; }
            record.isLoaded = true;
            if (mode == LoadSceneMode.Single || active == null) active = record;
            Runtime.WakeScene(record);
        }

        internal static void UnloadNow(SceneData s)
        {
            foreach (var g in s.roots.ToArray()) Runtime.DestroyNow(g);
            s.roots.Clear();
            s.isLoaded = false; s.unloaded = true;
            loaded.Remove(s);
            if (active == s) active = loaded.Find(x => x.isLoaded);
            Runtime.Compact();
        }

        internal static AsyncOperation LoadAsync(Entry entry, LoadSceneMode mode)
        {
            if (entry == null) return null;
            var record = NewRecord(entry.name, entry.index);
            loaded.Add(record);
            var job = new AsyncJob { op = new AsyncOperation(), entry = entry, mode = mode, record = record };
            s_Async.Add(job);
            return job.op;
        }

        /// End of frame: loads advance 0.3 a frame up to 0.9; one at 0.9 that may activate is built now.
        internal static void ProgressAsync()
        {
            foreach (var job in s_Async.ToArray())
            {
                // Progress climbs a fixed 0.3 per frame, so a load that may activate reaches 0.9
                // and is built at the third frame end (0.3, 0.6, 0.9), whereas in Unity the
                // progress follows the actual loading work.
                job.op.progress = Math.Min(0.9f, job.op.progress + 0.3f);
                if (job.op.progress >= 0.9f && job.op.allowSceneActivation)
                {
                    s_Async.Remove(job);
                    LoadNow(job.entry, job.mode, job.record);
                    Runtime.ProcessDestroys();
                    job.op.Finish();
                }
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null || go.m_Destroyed) return;
            if (go.m_Transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            if (go.m_Scene == ddol || go.m_Scene == null || go.m_Scene.isPrefab) return;
            go.m_Scene.roots.Remove(go);
            go.m_Scene = ddol;
            ddol.roots.Add(go);
        }

        internal static SceneData ByName(string name)
        {
            foreach (var s in loaded) if (s.name == name || s.name == System.IO.Path.GetFileNameWithoutExtension(name ?? "")) return s;
            return null;
        }
        internal static SceneData ByIndex(int index)
        {
            foreach (var s in loaded) if (s.buildIndex == index && index >= 0) return s;
            return null;
        }
    }

    /// <summary>
    /// Unity's SceneManager also has the sceneLoaded, sceneUnloaded and activeSceneChanged events,
    /// UnloadSceneAsync, and a LoadScene overload that takes a LoadSceneMode. None of these exist
    /// here, so loads raise no callbacks and LoadScene always replaces every loaded scene.
    /// </summary>
    public static class SceneManager
    {
        static Scene Of(SceneData d) => d == null ? default : new Scene(d.handle);

        public static Scene GetActiveScene() => Of(SceneRegistry.active);
        public static bool SetActiveScene(Scene scene)
        {
            var d = scene.Data;
            if (d == null || !d.isLoaded || d.unloaded || d.isDontDestroy) { Debug.LogError("SceneManager.SetActiveScene failed; scene is not loaded and therefore cannot be set active"); return false; }
            SceneRegistry.active = d;
            return true;
        }
        public static Scene GetSceneByName(string name) => Of(SceneRegistry.ByName(name));
        public static Scene GetSceneByBuildIndex(int buildIndex) => Of(SceneRegistry.ByIndex(buildIndex));

        public static void LoadScene(string sceneName) => SceneRegistry.QueueLoad(SceneRegistry.Find(sceneName));
        public static void LoadScene(int sceneBuildIndex) => SceneRegistry.QueueLoad(SceneRegistry.Find(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => SceneRegistry.LoadAsync(SceneRegistry.Find(sceneName), mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => SceneRegistry.LoadAsync(SceneRegistry.Find(sceneBuildIndex), mode);
        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            SceneData src = sourceScene.Data, dst = destinationScene.Data;
            if (src == null || dst == null || !src.isLoaded || !dst.isLoaded || src == dst || src.isDontDestroy)
            { Debug.LogError("MergeScenes: both scenes must be loaded and different."); return; }
            foreach (var g in src.roots) { if (g.m_Destroyed) continue; g.m_Scene = dst; dst.roots.Add(g); }
            src.roots.Clear();
            src.isLoaded = false; src.unloaded = true;
            SceneRegistry.loaded.Remove(src);
            if (SceneRegistry.active == src) SceneRegistry.active = dst;
        }
    }
}
