// The engine stand-in's own driver, in place of the Unity player loop: it loads the scene (Awake, then
// the [RuntimeInitializeOnLoadMethod] methods), steps frames (Start, Update, animators, LateUpdate,
// Invoke calls, destroys), takes the host's input, copies objects for Instantiate and resets all
// for tests. An exception in a script callback is printed and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Driver
    {
        public const float frame = 1f / 60;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static double now;
        static bool loaded;
        public static bool QuitRequested { get; internal set; }
        public static Vector3 mouse;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<object> awoken = new HashSet<object>(ReferenceEqualityComparer.Instance);
        static readonly HashSet<object> started = new HashSet<object>(ReferenceEqualityComparer.Instance);
        static readonly List<(MonoBehaviour target, string method, double due, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live => objects.Where(g => !g.dying);

        internal static void Register(GameObject g) => objects.Add(g);

        public static void Load(Assembly scripts)
        {
            loaded = true;
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToArray())
                Enable(g);
            foreach (MethodInfo m in scripts.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethod)))
                    Call(null, m, null);
        }

        // A key press, seen in the next frame.
        public static void Key(KeyCode key) => nextKeys.Add(key);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                (keys, nextKeys) = (nextKeys, new HashSet<KeyCode>());
                MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
                foreach (MonoBehaviour s in scripts)
                    if (Runs(s) && started.Add(s))
                        Call(s, "Start");
                foreach (MonoBehaviour s in scripts)
                    if (Runs(s))
                        Call(s, "Update");
                foreach (Animator a in Object.FindObjectsOfType<Animator>())
                    if (a.enabled)
                        a.Advance(frame);
                foreach (MonoBehaviour s in scripts)
                    if (Runs(s))
                        Call(s, "LateUpdate");
                foreach (var call in invokes.Where(v => v.due <= now + frame / 2).ToList())
                {
                    invokes.Remove(call);
                    if (!call.target)
                        continue;
                    if (call.repeat >= 0)
                        invokes.Add((call.target, call.method, call.due + call.repeat, call.repeat));
                    Call(call.target, call.method);
                }
                foreach (var d in destroys.Where(v => v.due <= now + frame / 2).ToList())
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }
                now += frame;
            }
        }

        static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

        internal static void Schedule(MonoBehaviour target, string method, float time, float repeat) => invokes.Add((target, method, now + time, repeat));

        internal static void Awake(MonoBehaviour script)
        {
            if (awoken.Add(script))
                Call(script, "Awake");
        }

        // The object and its active children become active in the hierarchy.
        internal static void Enable(GameObject g)
        {
            if (!loaded || !g.activeInHierarchy)
                return;
            foreach (Component c in g.components.ToArray())
                c.OnEnabled();
            foreach (Transform child in g.transform)
                Enable(child.gameObject);
        }

        internal static void Enable(Component c)
        {
            if (loaded)
                c.OnEnabled();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(Members).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m != null)
                Call(target, m, null);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Exception x = e.InnerException ?? e;
                Console.WriteLine($"{x.GetType().Name}: {x.Message} ({m.DeclaringType.Name}.{m.Name})");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj)
                return;
            // A GameObject destroyed with no delay is marked dying at once, with its children, so
            // GameObject.Find and FindObjectsOfType stop seeing it within the same frame; Unity
            // keeps it findable until the deferred destroy at the end of the frame.
            if (t <= 0 && obj is GameObject g)
                MarkDying(g);
            destroys.Add((obj, now + t));
        }

        static void MarkDying(GameObject g)
        {
            g.dying = true;
            foreach (Transform child in g.transform)
                MarkDying(child.gameObject);
        }

        static void Kill(Object obj)
        {
            if (!obj)
                return;
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            g.transform.SetParent(null);
            var parts = new List<Object>();
            Collect(g, parts);
            foreach (Object o in parts)
            {
                o.destroyed = true;
                if (o is GameObject x)
                    objects.Remove(x);
            }
        }

        static void Collect(GameObject g, List<Object> parts)
        {
            parts.Add(g);
            parts.AddRange(g.components);
            foreach (Transform child in g.transform.children)
                Collect(child.gameObject, parts);
        }

        // Instantiate: copies the hierarchy field by field; references into it point to the copies.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var parts = new List<Object>();
            Collect(original, parts);
            foreach (Object o in parts)
                map[o] = RuntimeHelpers.GetUninitializedObject(o.GetType());
            foreach (Object o in parts)
            {
                CopyFields(o, map[o], map);
                ((Object)map[o]).id = ++Object.lastId;
            }
            var copy = (GameObject)map[original];
            copy.name = original.name + "(Clone)";
            copy.transform.parentT = null;
            copy.transform.SetParent(parent);
            if (position.HasValue)
                copy.transform.position = position.Value;
            foreach (Object o in parts)
                if (map[o] is GameObject g)
                    objects.Add(g);
            Enable(copy);
            return copy;
        }

        /// <summary>
        /// Copies every instance field, private and non-serialized ones too, into objects made
        /// without running constructors or field initializers. Unity's Instantiate copies only
        /// serialized fields and leaves the rest at their initial values.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out object c) ? c : v;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                    n.SetValue(Map(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l)
                    n.Add(Map(x, map));
                return n;
            }
            Type type = v.GetType();
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object n = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        // For tests: forget every object, call and save read; the scripts' static fields get their first values again.
        public static void Reset(Assembly scripts, int seed)
        {
            loaded = false;
            QuitRequested = false;
            now = 0;
            objects.Clear();
            awoken.Clear();
            started.Clear();
            invokes.Clear();
            destroys.Clear();
            keys.Clear();
            nextKeys.Clear();
            Layers.Clear();
            PlayerPrefs.data = null;
            Random.rng = new System.Random(seed);
            var none = new Dictionary<object, object>();
            foreach (FieldInfo f in scripts.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsLiteral))
            {
                if (!firstValues.ContainsKey(f))
                    firstValues[f] = Map(f.GetValue(null), none);
                f.SetValue(null, Map(firstValues[f], none));
            }
        }
    }
}
