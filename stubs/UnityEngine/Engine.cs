// Stand-in for the Unity engine's player loop, scenes, serializer and physics. It runs the game's
// scripts on .NET: the lifecycle messages in Unity's order, Invoke and coroutines on game time,
// scenes by name and build index, Instantiate with references remapped into the copy, never-null
// serialized groups, and plain box triggers. The host program drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One fixed frame step in seconds; one FixedUpdate per frame.</summary>
        public const float Step = 0.02f;

        public sealed class SceneData
        {
            public string name;
            internal int buildIndex;
            internal readonly List<GameObject> roots = new List<GameObject>();
            internal bool live;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        static readonly List<(string name, Action build)> registered = new List<(string, Action)>();
        static SceneData active, building;
        static int prefabMode, suppress;
        static object pendingScene;
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static double gameTime;
        internal static int frameCount;

        /// <summary>The addresses Application.OpenURL was given since the host last showed them.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static readonly List<string> GuiLabels = new List<string>();
        public static bool QuitRequested;
        /// <summary>Where logs, opened addresses and the exceptions thrown by scripts are printed; the
        /// frame goes on after an exception, as in Unity.</summary>
        public static System.IO.TextWriter Output = Console.Out;

        public static SceneData ActiveScene => active;

        internal static SceneData CreationScene => prefabMode > 0 ? null : building ?? active;

        /// <summary>Starts over: no scenes, no objects, time at zero. PlayerPrefs are kept.</summary>
        public static void Reset()
        {
            // The old objects count as destroyed, so no cached reference to one (a singleton's
            // instance) outlives the restart.
            foreach (var g in AllObjects()) MarkDestroyed(g);
            registered.Clear();
            active = building = null;
            prefabMode = suppress = 0;
            pendingScene = null;
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            gameTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.mouseDown = false;
            OpenedUrls.Clear();
            GuiLabels.Clear();
            QuitRequested = false;
        }

        #region Host calls

        /// <summary>Registers a scene in build order; build lays out its objects when it loads.</summary>
        public static void RegisterScene(string name, Action build) => registered.Add((name, build));

        /// <summary>Makes an object outside every scene: it gets no messages and is not found.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            prefabMode++;
            try { return new GameObject(name, components); }
            finally { prefabMode--; }
        }

        /// <summary>Loads a scene at once, as starting the game from it would.</summary>
        public static void LoadScene(string name) => SwitchScene(name);

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate and triggers, Update, Invoke, coroutines, animation
        /// events, OnGUI, then a pending scene switch.</summary>
        public static void Frame()
        {
            Time.deltaTime = Step * Time.timeScale;
            gameTime += Time.deltaTime;
            RunStarts();
            if (Time.timeScale > 0)
            {
                // Exactly one FixedUpdate runs per frame, and deltaTime is always Step times
                // timeScale. Unity instead runs as many fixed steps as the real elapsed time calls
                // for, which can be none or several in one frame.
                ForEachBehaviour<MonoBehaviour>(b => Call(b, "FixedUpdate"));
                PhysicsStep();
                RunStarts();
            }
            ForEachBehaviour<MonoBehaviour>(b => Call(b, "Update"));
            RunInvokes();
            RunCoroutines();
            ForEachBehaviour<Animator>(a => a.Advance(Time.deltaTime));
            GuiLabels.Clear();
            ForEachBehaviour<MonoBehaviour>(b => Call(b, "OnGUI"));
            Input.mouseDown = false;
            EndOfFrame();
            frameCount++;
        }

        #endregion

        #region Scenes

        internal static void RequestScene(object nameOrIndex) => pendingScene = nameOrIndex;

        internal static int SceneIndex(string name) => registered.FindIndex(s => s.name == name);

        static void EndOfFrame()
        {
            // PlayerPrefs are written at the end of every frame here, while Unity writes them only
            // when PlayerPrefs.Save is called or the application quits.
            PlayerPrefs.Save();
            if (pendingScene != null)
            {
                var target = pendingScene;
                pendingScene = null;
                int index = target is int i ? i : SceneIndex((string)target);
                if (index < 0 || index >= registered.Count)
                    Report("Scene '" + target + "' couldn't be loaded because it has not been added to the build settings");
                else SwitchScene(registered[index].name);
            }
        }

        static void SwitchScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("unknown scene " + name);
            if (active != null)
            {
                // Unloading sends OnDisable to active scripts and marks everything destroyed, but
                // no OnDestroy is ever sent on this path. Unity calls OnDestroy on every script of
                // a scene it unloads.
                foreach (var root in active.roots.ToList()) DestroyRoot(root);
                invokes.RemoveAll(e => e.owner.destroyed);
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            active = new SceneData { name = name, buildIndex = index };
            building = active;
            try { registered[index].build(); }
            finally { building = null; }
            active.live = true;
            foreach (var root in active.roots.ToList())
                if (root.activeSelfValue) Activate(root);
        }

        /// <summary>Every object of the loaded scene, parents first.</summary>
        public static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            void Walk(GameObject g)
            {
                list.Add(g);
                foreach (var t in g.transform.children.ToList()) Walk(t.gameObject);
            }
            if (active != null) foreach (var r in active.roots.ToList()) Walk(r);
            return list;
        }

        internal static IEnumerable<T> Find<T>() where T : Object
        {
            foreach (var g in AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T asT) { yield return asT; continue; }
                foreach (var c in g.components.ToList())
                    if (c is T t) yield return t;
            }
        }

        #endregion

        #region Lifecycle

        static bool Live(GameObject g) => suppress == 0 && !g.destroyed && g.OwnerScene is SceneData s && s.live;

        static void ForEachBehaviour<T>(Action<T> action) where T : Behaviour
        {
            foreach (var g in AllObjects())
            {
                foreach (var c in g.components.ToList())
                    if (c is T b && b.m_Enabled && b.started && g.activeInHierarchy) action(b);
            }
        }

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (var g in AllObjects())
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (var c in g.components.ToList())
                    {
                        if (c is Behaviour b && b.awoken && b.m_Enabled && !b.started && g.activeInHierarchy)
                        {
                            b.started = true;
                            again = true;
                            Call(b, "Start");
                        }
                    }
                }
            }
        }

        static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToList())
            {
                if (!(c is Behaviour b) || !g.activeInHierarchy) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.m_Enabled && !b.enableSent && g.activeInHierarchy)
                {
                    b.enableSent = true;
                    Call(b, "OnEnable");
                }
            }
            foreach (var t in g.transform.children.ToList())
                if (t.gameObject.activeSelfValue) Activate(t.gameObject);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToList())
            {
                if (c is Behaviour b && b.enableSent)
                {
                    b.enableSent = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour m) StopCoroutines(m, null);
            }
            foreach (var t in g.transform.children.ToList())
                if (t.gameObject.activeSelfValue) Deactivate(t.gameObject);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (!Live(g)) return;
            if (nowActive) Activate(g);
            else Deactivate(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.gameObject) || !b.gameObject.activeInHierarchy || !b.awoken) return;
            if (b.m_Enabled && !b.enableSent)
            {
                b.enableSent = true;
                Call(b, "OnEnable");
            }
            else if (!b.m_Enabled && b.enableSent)
            {
                b.enableSent = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && Live(c.gameObject) && c.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.m_Enabled && !b.enableSent)
                {
                    b.enableSent = true;
                    Call(b, "OnEnable");
                }
            }
        }

        /// <summary>A scene's root object goes with its scene: its scripts are disabled first.</summary>
        static void DestroyRoot(GameObject g)
        {
            if (g.activeInHierarchy && Live(g)) Deactivate(g);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        #endregion

        #region Messages, Invoke and coroutines

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message by name, private ones too; a script's exception is reported.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return null;
            return Invoke(target, m, args);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(target, args.Length == 0 ? null : args);
                if (result is IEnumerator routine && m.Name == "Start" && target is MonoBehaviour mb)
                    StartCoroutine(mb, routine, null);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException?.GetType().Name + ": " + e.InnerException?.Message + " (" + target.GetType().Name + "." + m.Name + ")\n" + e.InnerException?.StackTrace);
                return null;
            }
        }

        internal static void Report(string error) => Output.WriteLine("error: " + error);

        internal static void SendMessage(GameObject g, string name, object value)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour)
                {
                    // A message with no receiving method is silently skipped here. Unity's
                    // SendMessage, with its default RequireReceiver option, logs an error when
                    // nothing receives it.
                    if (value != null && FindMethod(c.GetType(), name, 1) != null) Call(c, name, value);
                    else Call(c, name);
                }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = gameTime + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(e => e.owner == (object)owner);

        static void RunInvokes()
        {
            foreach (var e in invokes.OrderBy(e => e.due).ToList())
            {
                if (!invokes.Contains(e)) continue;
                if (e.due > gameTime + 1e-6) continue;
                if (e.rate > 0) e.due += e.rate;
                else invokes.Remove(e);
                Call(e.owner, e.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { routine = routine, owner = owner, methodName = name };
            if (routine == null) return c;
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && (name == null || c.methodName == name)).ToList())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        static void Resume(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")\n" + e.StackTrace);
                more = false;
            }
            if (!more || c.stopped)
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeAt = c.routine.Current is WaitForSeconds w ? gameTime + w.seconds : gameTime;
            c.resumeFrame = frameCount + 1;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || !coroutines.Contains(c)) continue;
                if (frameCount >= c.resumeFrame && gameTime + 1e-6 >= c.resumeAt) Resume(c);
            }
        }

        #endregion

        #region Serializer

        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Type[] EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        /// <summary>The fields Unity's serializer keeps: public or [SerializeField], not static,
        /// readonly or [NonSerialized], declared below the engine's own base classes.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && !EngineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(InstanceFields))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false);

        /// <summary>Fills null strings, arrays, lists and [Serializable] groups, as Unity's serializer
        /// does; object references stay null.</summary>
        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                    else if (IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
                    else continue;
                    f.SetValue(target, v);
                }
                if (IsSerializableClass(t)) FillSerialized(v, depth + 1);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return copy;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) list.Add(CopyValue(item, map, depth));
                return list;
            }
            if (IsSerializableClass(t) && depth < 8)
            {
                var copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                var v = f.GetValue(from);
                // A plain class Unity's serializer skips keeps the copy's own new value, as in Unity.
                if (v != null && !IsSerializedType(v.GetType())) continue;
                f.SetValue(to, CopyValue(v, map, depth));
            }
        }

        static bool IsSerializedType(Type t) =>
            t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

        static GameObject CloneObject(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = original.tag;
            copy.activeSelfValue = original.activeSelfValue;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                if (c is Behaviour b) ((Behaviour)cc).m_Enabled = b.m_Enabled;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in original.transform.children)
            {
                var cc = CloneObject(child.gameObject, map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Deep-copies the object's hierarchy into the loaded scene; references that point
        /// inside the original point at the copy.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            suppress++;
            try
            {
                copy = CloneObject(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = rotation ?? source.transform.rotation;
                copy.transform.localScale = source.transform.lossyScale;
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, pair.Value, map, 0);
            }
            finally { suppress--; }
            if (copy.activeSelfValue && Live(copy)) Activate(copy);
            return (T)map[original];
        }

        #endregion

        #region Physics

        static void PhysicsStep()
        {
            var objects = AllObjects().Where(g => g.activeInHierarchy).ToList();
            // Non-kinematic bodies move only by their velocity. There is no gravity, drag or
            // collision response, all of which Unity's physics applies.
            foreach (var g in objects)
                foreach (var rb in g.GetComponents<Rigidbody>())
                    if (!rb.isKinematic) g.transform.position += rb.velocity * Time.fixedDeltaTime;

            var colliders = objects.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            var bounds = colliders.Select(c => c.WorldBounds()).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // Unity raises trigger events only when at least one of the two objects has a
                    // Rigidbody, and it tests true collider shapes. This stub needs no Rigidbody,
                    // compares world bounding boxes, and never sends OnTriggerStay.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var body = a.GetComponentInParent<Rigidbody>();
                    if (body != null && body == b.GetComponentInParent<Rigidbody>()) continue;
                    if (!bounds[i].Overlaps(bounds[j])) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            var byId = colliders.ToDictionary(c => c.id);
            var exited = touching.Where(k => !now.Contains(k) && byId.ContainsKey(k.Item1) && byId.ContainsKey(k.Item2))
                .Select(k => (byId[k.Item1], byId[k.Item2])).ToList();
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered) { TriggerMessage(a, b, "OnTriggerEnter"); TriggerMessage(b, a, "OnTriggerEnter"); }
            foreach (var (a, b) in exited) { TriggerMessage(a, b, "OnTriggerExit"); TriggerMessage(b, a, "OnTriggerExit"); }
        }

        /// <summary>Trigger messages reach every script on the object, enabled or not, as in Unity.</summary>
        static void TriggerMessage(Collider self, Collider other, string message)
        {
            if (!self.gameObject.activeInHierarchy) return;
            foreach (var c in self.gameObject.components.ToList())
                if (c is MonoBehaviour) Call(c, message, other);
        }

        #endregion
    }
}
