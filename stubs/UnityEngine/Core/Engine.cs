// The engine's part that the host plays: the frame loop (Start, FixedUpdate, Update, LateUpdate,
// coroutines, Invoke, end-of-frame destroys and scene loads), the lifecycle messages found by name,
// Instantiate's deep copy, scenes and assets. Not part of Unity's API: the host and tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { Update, EndOfFrame }

        internal sealed class SceneData
        {
            static int s_Handle;
            public readonly string name;
            public readonly int handle = ++s_Handle;
            public bool isLoaded;
            public SceneData(string name) { this.name = name; }
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        /// <summary>How long one frame lasts, in unscaled seconds.</summary>
        public static float FrameTime = 0.02f;

        /// <summary>Exceptions thrown by the game's messages and coroutines (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly SceneData s_DontDestroy = new SceneData("DontDestroyOnLoad") { isLoaded = true };
        internal static SceneData ActiveScene = new SceneData("");
        static SceneData s_Building;
        static int s_Suspend, s_AssetDepth;
        static float s_FixedAccumulator;
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_TimedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Tuple<string, LoadSceneMode, AsyncOperation, int>> s_SceneLoads = new List<Tuple<string, LoadSceneMode, AsyncOperation, int>>();
        static readonly List<KeyValuePair<AsyncOperation, Action>> s_Async = new List<KeyValuePair<AsyncOperation, Action>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        // ---- what the host and tests call ----

        /// <summary>Forgets every object, scene, pending load and timer, and restarts the clock.</summary>
        public static void Reset()
        {
            foreach (var go in s_GameObjects) go.m_Destroyed = true;
            foreach (var c in s_Components) c.m_Destroyed = true;
            s_GameObjects.Clear(); s_Components.Clear(); s_Loaded.Clear();
            s_DestroyQueue.Clear(); s_TimedDestroys.Clear(); s_Invokes.Clear(); s_SceneLoads.Clear(); s_Async.Clear();
            Exceptions.Clear();
            ActiveScene = new SceneData("");
            s_Building = null;
            s_Suspend = s_AssetDepth = 0;
            s_FixedAccumulator = 0f;
            Time.timeScale = 1f;
            Time.time = Time.realtimeSinceStartup = 0f;
            Time.s_DeltaTime = Time.s_UnscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Input.ResetAll();
            Application.ResetState();
            Resources.ClearLoaded();
            SceneManager.ClearEvents();
            ComponentsState.Reset();
            // The stand-ins' own static state.
            SteamManager.ResetForTest();
            InControl.InputManager.Reset();
            I2.Loc.LocalizationManager.Reset();
        }

        /// <summary>
        /// Starts the game as the player does: the [RuntimeInitializeOnLoadMethod] methods of the given
        /// assemblies around the load of the first scene.
        /// </summary>
        public static void Start(string firstScene, params Assembly[] assemblies)
        {
            var methods = assemblies.SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => new { m, a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() })
                .Where(x => x.a != null).ToList();
            var scene = new SceneData(firstScene);
            ActiveScene = scene;
            // Every method whose load type is not AfterSceneLoad runs here in the order the
            // reflection search found it. Unity instead runs the SubsystemRegistration,
            // AfterAssembliesLoaded, BeforeSplashScreen and BeforeSceneLoad methods as separate
            // steps, in that order.
            foreach (var x in methods.Where(x => x.a.loadType != RuntimeInitializeLoadType.AfterSceneLoad)) Call(null, x.m, null);
            LoadNow(firstScene, LoadSceneMode.Single, scene);
            foreach (var x in methods.Where(x => x.a.loadType == RuntimeInitializeLoadType.AfterSceneLoad)) Call(null, x.m, null);
        }

        /// <summary>Builds objects as assets (prefabs, data): they get no messages and are in no scene.</summary>
        public static T CreateAsset<T>(Func<T> build)
        {
            s_AssetDepth++;
            try { return build(); }
            finally { s_AssetDepth--; }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames until the scaled or, when timeScale is 0, unscaled seconds have passed.</summary>
        public static void Seconds(float seconds)
        {
            Frames(Mathf.CeilToInt(seconds / FrameTime));
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.s_UnscaledDeltaTime = FrameTime;
            // Every frame lasts exactly FrameTime, and deltaTime is FrameTime times timeScale with
            // no upper bound. Unity measures each frame and caps deltaTime at
            // Time.maximumDeltaTime. For example, FrameTime 0.02 and timeScale 2 give a deltaTime
            // of 0.04 on every frame.
            Time.s_DeltaTime = FrameTime * Time.timeScale;
            Time.time += Time.s_DeltaTime;
            // realtimeSinceStartup advances by FrameTime each frame rather than by wall-clock time
            // as in Unity, so a WaitForSecondsRealtime ends after a fixed number of frames.
            Time.realtimeSinceStartup += FrameTime;
            Input.NextFrame();

            RunStarts();
            s_FixedAccumulator += Time.s_DeltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixedUpdate = true;
                try { Broadcast("FixedUpdate"); }
                finally { Time.s_InFixedUpdate = false; }
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            Resume(Phase.Update);
            Broadcast("LateUpdate");
            Resume(Phase.EndOfFrame);
            EndOfFrame();
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            go.m_IsAsset = s_AssetDepth > 0;
            if (go.m_IsAsset) return;
            go.m_Scene = s_Building ?? ActiveScene;
            s_GameObjects.Add(go);
        }

        internal static void Register(Component c)
        {
            if (!c.gameObject.m_IsAsset) s_Components.Add(c);
        }

        internal static IEnumerable<GameObject> LiveGameObjects() { return s_GameObjects.Where(g => !g.m_Destroyed).ToArray(); }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject)) return LiveGameObjects().Where(g => includeInactive || g.activeInHierarchy).Cast<Object>();
            return s_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c) && (includeInactive || c.gameObject.activeInHierarchy)).ToArray();
        }

        internal static List<SceneData> LoadedScenes() { return s_Loaded.Where(s => s.isLoaded).ToList(); }

        internal static void SetScene(GameObject go, SceneData scene)
        {
            if (go.m_IsAsset) return;
            go.m_Scene = scene;
            foreach (Transform child in go.transform) SetScene(child.gameObject, scene);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root) { SetScene(root, s_DontDestroy); }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.m_Destroyed) mb.StartCoroutine(routine);
            }
            catch (Exception e) { LogException(e); }
        }

        /// <summary>Calls the named message on the object, with the value when it takes one.</summary>
        internal static bool SendTo(Object target, string name, object value)
        {
            if (target == null) return false;
            var m = FindMethod(target.GetType(), name, 1);
            if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Call(target, m, new[] { value });
                return true;
            }
            m = FindMethod(target.GetType(), name, 0);
            if (m == null) return false;
            Call(target, m, null);
            return true;
        }

        internal static void SendToAll(string name)
        {
            foreach (var c in s_Components.ToArray())
                if (!c.m_Destroyed && c.gameObject.activeInHierarchy) SendTo(c, name, null);
        }

        static bool Runs(Component c)
        {
            if (c.m_Destroyed || !c.m_Awoken || !c.gameObject.activeInHierarchy) return false;
            return !(c is Behaviour b) || b.m_Enabled;
        }

        static void RunStarts()
        {
            foreach (var c in s_Components.ToArray())
            {
                if (c.m_Started || !Runs(c)) continue;
                c.m_Started = true;
                SendTo(c, "Start", null);
            }
        }

        static void Broadcast(string message)
        {
            foreach (var c in s_Components.ToArray())
            {
                if (!c.m_Started || !Runs(c)) continue;
                var m = FindMethod(c.GetType(), message, 0);
                if (m != null) Call(c, m, null);
            }
        }

        static void Resume(Phase phase)
        {
            foreach (var c in s_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Coroutines.Count == 0 || mb.m_Destroyed) continue;
                foreach (var co in mb.m_Coroutines.ToArray())
                    if (!co.m_Done && co.Ready(phase)) co.Step();
            }
        }

        // ---- lifecycle ----

        internal static void AwakeAndEnable(Component c)
        {
            if (s_Suspend > 0 || c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                SendTo(c, "Awake", null);
            }
            if (c is Behaviour b && b.m_Enabled && !b.m_EnabledCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy) CallEnable(b);
        }

        internal static void CallEnable(Behaviour b)
        {
            b.m_EnabledCalled = true;
            SendTo(b, "OnEnable", null);
        }

        internal static void CallDisable(Behaviour b)
        {
            if (!b.m_EnabledCalled) return;
            b.m_EnabledCalled = false;
            SendTo(b, "OnDisable", null);
        }

        static List<Component> Subtree(GameObject go)
        {
            var list = new List<Component>(go.m_Components);
            foreach (var child in go.transform.m_Children.ToArray()) list.AddRange(Subtree(child.gameObject));
            return list;
        }

        internal static void Activate(GameObject go)
        {
            if (s_Suspend > 0) return;
            foreach (var c in Subtree(go)) AwakeAndEnable(c);
        }

        internal static void Deactivate(GameObject go)
        {
            if (s_Suspend > 0) return;
            foreach (var c in Subtree(go))
            {
                if (c.gameObject.activeInHierarchy || c.m_Destroyed) continue;
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c is Behaviour b) CallDisable(b);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            s_Invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time });
        }

        static void RunInvokes()
        {
            foreach (var entry in s_Invokes.ToArray())
            {
                if (entry.target == null) { s_Invokes.Remove(entry); continue; }
                if (entry.time > Time.time) continue;
                s_Invokes.Remove(entry);
                var m = FindMethod(entry.target.GetType(), entry.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + entry.target.GetType().Name + "." + entry.method + " couldn't be called.");
                else Call(entry.target, m, null);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) s_TimedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var comps = Subtree(go);
                if (go.activeInHierarchy)
                    foreach (var c in comps)
                    {
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                        if (c is Behaviour b) CallDisable(b);
                    }
                foreach (var c in comps)
                    if (c.m_Awoken && !c.m_Destroyed) SendTo(c, "OnDestroy", null);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                foreach (var c in comps)
                {
                    c.m_Destroyed = true;
                    c.gameObject.m_Destroyed = true;
                    s_Components.Remove(c);
                    s_GameObjects.Remove(c.gameObject);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb) mb.StopAllCoroutines();
                if (comp is Behaviour b && comp.gameObject.activeInHierarchy) CallDisable(b);
                if (comp.m_Awoken) SendTo(comp, "OnDestroy", null);
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                s_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        internal static void DestroyAll()
        {
            foreach (var go in LiveGameObjects()) if (go.transform.m_Parent == null) DestroyNow(go);
        }

        static void EndOfFrame()
        {
            foreach (var pair in s_TimedDestroys.Where(p => p.Value <= Time.time).ToList())
            {
                s_TimedDestroys.Remove(pair);
                QueueDestroy(pair.Key, 0f);
            }
            while (s_DestroyQueue.Count > 0)
            {
                var obj = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            foreach (var pair in s_Async.ToList())
            {
                s_Async.Remove(pair);
                pair.Value();
                pair.Key.Finish();
            }
            foreach (var load in s_SceneLoads.ToList())
            {
                var op = load.Item3;
                // An asynchronous load takes at least the frame after the one that asked for it.
                if (op != null && Time.frameCount <= load.Item4) continue;
                s_SceneLoads.Remove(load);
                LoadNow(load.Item1, load.Item2, null);
                if (op != null) op.Finish();
            }
        }

        // ---- scenes and assets ----

        internal static void QueueAsync(AsyncOperation op, Action work) { s_Async.Add(new KeyValuePair<AsyncOperation, Action>(op, work)); }

        internal static void QueueSceneLoad(string name, LoadSceneMode mode, AsyncOperation op)
        {
            s_SceneLoads.Add(Tuple.Create(name, mode, op, Time.frameCount));
        }

        internal static void UnloadScene(SceneData scene)
        {
            if (scene == null) return;
            foreach (var root in LiveGameObjects().Where(g => g.m_Scene == scene && g.transform.parent == null)) DestroyNow(root);
            scene.isLoaded = false;
            s_Loaded.Remove(scene);
        }

        static void LoadNow(string name, LoadSceneMode mode, SceneData scene)
        {
            var build = SceneManager.Builder(name);
            if (mode == LoadSceneMode.Single)
                foreach (var old in s_Loaded.ToList()) UnloadScene(old);
            scene = scene ?? new SceneData(name);
            s_Loaded.Add(scene);
            if (mode == LoadSceneMode.Single) ActiveScene = scene;
            // As Unity deserialises a scene whole before its Awake calls, the objects get their
            // messages only when the scene is built.
            var previous = s_Building;
            s_Building = scene;
            s_Suspend++;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { s_Suspend--; s_Building = previous; }
            foreach (var root in LiveGameObjects().Where(g => g.m_Scene == scene && g.transform.parent == null)) Activate(root);
            scene.isLoaded = true;
            SceneManager.RaiseLoaded(new Scene(scene), mode);
        }

        // ---- serialised fields ----

        /// <summary>
        /// As Unity's serialiser does for a new component, fills the serialised fields left null:
        /// strings, arrays, lists, events and [Serializable] classes.
        /// </summary>
        internal static void InitSerializedFields(object target, int depth = 0)
        {
            // Nested [Serializable] fields are filled only while depth is at most 7, whereas
            // Unity's serialiser works to a nesting depth limit of 10.
            if (depth > 7) return;
            foreach (var f in Fields(target.GetType()))
            {
                if (f.IsInitOnly || f.Attributes.HasFlag(FieldAttributes.NotSerialized) || !(f.IsPublic || Attribute.IsDefined(f, typeof(SerializeField)))) continue;
                var type = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)) continue;
                object value = null;
                if (type == typeof(string)) value = "";
                else if (type.IsArray && type.GetArrayRank() == 1) value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
                else if (type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type.GetConstructor(Type.EmptyTypes) != null
                    && (Attribute.IsDefined(type, typeof(SerializableAttribute)) || typeof(Events.UnityEventBase).IsAssignableFrom(type)))
                {
                    value = Activator.CreateInstance(type);
                    InitSerializedFields(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        // ---- Instantiate ----

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        sealed class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> posRot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(new RefEq());
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)s_MemberwiseClone.Invoke(original, null);
                copy.m_InstanceID = Object.s_NextId++;
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                CopyFields(copy, map);
                return copy;
            }
            s_Suspend++;
            GameObject root;
            var clones = new List<Component>();
            try
            {
                root = CopyGameObject(srcGo, map, clones);
                root.name = srcGo.name + "(Clone)";
                foreach (var c in clones) CopyFields(c, map);
                var t = root.transform;
                if (posRot != null)
                {
                    if (parent != null) t.SetParent(parent, false);
                    t.position = posRot.Item1;
                    t.rotation = posRot.Item2;
                }
                else if (parent != null)
                {
                    t.SetParent(parent, false);
                    if (worldSpace)
                    {
                        t.position = srcGo.transform.position;
                        t.rotation = srcGo.transform.rotation;
                    }
                }
                else
                {
                    t.localPosition = srcGo.transform.position;
                    t.localRotation = srcGo.transform.rotation;
                }
            }
            finally { s_Suspend--; }
            if (root.activeInHierarchy) Activate(root);
            return (Object)map[original];
        }

        static GameObject CopyGameObject(GameObject src, Dictionary<object, object> map, List<Component> clones)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_Active = src.m_Active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)s_MemberwiseClone.Invoke(c, null);
                copy.m_InstanceID = Object.s_NextId++;
                copy.m_Awoken = copy.m_Started = copy.m_EnabledCalled = false;
                if (copy is MonoBehaviour mb) mb.m_Coroutines = new List<Coroutine>();
                go.Attach(copy);
                Register(copy);
                map[c] = copy;
                clones.Add(copy);
            }
            foreach (var child in src.transform.m_Children.ToArray())
            {
                var childCopy = CopyGameObject(child.gameObject, map, clones);
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || !t.IsValueType) yield return f;
        }

        static void CopyFields(object copy, Dictionary<object, object> map)
        {
            foreach (var f in Fields(copy.GetType()))
            {
                var v = f.GetValue(copy);
                var nv = Remap(v, map);
                if (!ReferenceEquals(v, nv) || f.FieldType.IsValueType) f.SetValue(copy, nv);
            }
        }

        static bool DeepCopied(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer) return false;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray || t.IsValueType) return true;
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>))) return true;
            return Attribute.IsDefined(t, typeof(SerializableAttribute)) || (t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
        }

        /// <summary>
        /// A reference into the copied hierarchy becomes a reference to the copy; serialised data
        /// (arrays, lists, dictionaries, [Serializable] classes, structs) is copied, as Unity does.
        /// </summary>
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            if (v is Delegate d)
            {
                var list = d.GetInvocationList();
                if (!list.Any(x => x.Target != null && map.ContainsKey(x.Target))) return v;
                return Delegate.Combine(list.Select(x => x.Target != null && map.ContainsKey(x.Target)
                    ? Delegate.CreateDelegate(x.GetType(), map[x.Target], x.Method) : x).ToArray());
            }
            var type = v.GetType();
            if (!DeepCopied(type)) return v;
            if (v is Array array)
            {
                var copy = (Array)array.Clone();
                map[v] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (v is IList sourceList && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (var item in sourceList) copy.Add(Remap(item, map));
                return copy;
            }
            if (v is IDictionary dict && type.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (DictionaryEntry e in dict) copy[Remap(e.Key, map)] = Remap(e.Value, map);
                return copy;
            }
            var clone = s_MemberwiseClone.Invoke(v, null);
            if (!type.IsValueType) map[v] = clone;
            CopyFields(clone, map);
            return clone;
        }
    }
}
