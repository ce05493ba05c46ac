// Stand-in for Unity's player loop (not a Unity type): lifecycle messages, frames, coroutines, Invoke, Destroy,
// scene loading, Fill of serialized fields (existing components first, else blank children) and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static List<GameObject> created;
        internal static string activeScene = "";
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();
        static int defer;
        static long tick;
        static bool inFrame, loading;
        static string pendingScene;

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        public static void Run(float seconds)
        {
            // Time moves only in whole frames of Time.frameLength, so Run(0.5f) with a frame
            // length of 0.02 rounds 25 to 25 steps; Unity's frame times vary from frame to frame.
            for (int i = (int)Math.Round(seconds / Time.frameLength); i > 0; i--) Step();
        }

        public static void Step()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Time.m_Delta = Time.frameLength * Time.timeScale;
                Time.m_Time += Time.m_Delta;
                Time.m_Unscaled += Time.frameLength;
                RunStarts();
                while (Time.fixedDeltaTime > 0f && Time.m_FixedTime + Time.fixedDeltaTime <= Time.m_Time + 1e-6)
                {
                    Time.m_FixedTime += Time.fixedDeltaTime;
                    Time.inFixed = true;
                    Phase("FixedUpdate");
                    Physics2D.Step();
                    Resume(typeof(WaitForFixedUpdate));
                    Time.inFixed = false;
                }
                RunStarts();
                Phase("Update");
                Resume(null);
                foreach (Invocation i in invokes.ToArray())
                {
                    if (i.frame >= Time.frameCount || Time.m_Time < i.at || !invokes.Remove(i) || i.owner == null) continue;
                    CallMethod(i.owner, i.method);
                }
                Phase("LateUpdate");
                Renderer.CheckVisibility();
                Resume(typeof(WaitForEndOfFrame));
                Input.EndFrame();
                for (int n = 0; n < 10 && doomed.Any(d => d.at <= Time.m_Time); n++)
                {
                    var due = doomed.Where(d => d.at <= Time.m_Time).ToList();
                    doomed.RemoveAll(d => d.at <= Time.m_Time);
                    foreach (var d in due) Kill(d.obj);
                }
                objects.RemoveAll(g => g.dead);
            }
            finally
            {
                inFrame = false;
                Time.inFixed = false;
            }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        // Destroys every object (with OnDisable/OnDestroy, and those that these make), restarts the clock and input, reloads
        // PlayerPrefs from GAME_DATA_DIR, forgets loaded resources, reseeds Random and drops a purchase marked to be paid;
        // registered scene builders stay.
        public static void Reset()
        {
            while (objects.Any(g => !g.dead && g.transform.parent == null))
                foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingScene = null;
            activeScene = "";
            Time.frameCount = 0;
            Time.m_Time = Time.m_Unscaled = Time.m_FixedTime = 0;
            Time.timeScale = 1f;
            Time.m_Delta = 0f;
            Time.fixedDeltaTime = Time.frameLength;
            Input.Reset();
            Physics2D.contacts.Clear();
            Resources.cache.Clear();
            PlayerPrefs.Load();
            Random.Seed(1);
            Purchasing.UnityPurchasing.payNext = false;
        }

        public static void SendApplicationFocus(bool focus) => Broadcast("OnApplicationFocus", focus);
        public static void SendApplicationPause(bool pause) => Broadcast("OnApplicationPause", pause);
        public static void SendApplicationQuit() => Broadcast("OnApplicationQuit");

        static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject g in objects.ToArray()) SendAll(g, message, args);
        }

        // Scene loads asked for during a frame or a scene load happen at the end of the (next) frame, as Unity loads on
        // the next frame; outside a frame (host, tests) at once. Every root object not marked DontDestroyOnLoad goes first.
        internal static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            if (inFrame || loading)
            {
                pendingScene = name;
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (!g.dead && g.transform.parent == null && !g.keep && !g.template) Kill(g);
            objects.RemoveAll(g => g.dead);
            activeScene = name;
            created = new List<GameObject>();
            loading = true;
            defer++;
            try
            {
                builder();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            List<GameObject> made = created;
            created = null;
            foreach (GameObject g in made) if (!g.dead) FillFields(g, 0);
            defer--;
            try
            {
                foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Sync(g);
            }
            finally
            {
                loading = false;
            }
        }

        internal static void Sync(GameObject go)
        {
            if (defer > 0 || go.dead) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) Sync(b);
            foreach (Transform t in go.transform.children.ToArray()) Sync(t.gameObject);
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (defer > 0 || b.dead) return;
            if (!b.awoken && b.go.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool on = b.go.activeInHierarchy && b.m_Enabled && !b.dead;
            if (on && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!on && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (!b.go.activeInHierarchy) StopCoroutines(b, c => true);
        }

        static bool Dying(GameObject g) => g.dying || (g.transform.parent != null && Dying(g.transform.parent.gameObject));

        static List<MonoBehaviour> Behaviours(bool started)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (!g.dead && g.activeInHierarchy && !Dying(g))
                    foreach (Component c in g.components) if (c is MonoBehaviour b && b.live && b.started == started) list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            for (List<MonoBehaviour> list; (list = Behaviours(false)).Count > 0;)
                foreach (MonoBehaviour b in list)
                {
                    if (b.started || !b.live) continue;
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true)) if (b.live && !b.go.dying) Send(b, message);
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(all).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethod);
            return methods[(type, name, argc)] = m;
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // Unity message: silent when the component has no such method; an IEnumerator result runs as a coroutine.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            // Any message that returns an IEnumerator becomes a coroutine here, while Unity
            // rejects an Update, LateUpdate or FixedUpdate coroutine with a script error.
            if (m != null && !b.dead && Call(m, b, args) is IEnumerator e) StartCoroutine(b, e, null);
        }

        internal static void SendAll(GameObject g, string message, params object[] args)
        {
            if (g.dead || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b) Send(b, message, args);
        }

        internal static object CallMethod(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m != null) return Call(m, b, null);
            Debug.LogError("Trying to call method: " + b.GetType().Name + "." + name + " couldn't be called.");
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
        {
            if (routine == null || b.dead) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, method = method };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour b, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines) if ((object)c.owner == b && which(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner == null) break;
                IEnumerator e = c.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception x)
                {
                    Debug.LogException(x);
                    break;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) break;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.frame = Time.frameCount;
                c.stamp = tick;
                if (y is WaitForSeconds w) c.until = Time.m_Time + w.seconds;
                return;
            }
            c.done = true;
        }

        // Resumes the coroutines that wait on `kind` (WaitForFixedUpdate, WaitForEndOfFrame), or with null every
        // other wait, from the frame after the yield on.
        static void Resume(Type kind)
        {
            long now = ++tick;
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.stamp >= now) continue;
                object w = c.wait;
                bool ready = kind != null ? w?.GetType() == kind
                    : w is WaitForEndOfFrame || w is WaitForFixedUpdate || c.frame >= Time.frameCount ? false
                    : w is WaitForSeconds ? Time.m_Time >= c.until
                    : w is Coroutine co ? co.done
                    : !(w is AsyncOperation op) || op.isDone;
                if (ready) Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (obj is GameObject g && t <= 0f) g.dying = true;
            doomed.Add((obj, Time.m_Time + t));
        }

        static void Kill(Object o)
        {
            bool isObject = o is GameObject;
            // A Transform is passed over silently here, while Unity refuses with an error to
            // destroy a transform component.
            if (o.dead || o is Transform) return;
            if (!isObject && !(o is Component))
            {
                o.dead = true;
                return;
            }
            List<Component> comps = isObject ? ((GameObject)o).GetComponentsInChildren<Component>(true).ToList() : new List<Component> { (Component)o };
            foreach (Component c in comps)
                if (c is MonoBehaviour b && b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
            foreach (Component c in comps) if (c is Renderer r) r.Hide();
            foreach (Component c in comps)
                if (c is MonoBehaviour b)
                {
                    if (b.awoken) Send(b, "OnDestroy");
                    StopCoroutines(b, r => true);
                }
            if (isObject) ((GameObject)o).transform.parent?.children.Remove(comps[0].transform);
            else comps[0].go.components.Remove(comps[0]);
            foreach (Component c in comps)
            {
                c.dead = true;
                if (isObject) c.go.dead = true;
            }
        }

        public static void Fill(GameObject go)
        {
            List<GameObject> saved = created;
            created = null;
            defer++;
            try
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) FillFields(t.gameObject, 0);
            }
            finally
            {
                defer--;
                created = saved;
            }
            Sync(go);
        }

        // A null field of a component type (or an array or list of one) gets an existing component (see Existing), else,
        // as a GameObject or Transform field always, a new blank child carrying that type.
        static void FillFields(GameObject go, int depth)
        {
            // Unity builds nothing for empty fields: a missing reference stays null and a
            // serialized array or list arrives empty, while here each such null field is filled,
            // and an array or list gets one element.
            foreach (Component c in go.components.ToArray())
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    if (!Serialized(f) || f.GetValue(c) != null) continue;
                    Type t = f.FieldType, e = t.IsArray ? t.GetElementType()
                        : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
                    if (e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e)) continue;
                    object v = Existing(c, e);
                    GameObject child = null;
                    if (v == null)
                    {
                        if (e.IsAbstract) continue;
                        child = new GameObject(f.Name);
                        child.transform.SetParent(go.transform, false);
                        v = e == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(e) ? child.transform : child.Add(e);
                    }
                    if (t.IsArray)
                    {
                        Array a = Array.CreateInstance(e, 1);
                        a.SetValue(v, 0);
                        v = a;
                    }
                    else if (t != e)
                    {
                        var l = (IList)Activator.CreateInstance(t);
                        l.Add(v);
                        v = l;
                    }
                    f.SetValue(c, v);
                    // New children are filled in turn only while depth is below 2, so blank
                    // children reach at most three levels below go, and the deepest keep their own
                    // null fields.
                    if (child != null && depth < 2) FillFields(child, depth + 1);
                }
        }

        // A component of type e for a field of c: on c's object, below it, then on each parent and below; for a game type
        // then a live one in the scene. Never c itself or one that another field of c holds; none for a Transform.
        static Component Existing(Component c, Type e)
        {
            if (!typeof(Component).IsAssignableFrom(e) || typeof(Transform).IsAssignableFrom(e)) return null;
            Func<Object, bool> free = x => e.IsInstanceOfType(x) && x != c && !Fields(c.GetType()).Any(f => ReferenceEquals(f.GetValue(c), x));
            for (Transform p = c.transform; p != null; p = p.parent)
                if (p.gameObject.GetComponentsInChildren<Component>(true).FirstOrDefault(free) is Component found) return found;
            return e.Assembly == typeof(Object).Assembly ? null : (Component)Object.FindObjectsOfType(e).FirstOrDefault(free);
        }

        // Instance fields of a type and its bases, less those of the engine's own Object/Component/... bases.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }

        // Unity's serialization rule: public or [SerializeField], not [NonSerialized], readonly, a delegate or a dictionary.
        internal static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(IDictionary).IsAssignableFrom(f.FieldType);

        // Game scripts copy their serialized fields, the stand-ins' own components all their state (as Unity's native
        // components do); arrays, lists and [Serializable] objects are copied deep, references into the cloned
        // hierarchy point at the clone, and delegates (runtime listeners) are not copied.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var o = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, o, map);
                o.name = original.name + "(Clone)";
                return o;
            }
            GameObject root;
            defer++;
            try
            {
                root = CloneTree(src, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c)
                    {
                        CopyFields(c, pair.Value, map);
                        if (c is Behaviour b) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
                    }
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation;
                }
            }
            finally
            {
                defer--;
            }
            Sync(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { active = src.active, layer = src.layer, tag = src.tag };
            Transform s = src.transform, t = go.transform;
            map[src] = go;
            map[s] = t;
            t.m_Position = s.m_Position;
            t.m_Rotation = s.m_Rotation;
            t.m_Scale = s.m_Scale;
            foreach (Component c in src.components.Skip(1)) map[c] = go.Add(c.GetType(), false);
            foreach (Transform child in s.children) CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (f.DeclaringType.Assembly != typeof(Object).Assembly && !Serialized(f)) continue;
                object v = Copy(f.GetValue(src), map);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object m)) return m;
            if (v is Object) return v;
            if (v is Delegate) return Skip;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++)
                    if (Copy(a.GetValue(i), map) is var e && e != Skip) n.SetValue(e, i);
                return n;
            }
            bool list = v is IList && t.IsGenericType, dict = v is IDictionary && t.IsGenericType;
            if (!list && !dict && t.Assembly != typeof(Object).Assembly && (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly)) return v;
            object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // The map keeps shared and cyclic references shared in the copy, and a null field
            // stays null; Unity's serializer, without [SerializeReference], gives each field its
            // own copy and turns a null serializable field into a new instance.
            map[v] = o;
            if (list)
            {
                foreach (object e in (IList)v) if (Copy(e, map) is var x && x != Skip) ((IList)o).Add(x);
            }
            else if (dict)
            {
                foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)o)[e.Key] = Copy(e.Value, map);
            }
            else CopyFields(v, o, map);
            return o;
        }
    }
}
