// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), in plain C#. The frame loop and the life cycle are in Driver.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        public string name { get; set; }

        public int GetInstanceID() => id;
        public override string ToString() => name;

        // A destroyed object compares equal to null, as in Unity.
        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static GameObject Instantiate(GameObject original, Transform parent) => Driver.Clone(original, parent, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Driver.Clone(original, null, position);
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Driver.Destroy(obj, t);
        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() =>
            Driver.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dying; // destroyed at the end of this frame
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Driver.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Driver.Enable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            components.Add(c);
            if (activeInHierarchy)
                Driver.Enable(c);
            return c;
        }

        // Calls the method, of any access, on every script of the object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Unlike Unity, which sends no messages to inactive objects, this also reaches the
            // scripts of an inactive object.
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = Driver.Method(script.GetType(), methodName);
                if (method == null)
                    continue;
                received = true;
                Driver.Call(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine($"SendMessage {methodName} has no receiver! ({name})");
        }

        /// <summary>
        /// Matches the exact name only; Unity treats a name containing '/' as a path through the
        /// hierarchy, but here a path such as Canvas/TextMeter finds nothing.
        /// </summary>
        public static GameObject Find(string name) => Driver.Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Driver.Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual void OnEnabled() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Driver.Schedule(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Driver.Schedule(this, methodName, time, repeatRate);
        public static void print(object message) => Debug.Log(message);
        /// <summary>
        /// Becoming active only awakens the script, once. No OnEnable or OnDisable is ever called,
        /// and enabled is a plain field, whereas Unity calls both when activation or enabled
        /// changes.
        /// </summary>
        internal override void OnEnabled() => Driver.Awake(this);
    }

    // Position is the parent's position plus localPosition: the parents' rotation and scale are ignored.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 keep = position;
                SetParent(value);
                position = keep;
            }
        }

        internal void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT is null ? value : value - parentT.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// Adds straight to localPosition; Unity's Translate moves along the object's own axes by
        /// default.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethod : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds nothing extra, unlike Unity, which also adds
        /// the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
