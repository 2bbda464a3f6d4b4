// Stand-in for Unity's engine parts that the game's scripts call (time, input, preferences, log,
// scenes, screen, resources, animation, audio, physics, cameras, terrain, GUI, UI and navigation):
// they keep their state and do the plain maths, with no rendering, sound or device. Written from
// the scripts' use; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
        public static float timeSinceLevelLoad => (float)Host.levelTime;
        public static float realtimeSinceStartup => (float)Host.realTime;
    }

    /// <summary>
    /// Only two keys, and their numbers differ from Unity's KeyCode values, so casting ints to or
    /// from KeyCode gives other keys.
    /// </summary>
    public enum KeyCode { Escape, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        internal static void Clear() { keysUp.Clear(); touches = new Touch[0]; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the life of the process; Unity writes PlayerPrefs to
        /// disk, so they survive a restart there but not here.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void LogError(object message) => Log(message);
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Application
    {
        /// <summary>
        /// Only logs and raises a flag; the process keeps running, whereas Unity closes a built
        /// player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitCalled = true; }
        public static void LoadLevel(string name) => Host.LoadScene(name);
        /// <summary>
        /// The scene loads at once, before the call returns; Unity loads it over later frames, and
        /// this AsyncOperation carries no progress or completion state.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { Host.LoadScene(name); return new AsyncOperation(); }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Handheld activity indicator style " + style);
        public static void StartActivityIndicator() => Debug.Log("Handheld activity indicator started");
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>A Texture when a file of that name lies in the Resources folder beside the game.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Only files straight in that folder count, and any file yields a Texture; Unity also
            // finds assets by a slash path under Resources and returns the asset's own type.
            bool found = Directory.Exists(dir) && Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == path);
            return found ? new Texture { name = path } : null;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture { get; set; }
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Behaviour
    {
        Material own;
        internal bool visible;
        public Material material { get => own ?? (own = new Material()); set => own = value; }
    }

    /// <summary>No clip data: a clip plays until another is played or Stop is called.</summary>
    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Returns true for any name; Unity returns false when the component holds no clip of that
        /// name.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation, float fadeLength = 0.3f) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
        public void Stop() => playing = null;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip played, for the host to read back.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop, as no clip length ends it; in Unity a finished clip
        /// clears it.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity = true;
        /// <summary>
        /// The position is ignored, so no spin results, and with no mass the force acts as
        /// acceleration in Move; Unity applies torque about the centre of mass and divides by mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
        internal void Move(float dt)
        {
            velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force) * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>Axis-aligned: world position plus center, size times scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal (Vector3, Vector3) Box()
        {
            Vector3 c = transform.position + center, s = Vector3.Scale(size, transform.lossyScale);
            var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            return (c - h, c + h);
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision(Collider other) { collider = other; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled BoxCollider of an active object in front of the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider b in Host.Enabled<BoxCollider>())
            {
                var (min, max) = b.Box();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) near = float.PositiveInfinity; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near <= best)
                {
                    best = near;
                    hit = new RaycastHit { collider = b };
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float farClipPlane = 1000;

        /// <summary>Perspective ray through a screen point (y from the bottom).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (2 * pos.x / Screen.width - 1) * t * Screen.width / Screen.height, y = (2 * pos.y / Screen.height - 1) * t;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        internal bool Sees(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return d.magnitude <= farClipPlane && Vector3.Angle(transform.forward, d) <= fieldOfView / 2;
        }
    }

    /// <summary>A flat terrain at its object's height.</summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => Host.Enabled<Terrain>().FirstOrDefault();
        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>True when this frame's click lands in the rect, as mapped by GUI.matrix.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (!Input.GetKeyUp(KeyCode.Mouse0)) return false;
            Vector3 c = Input.mousePosition, p = matrix.inverse.MultiplyPoint3x4(new Vector3(c.x, Screen.height - c.y, 0));
            return position.Contains(p);
        }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
            GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one) *
                         Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class TextMesh : Component { public string text; }

    /// <summary>
    /// Derives from Component, not from Transform as in Unity, so it sits beside the object's plain
    /// Transform instead of replacing it.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Button : MonoBehaviour { public bool interactable = true; }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination, facing its way, and stops at stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        internal void Move(float dt)
        {
            if (target is not Vector3 t) return;
            Vector3 d = t - transform.position;
            if (d.magnitude <= stoppingDistance) return;
            transform.rotation = Quaternion.LookRotation(d);
            transform.position = Vector3.MoveTowards(transform.position, t, Math.Min(speed * dt, d.magnitude - stoppingDistance));
        }
    }
}
