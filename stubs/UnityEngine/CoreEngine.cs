// Stand-in for Unity's engine core (UnityEngine): the frame loop (Engine), messages, coroutines, destroys, scenes, Time, Application, Screen, Debug, Random, PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // The host's handle on the engine: not Unity API.
    public static class Engine
    {
        internal const int DontDestroyScene = -1;
        internal static int ActiveSceneHandle = 1;
        static int s_NextSceneHandle = 2;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_TimedDestroys = new List<KeyValuePair<Object, double>>();
        static string s_PendingScene;
        static bool s_InStep;
        static bool s_Started;
        static string s_DataFolder;

        // Folder of the Resources JSON files; default: Resources beside the program.
        public static string ResourcesFolder { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        // Folder of PlayerPrefs and Application.persistentDataPath: env GAME_DATA_DIR (read at each Start), else ./gamedata beside the program.
        public static string DataFolder
        {
            get
            {
                if (s_DataFolder == null) s_DataFolder = DefaultDataFolder();
                Directory.CreateDirectory(s_DataFolder);
                return s_DataFolder;
            }
            set { s_DataFolder = value; }
        }

        static string DefaultDataFolder()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (!string.IsNullOrEmpty(env)) return System.IO.Path.GetFullPath(env);
            return System.IO.Path.Combine(AppContext.BaseDirectory, "gamedata");
        }

        // Starts the engine with the given scene loaded (Awake/OnEnable run now; Start on the first Step).
        public static void Start(string firstScene)
        {
            if (s_Started) Reset();
            s_Started = true;
            s_DataFolder = DefaultDataFolder();
            Directory.CreateDirectory(s_DataFolder);
            PlayerPrefs.Unload();
            Random.Reseed();
            LoadSceneNow(firstScene);
        }

        // Destroys every object (DontDestroyOnLoad ones too) and clears the engine's state.
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear();
            s_DestroyQueue.Clear();
            s_TimedDestroys.Clear();
            s_PendingScene = null;
            ActiveSceneHandle = 1;
            s_NextSceneHandle = 2;
            Coroutines.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.Reset();
            Input.Reset();
            Camera.s_All.Clear();
            Resources.ClearCache();
            LayerMask.ClearNames();
            PlayerPrefs.Unload();
            Application.ResetState();
            Screen.ResetState();
            s_DataFolder = null;
            s_Started = false;
            Random.Reseed();
        }

        // One frame: input, Start, Update, LateUpdate, coroutines, FixedUpdate + physics, tweens, end-of-frame coroutines, destroys, scene load.
        public static void Step()
        {
            if (s_InStep) throw new InvalidOperationException("Engine.Step called from inside a frame");
            s_InStep = true;
            try
            {
                Time.BeginFrame();
                Input.BeginFrame();
                RunStarts();
                RunMessage(m => m.Update);
                RunMessage(m => m.LateUpdate);
                // Coroutines waiting on null, seconds or another routine resume here, after
                // LateUpdate. Unity resumes them after Update and before LateUpdate.
                Coroutines.RunPhase(false);
                // FixedUpdate runs exactly once per frame, after LateUpdate, and physics steps by
                // the frame's deltaTime. Unity runs FixedUpdate zero or more times per frame at
                // Time.fixedDeltaTime, before Update.
                RunMessage(m => m.FixedUpdate);
                try
                {
                    Physics2D.Simulate(Time.deltaTime);
                }
                catch (Exception e)
                {
                    LogException(e);
                }
                try
                {
                    DG.Tweening.DOTween.ManualUpdate(Time.deltaTime);
                }
                catch (Exception e)
                {
                    LogException(e);
                }
                Coroutines.RunPhase(true);
                ProcessDestroys();
                if (s_PendingScene != null) ProcessSceneLoad();
            }
            finally
            {
                s_InStep = false;
            }
        }

        // Steps frames until that many unscaled seconds have passed.
        public static void Run(float seconds)
        {
            double end = Time.s_UnscaledTime + seconds - 1e-6;
            do
            {
                Step();
            }
            while (Time.s_UnscaledTime < end);
        }

        // Every live component of type T (interfaces too) on an object active in hierarchy, enabled or not, in scene order.
        public static List<T> All<T>()
        {
            List<T> result = new List<T>();
            foreach (GameObject go in WalkActive())
            {
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && c is T t) result.Add(t);
                }
            }
            return result;
        }

        // The live root objects: the active scene's, then DontDestroyOnLoad's.
        public static List<GameObject> AllObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in s_Roots)
            {
                if (!go.m_Destroyed && go.m_Scene != DontDestroyScene) result.Add(go);
            }
            foreach (GameObject go in s_Roots)
            {
                if (!go.m_Destroyed && go.m_Scene == DontDestroyScene) result.Add(go);
            }
            return result;
        }

        // "Root/Child/Grandchild".
        public static string Path(Transform t)
        {
            if (t == null) return "";
            StringBuilder sb = new StringBuilder(t.name);
            for (Transform p = t.m_Parent; p != null; p = p.m_Parent) sb.Insert(0, p.name + "/");
            return sb.ToString();
        }

        // ---- roots and scenes ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!s_Roots.Remove(go)) return;
            int pos = 0, seen = 0;
            for (; pos < s_Roots.Count; pos++)
            {
                if (s_Roots[pos].m_Scene != go.m_Scene) continue;
                if (seen == index) break;
                seen++;
            }
            s_Roots.Insert(pos, go);
        }

        internal static void RequestSceneLoad(string name)
        {
            s_PendingScene = name;
        }

        static void ProcessSceneLoad()
        {
            string name = s_PendingScene;
            s_PendingScene = null;
            LoadSceneNow(name);
        }

        internal static void LoadSceneNow(string name)
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                if (go.m_Scene != DontDestroyScene) DestroyNow(go);
            }
            int handle = s_NextSceneHandle++;
            ActiveSceneHandle = handle;
            GameObject sceneRoot = Layout.BuildScene(name);
            // The old scene's objects are already destroyed at this point. Unity keeps the current
            // scene loaded when the requested one cannot be loaded.
            if (sceneRoot == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            List<GameObject> roots = new List<GameObject>();
            foreach (Transform child in sceneRoot.m_Transform.m_Children.ToArray())
            {
                child.m_Parent = null;
                child.m_GameObject.m_Scene = handle;
                AddRoot(child.m_GameObject);
                roots.Add(child.m_GameObject);
            }
            sceneRoot.m_Transform.m_Children.Clear();
            sceneRoot.m_Destroyed = true;
            sceneRoot.m_Transform.m_Destroyed = true;
            foreach (GameObject go in roots) RefreshActive(go);
        }

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? "" : path.Substring(slash + 1);
                foreach (GameObject root in AllObjects())
                {
                    if (root.name != first) continue;
                    Transform t = rest.Length == 0 ? root.transform : root.transform.Find(rest);
                    if (t != null && t.m_GameObject.m_ActiveCached) return t.m_GameObject;
                }
                if (rooted) return null;
                foreach (GameObject go in WalkActive())
                {
                    Transform t = go.transform.Find(rest);
                    if (go.name == first && t != null && t.m_GameObject.m_ActiveCached) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in WalkActive())
            {
                if (go.name == name) return go;
            }
            return null;
        }

        // Active objects (in hierarchy) in scene order, depth first; a snapshot.
        internal static List<GameObject> WalkActive()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in AllObjects()) Walk(root, result);
            return result;
        }

        static void Walk(GameObject go, List<GameObject> result)
        {
            if (go.m_Destroyed || !go.m_ActiveCached) return;
            result.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) Walk(child.m_GameObject, result);
        }

        // ---- messages ----

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        static bool IsCoreBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        internal static Messages MessagesOf(Type type)
        {
            Messages m;
            if (s_Messages.TryGetValue(type, out m)) return m;
            m = new Messages
            {
                Awake = FindMessage(type, "Awake"),
                OnEnable = FindMessage(type, "OnEnable"),
                Start = FindMessage(type, "Start"),
                Update = FindMessage(type, "Update"),
                LateUpdate = FindMessage(type, "LateUpdate"),
                FixedUpdate = FindMessage(type, "FixedUpdate"),
                OnDisable = FindMessage(type, "OnDisable"),
                OnDestroy = FindMessage(type, "OnDestroy"),
            };
            s_Messages[type] = m;
            return m;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            for (Type t = type; !IsCoreBase(t); t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (mi != null && !mi.IsAbstract && !mi.ContainsGenericParameters) return mi;
            }
            return null;
        }

        // A method by name, any visibility, with no parameter or one (for StartCoroutine(string), SendMessage).
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "::" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsAbstract || mi.ContainsGenericParameters) continue;
                    int n = mi.GetParameters().Length;
                    if (n == 0 || (n == 1 && (found == null || found.GetParameters().Length == 1)))
                    {
                        if (found == null || n == 0) found = mi;
                    }
                }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object Call(Object target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        internal static void LogException(Exception e)
        {
            string stack = e.StackTrace ?? "";
            string[] lines = stack.Split('\n');
            StringBuilder sb = new StringBuilder();
            sb.Append("[Exception] ").Append(e.GetType().Name).Append(": ").Append(e.Message);
            // Only the first eight stack lines are kept, and reflection frames are dropped. Unity
            // logs the whole trace.
            for (int i = 0; i < lines.Length && i < 8; i++)
            {
                string line = lines[i].TrimEnd();
                if (line.Trim().Length == 0 || line.Contains("System.Reflection.") || line.Contains("InvokeStub_")) continue;
                sb.Append('\n').Append(line);
            }
            Console.Out.WriteLine(sb.ToString());
        }

        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            if (go == null || go.m_Destroyed) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || c is Transform) continue;
                MethodInfo m = FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
                received = true;
                Call(c, m, ps.Length == 1 ? new[] { value } : null);
            }
            return received;
        }

        static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.m_Enabled;
        }

        // Brings the object's (and its children's) Awake/OnEnable/OnDisable up to date with activeInHierarchy.
        internal static void RefreshActive(GameObject go)
        {
            if (go == null) return;
            bool now = go.ComputeActive();
            if (now == go.m_ActiveCached) return;
            go.m_ActiveCached = now;
            if (now)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!go.m_ActiveCached) return;
                    if (c.m_Destroyed || c.m_GameObject != go) continue;
                    ActivateComponent(c);
                }
            }
            else
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (go.m_ActiveCached) return;
                    if (c.m_Destroyed) continue;
                    DeactivateComponent(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (go.m_ActiveCached != now) return;
                RefreshActive(child.m_GameObject);
            }
        }

        internal static void ActivateComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            Messages m = MessagesOf(c.GetType());
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, m.Awake);
                if (c.m_Destroyed || !go.m_ActiveCached) return;
            }
            if (IsEnabled(c) && !c.m_EnableCalled)
            {
                c.m_EnableCalled = true;
                Call(c, m.OnEnable);
            }
        }

        static void DeactivateComponent(Component c)
        {
            if (c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                Call(c, MessagesOf(c.GetType()).OnDisable);
            }
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.m_ActiveCached) return;
            if (b.m_Enabled)
            {
                if (!b.m_Awoken)
                {
                    ActivateComponent(b);
                    return;
                }
                if (!b.m_EnableCalled)
                {
                    b.m_EnableCalled = true;
                    Call(b, MessagesOf(b.GetType()).OnEnable);
                }
            }
            else if (b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Call(b, MessagesOf(b.GetType()).OnDisable);
            }
        }

        internal static void ScriptableObjectCreated(ScriptableObject so)
        {
            Messages m = MessagesOf(so.GetType());
            Call(so, m.Awake);
            Call(so, m.OnEnable);
        }

        static void RunStarts()
        {
            List<Component> pending = new List<Component>();
            foreach (GameObject go in WalkActive())
            {
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Started && c.m_Awoken && !c.m_Destroyed && IsEnabled(c)) pending.Add(c);
                }
            }
            foreach (Component c in pending)
            {
                if (c.m_Started || c.m_Destroyed || !c.m_GameObject.m_ActiveCached || !IsEnabled(c)) continue;
                c.m_Started = true;
                object r = Call(c, MessagesOf(c.GetType()).Start);
                if (r is IEnumerator routine && c is MonoBehaviour mb && mb.m_GameObject.m_ActiveCached)
                {
                    Coroutines.Start(mb, routine);
                }
            }
        }

        static void RunMessage(Func<Messages, MethodInfo> pick)
        {
            List<KeyValuePair<Component, MethodInfo>> calls = new List<KeyValuePair<Component, MethodInfo>>();
            foreach (GameObject go in WalkActive())
            {
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Started || c.m_Destroyed) continue;
                    MethodInfo m = pick(MessagesOf(c.GetType()));
                    if (m != null) calls.Add(new KeyValuePair<Component, MethodInfo>(c, m));
                }
            }
            foreach (KeyValuePair<Component, MethodInfo> call in calls)
            {
                Component c = call.Key;
                if (c.m_Destroyed || !c.m_GameObject.m_ActiveCached || !IsEnabled(c) || !c.m_EnableCalled) continue;
                Call(c, call.Value);
            }
        }

        // ---- destroys ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) s_TimedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < s_TimedDestroys.Count; i++)
            {
                if (s_TimedDestroys[i].Value <= Time.s_Time + 1e-5)
                {
                    if (!s_DestroyQueue.Contains(s_TimedDestroys[i].Key)) s_DestroyQueue.Add(s_TimedDestroys[i].Key);
                    s_TimedDestroys.RemoveAt(i);
                    i--;
                }
            }
            int guard = 0;
            while (s_DestroyQueue.Count > 0 && guard++ < 100)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
            }
            else if (obj is Component c)
            {
                DeactivateComponent(c);
                if (c.m_Awoken) Call(c, MessagesOf(c.GetType()).OnDestroy);
                if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else if (obj is ScriptableObject so)
            {
                Messages m = MessagesOf(so.GetType());
                Call(so, m.OnDisable);
                Call(so, m.OnDestroy);
                so.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Dying) return;
            go.m_Dying = true;
            RefreshActive(go);
            SendOnDestroy(go);
            Transform t = go.m_Transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else RemoveRoot(go);
            MarkDestroyed(go);
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.m_Dying = true;
                RefreshActive(child.m_GameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                if (c.m_Awoken) Call(c, MessagesOf(c.GetType()).OnDestroy);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) SendOnDestroy(child.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            go.m_ActiveCached = false;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
        }
    }

    // Coroutines of MonoBehaviours.
    internal static class Coroutines
    {
        const int WaitNextFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitCoroutine = 3, WaitAsync = 4, WaitCustom = 5;

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static bool s_InEndOfFrame;

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running) c.m_Done = true;
            s_Running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        ResumeWaiters(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                co.m_Frame = Time.frameCount;
                co.m_YieldedAtEndOfFrame = s_InEndOfFrame;
                co.m_WaitObject = y;
                if (y == null)
                {
                    co.m_WaitKind = WaitNextFrame;
                }
                else if (y is WaitForSeconds ws)
                {
                    co.m_WaitKind = WaitSeconds;
                    co.m_Until = Time.s_Time + ws.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.m_WaitKind = WaitEndOfFrame;
                }
                else if (y is Coroutine)
                {
                    co.m_WaitKind = WaitCoroutine;
                }
                else if (y is AsyncOperation)
                {
                    co.m_WaitKind = WaitAsync;
                }
                else if (y is CustomYieldInstruction)
                {
                    co.m_WaitKind = WaitCustom;
                }
                else if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                else
                {
                    co.m_WaitKind = WaitNextFrame;
                }
                return;
            }
        }

        // Coroutines that yielded this one go on as soon as it ends, as in Unity.
        static void ResumeWaiters(Coroutine done)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (!co.m_Done && co.m_WaitKind == WaitCoroutine && co.m_WaitObject == (object)done) Advance(co);
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            int frame = Time.frameCount;
            switch (co.m_WaitKind)
            {
                case WaitEndOfFrame:
                    return endOfFrame && (frame > co.m_Frame || !co.m_YieldedAtEndOfFrame);
                case WaitNextFrame:
                    return !endOfFrame && frame > co.m_Frame;
                case WaitSeconds:
                    return !endOfFrame && frame > co.m_Frame && Time.s_Time + 1e-5 >= co.m_Until;
                case WaitCoroutine:
                    return !endOfFrame && ((Coroutine)co.m_WaitObject).m_Done;
                case WaitAsync:
                    return !endOfFrame && ((AsyncOperation)co.m_WaitObject).isDone;
                case WaitCustom:
                    return !endOfFrame && frame > co.m_Frame && !((CustomYieldInstruction)co.m_WaitObject).keepWaiting;
            }
            return false;
        }

        internal static void RunPhase(bool endOfFrame)
        {
            s_InEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine co in s_Running.ToArray())
                {
                    if (co.m_Done) continue;
                    bool ready;
                    try
                    {
                        ready = Ready(co, endOfFrame);
                    }
                    catch (Exception e)
                    {
                        Engine.LogException(e);
                        Finish(co);
                        continue;
                    }
                    if (ready) Advance(co);
                }
                s_Running.RemoveAll(c => c.m_Done);
            }
            finally
            {
                s_InEndOfFrame = false;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running)
            {
                if (co.m_Owner == (object)owner) Finish(co);
            }
        }
    }

    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static int s_FrameCount;
        static float s_TimeScale = 1f;

        internal static float FrameDelta
        {
            get
            {
                // Frame time is fixed at one over targetFrameRate, or 1/60 s when that is unset,
                // however much real time passes. Unity measures it instead. With targetFrameRate
                // 30, each Step adds about 0.0333 s times timeScale to time.
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                return 1f / fps;
            }
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_UnscaledTime = 0;
            s_FrameCount = 0;
            s_TimeScale = 1f;
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_Time += deltaTime;
            s_UnscaledTime += unscaledDeltaTime;
        }

        public static float deltaTime { get { return FrameDelta * s_TimeScale; } }
        public static float unscaledDeltaTime { get { return FrameDelta; } }
        public static float time { get { return (float)s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || float.IsNaN(value))
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                s_TimeScale = Math.Min(value, 100f);
            }
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        static int s_TargetFrameRate = -1;

        internal static void ResetState()
        {
            s_TargetFrameRate = -1;
            // Unity's platform is read-only and reports the real device. This stub returns to
            // Android on every reset, and the host may set it.
            platform = RuntimePlatform.Android;
        }

        public static int targetFrameRate
        {
            get { return s_TargetFrameRate; }
            set { s_TargetFrameRate = value; }
        }

        /// <summary>
        /// Both names are fixed strings here. Unity reports them from the project's player
        /// settings.
        /// </summary>
        public static string identifier { get { return "com.example.archery"; } }
        public static string productName { get { return "Archery"; } }
        /// <summary>
        /// Points to the engine's data folder, GAME_DATA_DIR or gamedata beside the program, and
        /// creates it. Unity gives a per-application folder chosen by the platform.
        /// </summary>
        public static string persistentDataPath { get { return Engine.DataFolder; } }

        // Settable by the host.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// Only prints the URL to standard output. Unity opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("[OpenURL] " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        internal static void ResetState()
        {
            // Width and height start at 1920 by 1080 and are set by the host, and sleepTimeout is
            // only stored. In Unity, width and height are read-only and report the real window,
            // and sleepTimeout controls when the device dims.
            width = 1920;
            height = 1080;
            sleepTimeout = SleepTimeout.SystemSetting;
        }

        // Settable by the host.
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture); }

        public static void Log(object message) { Console.Out.WriteLine("[Debug] " + Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("[Error] " + Text(message)); }
        public static void LogException(Exception exception) { Engine.LogException(exception); }
    }

    public static class Random
    {
        static System.Random s_Rng = Create();

        static System.Random Create()
        {
            // Seeds from GAME_SEED when it holds an integer, so runs can repeat, and Engine.Start
            // reseeds. Unity reads no environment variable and does not reseed on scene start.
            string env = Environment.GetEnvironmentVariable("GAME_SEED");
            int seed;
            if (!string.IsNullOrEmpty(env) && int.TryParse(env, NumberStyles.Integer, CultureInfo.InvariantCulture, out seed)) return new System.Random(seed);
            return new System.Random();
        }

        internal static void Reseed() { s_Rng = Create(); }

        public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min > max) return s_Rng.Next(max + 1, min + 1);
            return s_Rng.Next(min, max);
        }

        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_File;

        internal static void Unload()
        {
            s_Values = null;
            s_File = null;
        }

        static Dictionary<string, object> Values
        {
            get
            {
                string file = System.IO.Path.Combine(Engine.DataFolder, "PlayerPrefs.json");
                if (s_Values == null || s_File != file)
                {
                    s_File = file;
                    s_Values = Read(file);
                }
                return s_Values;
            }
        }

        static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(file)) return values;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        foreach (JsonProperty typed in p.Value.EnumerateObject())
                        {
                            if (typed.Name == "int") values[p.Name] = typed.Value.GetInt32();
                            else if (typed.Name == "float") values[p.Name] = typed.Value.GetSingle();
                            else values[p.Name] = typed.Value.GetString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
            }
            return values;
        }

        static void Write()
        {
            Dictionary<string, object> values = Values;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int i) w.WriteNumber("int", i);
                        else if (kv.Value is float f) w.WriteNumber("float", f);
                        else w.WriteString("string", (string)kv.Value);
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(s_File, ms.ToArray());
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set rewrites the whole PlayerPrefs.json at once. Unity keeps changes in memory
            // and writes them to its platform store on Save or when the application quits.
            Write();
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save() { Write(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the current frame (Unity loads on the next frame).
        public static void LoadScene(string sceneName) { Engine.RequestSceneLoad(sceneName); }
    }
}
