// Stand-in for the Unity engine's parts that the scripts use (UnityEngine: Animator, AudioSource,
// ParticleSystem, Renderer, Material, Sprite, AudioClip, Canvas, Rigidbody, Collider, Collision,
// Physics, LayerMask, Input, Screen, Application, PlayerPrefs, Debug, AndroidJavaClass/Object).
// Sound, particles and Java calls print what they would do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class State
        {
            public string name, next;
            public float length;
            public List<(float at, string method)> events = new List<(float, string)>();
        }

        List<State> states = new List<State>();
        State current;
        float time;
        float[] weights = { 1, 1, 1, 1, 1, 1, 1, 1 };

        // The stand-in's own: a state of the controller asset, written "Name(length -> Next, Method@time)".
        public void AddState(string spec)
        {
            var state = new State { name = spec.Split('(')[0] };
            string[] parts = spec.Contains('(') ? spec.Substring(spec.IndexOf('(') + 1).TrimEnd(')').Split(',') : new string[0];
            foreach (string part in parts.Select(p => p.Trim()))
            {
                string[] at = part.Split('@'), next = part.Split("->");
                if (at.Length > 1)
                    state.events.Add((float.Parse(at[1], CultureInfo.InvariantCulture), at[0]));
                else
                {
                    state.length = float.Parse(next[0], CultureInfo.InvariantCulture);
                    state.next = next.Length > 1 ? next[1].Trim() : null;
                }
            }
            states.Add(state);
        }

        // The stand-in's own, for the host: the state playing now.
        public string currentState => current?.name;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (current?.name == stateName && float.IsNegativeInfinity(normalizedTime))
                return;
            // An unknown name still becomes the current state here, as a bare state with no
            // length, events or next. Unity warns and keeps its state.
            current = states.FirstOrDefault(s => s.name == stateName) ?? new State { name = stateName };
            time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * current.length;
        }

        /// <summary>
        /// This switches at once from normalized time 0, with no blend over the given duration as
        /// in Unity.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1) => Play(stateName, layer, 0);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(current?.name);
        public float GetLayerWeight(int layerIndex) => weights[layerIndex];
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;

        internal override void OnEnabled()
        {
            current = states.FirstOrDefault();
            time = 0;
        }

        // Sends the events that fall in this frame, then moves on to the next state at the end.
        internal void Advance(float dt)
        {
            State state = current;
            if (state == null)
                return;
            float from = time;
            time += dt;
            foreach (var e in state.events)
                if (e.at >= from && e.at < time && gameObject.activeInHierarchy)
                    gameObject.SendMessage(e.method);
            if (current == state && state.next != null && time >= state.length)
                Play(state.next, 0, 0);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        public AnimatorStateInfo(string name) { this.name = name; }
        public bool IsName(string name) => this.name == name;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Canvas : Behaviour { }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        bool playing;

        /// <summary>
        /// This stays true until Stop, because no clip ever ends here; in Unity it turns false when
        /// a clip that does not loop finishes.
        /// </summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;

        public void Play()
        {
            playing = true;
            Console.WriteLine($"♪ {gameObject.name}: {clip?.name}");
        }

        public void Stop() => playing = false;

        internal override void OnEnabled()
        {
            if (playOnAwake)
                Play();
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"✦ {gameObject.name}");
    }

    public class Renderer : Component
    {
        public Material material;
        /// <summary>
        /// This is true whenever the object is active, whatever any camera sees. In Unity it
        /// depends on the renderer being in some camera's view.
        /// </summary>
        public bool isVisible => gameObject.activeInHierarchy;
    }

    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation;
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        /// <summary>
        /// Only each collider's transform position is tested against the radius, not its shape as
        /// in Unity, so a large collider whose centre lies outside the sphere is missed.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Driver.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Driver.keys.Contains(key);
        public static Vector3 mousePosition => Driver.mouse;
    }

    public static class Screen
    {
        public static int width => 480;
        public static int height => 800;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Driver.QuitRequested = true;
    }

    // Kept in a text file of key=value lines: $PLAYERPREFS, else playerprefs.txt.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> data;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, string> Data => data ??= !File.Exists(Path) ? new Dictionary<string, string>()
            : File.ReadLines(Path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value.ToString();
        public static void SetString(string key, string value) => Data[key] = value;
        /// <summary>
        /// Only Save writes the file here; Unity also writes prefs when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(Path, Data.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // No Java VM here: every call into Java prints itself and throws.
    public class AndroidJavaObject : IDisposable
    {
        readonly string javaName;

        public AndroidJavaObject(string className) { javaName = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(javaName + "." + fieldName);

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine($"Java {javaName}.{methodName}({string.Join(", ", args)}): no Java VM");
            throw new InvalidOperationException("no Java VM");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
