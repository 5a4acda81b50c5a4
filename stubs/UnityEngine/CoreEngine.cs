// Stand-in for the Unity engine (outside program): the frame loop, lifecycle messages, coroutines,
// scene loading, Instantiate and the asset registry that Resources.Load reads.
// The host (host/) registers the scenes' builders and the prefabs, and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Engine
    {
        class PendingDestroy { public Object obj; public float at; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Behaviour> deferred = new List<Behaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static int pendingScene = -1;
        static float fixedTime;
        static AsyncOperation pendingOperation;

        public static bool BuildingAsset;
        public static int Frame { get; private set; }
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static bool QuitRequested { get; private set; }
        public static Action<string> Output = Console.WriteLine;

        public static void Log(string line) { Output(line); }

        // ---- work off the main thread: the outside stand-ins' tasks (the Parse server) and the game's continuations ----
        /// <summary>
        /// The scheduler that work off the main thread runs on. The main thread's work runs as a task on it
        /// (MainThread), so tasks the game continues from there or from such a task (ContinueWith) run on it
        /// too; it counts the queued tasks until they have run, so a task's continuations are counted before it ends.
        /// </summary>
        public static readonly System.Threading.Tasks.TaskScheduler Work = new WorkScheduler();

        sealed class WorkScheduler : System.Threading.Tasks.TaskScheduler
        {
            internal int queued;
            protected override void QueueTask(System.Threading.Tasks.Task task)
            {
                System.Threading.Interlocked.Increment(ref queued);
                System.Threading.ThreadPool.UnsafeQueueUserWorkItem(_ =>
                {
                    try { TryExecuteTask(task); } finally { System.Threading.Interlocked.Decrement(ref queued); }
                }, null);
            }
            protected override bool TryExecuteTaskInline(System.Threading.Tasks.Task task, bool queuedBefore) { return TryExecuteTask(task); }
            protected override IEnumerable<System.Threading.Tasks.Task> GetScheduledTasks() { return null; }
        }

        /// <summary>Runs the main thread's work (a command, frames) as a task on Work, in place.</summary>
        public static void MainThread(Action work)
        {
            var task = new System.Threading.Tasks.Task(work);
            task.RunSynchronously(Work);
            task.GetAwaiter().GetResult();
        }

        /// <summary>The host's pacing: waits (at most timeoutMs) until the work off the main thread, with
        /// what it hands on, has run, as a frame's real time would allow.</summary>
        public static void WaitForBackgroundWork(int timeoutMs)
        {
            long until = Environment.TickCount64 + timeoutMs;
            while (System.Threading.Volatile.Read(ref ((WorkScheduler)Work).queued) > 0 && Environment.TickCount64 < until)
                System.Threading.Thread.Sleep(1);
        }

        // ---- setup by the host ----
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); destroys.Clear(); scenes.Clear(); assets.Clear();
            deferred.Clear(); deferDepth = 0; pendingScene = -1; fixedTime = 0f; pendingOperation = null; ActiveSceneIndex = -1;
            QuitRequested = false; Frame = 0; BuildingAsset = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Load();
        }
        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
        public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Builds a prefab or other asset (not in any scene, gets no messages) and registers it by name for Resources.Load.</summary>
        public static T RegisterAsset<T>(string name, Func<T> build) where T : Object
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { var a = build(); assets[name] = a; return a; }
            finally { BuildingAsset = was; }
        }
        public static Object Asset(string name) { Object a; return assets.TryGetValue(name, out a) ? a : null; }

        /// <summary>Runs a build (scene content or clone) with Awake/OnEnable held until it is complete, as Unity deserializes before Awake.</summary>
        public static void Deferred(Action build)
        {
            deferDepth++;
            try { build(); }
            finally
            {
                if (--deferDepth == 0)
                {
                    var list = deferred.ToList();
                    deferred.Clear();
                    // One woken meanwhile (its object switched off and on by an earlier Awake) had its OnEnable then.
                    foreach (var b in list) if (!b.awoken) Wake(b);
                }
            }
        }

        // ---- objects ----
        internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }
        public static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<Component> LiveComponents(Type type)
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
        }
        public static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null); }

        internal static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in objects.Where(g => g.activeInHierarchy && g.name == parts[0] && (g.transform.parent == null || !name.StartsWith("/"))))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = g;
            g.components.Add(c);
            if (c is Behaviour b && !g.isAsset && g.activeInHierarchy)
            {
                if (deferDepth > 0) deferred.Add(b); else Wake(b);
            }
            return c;
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || b.go == null || !b.go.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabledFlag && b.go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (var o in g.SelfAndDescendants(true).ToList())
            {
                if (o != g && !o.activeSelfFlag) continue;
                foreach (var b in o.components.OfType<Behaviour>().ToList())
                {
                    if (nowActive)
                    {
                        if (deferDepth > 0) deferred.Add(b); else Wake(b);
                    }
                    else
                    {
                        if (b.awoken && b.enabledFlag) Call(b, "OnDisable");
                        if (b is MonoBehaviour m) StopCoroutines(m, c => true);
                    }
                }
            }
        }

        internal static void Keep(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.kept = true;
        }

        internal static void Destroy(Object obj, float t) { destroys.Add(new PendingDestroy { obj = obj, at = Time.time + t }); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                bool active = g.activeInHierarchy;
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToList()) DestroyComponent(c, active);
                g.destroyed = true;
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (active && b.enabledFlag) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            c.destroyed = true;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            MethodInfo found;
            if (methodCache.TryGetValue((type, name), out found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= maxParams)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a method by name, public or private, with no argument or one; null if there is none.</summary>
        internal static object InvokeMethod(object target, string name, object arg, bool returnRoutine)
        {
            var m = FindMethod(target.GetType(), name, 1);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends a Unity message to one component: a returned IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Component c, string name, object arg = null)
        {
            if (FindMethod(c.GetType(), name, 1) == null) return false;
            var r = InvokeMethod(c, name, arg, false);
            if (r is IEnumerator e && c is MonoBehaviour m && !m.destroyed) StartCoroutine(m, e, null);
            return true;
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed) any |= Call(c, name, arg);
            return any;
        }

        /// <summary>Sends a message to every component of every live object (OnLevelWasLoaded, OnApplicationPause, ...).</summary>
        public static void SendToAll(string name, object arg = null)
        {
            foreach (var g in LiveObjects().Where(o => o.activeInHierarchy))
                foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                    if (!c.destroyed && c.awoken) Call(c, name, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done) { Finish(co); return; }
            var y = co.routine.Current;
            co.waitFor = y;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested)
                co.waitFor = StartCoroutine(co.owner, nested, null) ?? (object)new Coroutine { done = true };
            co.resumeFrame = Frame;
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var y = co.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            // A WaitForFixedUpdate here resumes with the frame's other coroutines, after Update on
            // a later frame; Unity resumes it right after that frame's FixedUpdate.
            if (y == null || y is WaitForFixedUpdate) return co.resumeFrame < Frame;
            if (y is WaitForSeconds) return Time.time >= co.resumeAt;
            if (y is Coroutine c) return c.done;
            if (y is AsyncOperation op) return op.isDone;
            return co.resumeFrame < Frame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---- the frame ----
        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Step(float dt)
        {
            Frame++;
            Time.Advance(dt);
            foreach (var m in ActiveBehaviours().Where(m => !m.started).ToList())
            {
                if (!m.isActiveAndEnabled || m.destroyed || m.started) continue;
                m.started = true;
                Call(m, "Start");
            }
            FixedSteps();
            foreach (var m in ActiveBehaviours())
                if (m.started && m.isActiveAndEnabled && !m.destroyed) Call(m, "Update");
            RunCoroutines(false);
            foreach (var m in ActiveBehaviours())
                if (m.started && m.isActiveAndEnabled && !m.destroyed) Call(m, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroys.Where(d => Time.time >= d.at).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene >= 0) DoLoad();
            Input.EndFrame();
        }

        /// <summary>FixedUpdate as often as fixedDeltaTime fits in the game time passed; Time.deltaTime reads fixedDeltaTime meanwhile.</summary>
        static void FixedSteps()
        {
            // The frame's game time is added uncapped, so a long dt runs as many FixedUpdates as
            // fit; Unity first clamps the frame's time to Time.maximumDeltaTime.
            fixedTime += Time.deltaTime;
            if (Time.fixedDeltaTime <= 0f || fixedTime < Time.fixedDeltaTime) return;
            var fixedOnes = ActiveBehaviours().Where(m => FindMethod(m.GetType(), "FixedUpdate", 1) != null).ToList();
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    foreach (var m in fixedOnes)
                        if (m.started && m.isActiveAndEnabled && !m.destroyed) Call(m, "FixedUpdate");
                }
                finally { Time.inFixedStep = false; }
            }
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(m => m.awoken && m.enabledFlag).ToList();
        }

        // ---- scenes ----
        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return new AsyncOperation { isDone = true };
            }
            pendingScene = index;
            // Progress jumps to 0.9 at once and the scene loads at the end of this frame, with no
            // allowSceneActivation; Unity loads over several frames and reports progress as it
            // goes.
            pendingOperation = new AsyncOperation { progress = 0.9f };
            return pendingOperation;
        }

        /// <summary>Loads a scene now (the host's first scene); otherwise loads happen at the end of the frame.</summary>
        public static void LoadNow(int index) { pendingScene = index; DoLoad(); }

        static void DoLoad()
        {
            int index = pendingScene;
            var op = pendingOperation;
            pendingScene = -1; pendingOperation = null;
            var unloaded = Roots().Where(g => !g.kept).ToList();
            // Every object of the old scene hears OnDisable while all of them still exist, then they go.
            foreach (var root in unloaded) if (!root.destroyed) root.SetActive(false);
            foreach (var root in unloaded) DestroyNow(root);
            destroys.RemoveAll(d => d.obj.destroyed);
            ActiveSceneIndex = index;
            Deferred(scenes[index].Value);
            if (op != null) { op.progress = 1f; op.isDone = true; }
            SendToAll("OnLevelWasLoaded", index);
        }

        // ---- application ----
        public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component comes back as the same
            // instance, because CloneValue returns any Object unchanged; Unity returns a new copy,
            // such as a copy of a ScriptableObject.
            if (source == null) return (Object)CloneValue(original, new Dictionary<object, object>());
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                if (copy.activeInHierarchy) ActivationChanged(copy, true);
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            bool wasAsset = BuildingAsset;
            BuildingAsset = false;
            var g = new GameObject(source.name);
            BuildingAsset = wasAsset;
            g.activeSelfFlag = source.activeSelfFlag;
            g.tag = source.tag; g.layer = source.layer;
            map[source] = g;
            var st = source.transform;
            if (st is RectTransform rt)
            {
                var nt = new RectTransform { gameObject = g };
                nt.anchoredPosition = rt.anchoredPosition; nt.sizeDelta = rt.sizeDelta; nt.pivot = rt.pivot;
                nt.anchorMin = rt.anchorMin; nt.anchorMax = rt.anchorMax;
                g.components[0] = nt;
            }
            g.transform.localPosition = st.localPosition; g.transform.localRotation = st.localRotation; g.transform.localScale = st.localScale;
            map[st] = g.transform;
            foreach (var c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = g;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in st.children.ToList())
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        static readonly Assembly StubAssembly = typeof(Engine).Assembly;

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == StubAssembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engineType) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (!engineType && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any struct counts here; Unity serializes a custom struct only if it is marked
            // Serializable, so such a field keeps its default in a Unity clone but is copied in
            // this stub.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            var t = v.GetType();
            // A listener on a behaviour of the cloned tree calls the copy, as a serialized call does.
            if (v is Delegate d && d.Target != null && d.GetInvocationList().Length == 1 && map.TryGetValue(d.Target, out mapped))
                return Delegate.CreateDelegate(t, mapped, d.Method);
            if (v is Object || t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var item in list) nl.Add(CloneValue(item, map));
                return nl;
            }
            // Serializable types from System namespaces, such as Dictionary, are handed back as
            // they are, so the original and the clone share the instance; Unity does not serialize
            // a Dictionary field, so in a Unity clone it keeps what its initializer gives.
            if (!t.IsSerializable || t.Namespace != null && t.Namespace.StartsWith("System")) return v;
            var copy = t.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            foreach (var f in AllFields(t)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }
    }
}
