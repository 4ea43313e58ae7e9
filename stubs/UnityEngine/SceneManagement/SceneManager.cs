// Stand-in for UnityEngine.SceneManagement (no engine here): scenes are built by what the host registered (stand-in API SceneManager.Register).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneRecord
    {
        static int s_NextHandle;
        public readonly int handle = ++s_NextHandle;
        public string name;
        public int buildIndex;
        public bool isLoaded;
        public Scene Handle => new Scene { m_Handle = handle };
    }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;

        internal SceneRecord Record => SceneManager.Find(m_Handle);
        public string name { get => Record?.name; set { var r = Record; if (r != null) r.name = value; } }

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        sealed class Request { public string name; public LoadSceneMode mode; public AsyncOperation op; public SceneRecord unload; }

        static readonly List<(string name, Action<Scene> build)> s_Registered = new List<(string, Action<Scene>)>();
        static readonly Dictionary<int, SceneRecord> s_Records = new Dictionary<int, SceneRecord>();
        static readonly List<SceneRecord> s_Loaded = new List<SceneRecord>();
        static readonly List<Request> s_Queue = new List<Request>();
        static readonly Stack<SceneRecord> s_Building = new Stack<SceneRecord>();
        static SceneRecord s_Active, s_DontDestroy;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { ResetAll(); }

        // ---- stand-in API ----
        // Registers (or replaces) how a scene is built: build creates the scene's objects. Build index = registration order.
        public static void Register(string sceneName, Action<Scene> build)
        {
            int i = s_Registered.FindIndex(r => r.name == sceneName);
            if (i >= 0) s_Registered[i] = (sceneName, build); else s_Registered.Add((sceneName, build));
        }
        public static IReadOnlyList<string> RegisteredScenes => s_Registered.ConvertAll(r => r.name);

        internal static SceneRecord Find(int handle) => handle != 0 && s_Records.TryGetValue(handle, out var r) ? r : null;
        internal static SceneRecord TargetRecordForNewObjects => s_Building.Count > 0 ? s_Building.Peek() : s_Active;
        internal static SceneRecord DontDestroyOnLoadRecord
        {
            get
            {
                if (s_DontDestroy == null) { s_DontDestroy = new SceneRecord { name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true }; s_Records[s_DontDestroy.handle] = s_DontDestroy; }
                return s_DontDestroy;
            }
        }

        public static Scene GetActiveScene() => s_Active.Handle;

        static bool Known(string name)
        {
            if (name != null && s_Registered.Exists(r => r.name == name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        // Loads at the start of the next frame (as Unity does).
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return;
            s_Queue.Add(new Request { name = sceneName, mode = mode });
        }

        // Progress moves 0.3 a frame up to 0.9; the frame after, if allowSceneActivation, the scene loads and the operation is done.
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            s_Queue.Add(new Request { name = sceneName, mode = mode, op = op });
            return op;
        }

        // Called at the start of each frame by EngineLoop.RunFrame.
        internal static void Tick()
        {
            while (s_Queue.Count > 0)
            {
                var q = s_Queue[0];
                if (q.op != null && q.unload == null)
                {
                    if (q.op.m_Progress < 0.9f - 1e-4f) { q.op.m_Progress = Math.Min(0.9f, q.op.m_Progress + 0.3f); return; }
                    if (!q.op.allowSceneActivation) return;
                }
                s_Queue.RemoveAt(0);
                if (q.unload != null) Unload(q.unload); else Load(q.name, q.mode);
                q.op?.Complete();
                if (q.op != null) return;
            }
        }

        static void Unload(SceneRecord r)
        {
            foreach (var go in EngineLoop.s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene == r && !go.m_Asset) LifeCycle.DestroyGameObject(go);
            r.isLoaded = false;
            s_Loaded.Remove(r);
            s_Records.Remove(r.handle);
            if (s_Active == r && s_Loaded.Count > 0) s_Active = s_Loaded[0];
        }

        static void Load(string name, LoadSceneMode mode)
        {
            int index = s_Registered.FindIndex(x => x.name == name);
            if (index < 0) return;
            var build = s_Registered[index].build;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var r in s_Loaded.ToArray())
                {
                    foreach (var go in EngineLoop.s_Objects.ToArray())
                        if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene == r && !go.m_Asset) LifeCycle.DestroyGameObject(go);
                    r.isLoaded = false;
                    s_Loaded.Remove(r);
                    s_Records.Remove(r.handle);
                }
            }
            var rec = new SceneRecord { name = name, buildIndex = index };
            s_Records[rec.handle] = rec;
            s_Loaded.Add(rec);
            // Unlike Unity, a Single load here raises no activeSceneChanged or sceneUnloaded event
            // when it replaces the active scene and drops the others; only sceneLoaded is raised.
            if (mode == LoadSceneMode.Single) { s_Active = rec; Time.MarkLevelLoad(); }
            s_Building.Push(rec);
            LifeCycle.BeginSuppress();
            try { build?.Invoke(rec.Handle); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_Building.Pop(); LifeCycle.EndSuppress(); }
            rec.isLoaded = true;
            Raise(() => sceneLoaded?.Invoke(rec.Handle, mode));
        }

        static void Raise(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        internal static void ResetAll()
        {
            s_Records.Clear();
            s_Loaded.Clear();
            s_Queue.Clear();
            s_Building.Clear();
            s_DontDestroy = null;
            sceneLoaded = null;
            // Before any load, the active scene in this stub is this empty-named record with build
            // index -1, whereas Unity starts with the first scene of the build settings already
            // loaded and active.
            s_Active = new SceneRecord { name = "", buildIndex = -1, isLoaded = true };
            s_Records[s_Active.handle] = s_Active;
            s_Loaded.Add(s_Active);
        }
    }
}
