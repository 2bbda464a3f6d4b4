// Stand-in for the Unity player loop: the host side that a real engine hides. It steps frames in
// Unity's order, loads scenes through registered builders, and lets the example and tests reset
// the world and feed input. Not Unity API and not Unity's code; see shared DESIGN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> queued = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double time, levelTime, realTime;
        internal static int frame;
        internal static string sceneToLoad;

        /// <summary>Every line the game logged since the last Reset.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitCalled { get; internal set; }
        public static string SceneName { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Empties the world: objects, preferences, time, input, the ad bridge.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); doomed.Clear(); timers.Clear(); routines.Clear(); queued.Clear(); touching.Clear(); Log.Clear();
            time = levelTime = realTime = 0; frame = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
            sceneToLoad = SceneName = null; QuitCalled = false;
            PlayerPrefs.DeleteAll(); Input.Clear(); GUI.matrix = Matrix4x4.identity;
            Random.rng = new System.Random(1);
        }

        /// <summary>The key counts as released in the next frame.</summary>
        public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);
        /// <summary>A mouse click at a screen point (y from the bottom), in the next frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.keysUp.Add(KeyCode.Mouse0);
        }
        /// <summary>The touches of the next frame.</summary>
        public static void Touches(params Touch[] touches) => Input.touches = touches;

        public static void LoadScene(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else sceneToLoad = name;
        }

        /// <summary>Steps frames for that long, or until the game has quit.</summary>
        public static void Run(float seconds)
        {
            // Frames are a fixed 0.02 s apart, so wait 1 runs 50 frames and wait 0.5 runs 25.
            // Unity's frames have no fixed length.
            for (int i = 0, n = (int)Math.Round(seconds / 0.02f); i < n && !QuitCalled; i++) Step();
        }

        public static void Step()
        {
            frame++;
            if (sceneToLoad != null)
            {
                SceneName = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
                levelTime = 0;
                Guard(scenes[SceneName]);
            }
            foreach (Action a in queued.ToList()) { queued.Remove(a); Guard(a); }

            // deltaTime is always 0.02 s scaled by timeScale. In Unity it follows the real frame
            // time.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime; levelTime += Time.deltaTime; realTime += 0.02;

            foreach (MonoBehaviour m in Live())
                if (!m.started) { m.started = true; Call(m, "Start"); }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame, and not at all while timeScale is 0. Unity runs
                // it on its own fixed step, zero or more times per frame.
                foreach (MonoBehaviour m in Live()) Call(m, "FixedUpdate");
                foreach (GameObject g in objects.ToList().Where(g => g.activeInHierarchy))
                {
                    g.GetComponent<Rigidbody>()?.Move(Time.deltaTime);
                    var agent = g.GetComponent<AI.NavMeshAgent>();
                    if (agent != null && agent.enabled) agent.Move(Time.deltaTime);
                }
            }
            Touch();
            foreach (MonoBehaviour m in Live()) if (m.started) Call(m, "Update");
            foreach (Timer t in timers.ToList().Where(t => t.due <= time + 1e-6))
            {
                if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                Call(t.owner, t.method);
            }
            foreach (Routine r in routines.ToList().Where(r => r.frame < frame && r.due <= time + 1e-6))
                if (routines.Contains(r) && !Advance(r)) routines.Remove(r);
            foreach (MonoBehaviour m in Live()) if (m.started) Call(m, "LateUpdate");
            foreach (MonoBehaviour m in Live()) if (m.started) Call(m, "OnGUI");
            Visibility();
            foreach (Object o in doomed.ToList()) Kill(o);
            doomed.Clear();
            Input.Clear();
        }

        /// <summary>Runs a call from the host app (as UnitySendMessage does) at the next frame.</summary>
        internal static void Later(Action action) => queued.Add(action);

        /// <summary>The enabled components of that type on active objects.</summary>
        internal static List<T> Enabled<T>() where T : Behaviour =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled).ToList();

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                    if (!m.destroyed && m.enabled && g.activeInHierarchy) yield return m;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Finds a message by name, public or private, as Unity does, and calls it.</summary>
        internal static object Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return null;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try { return m.Invoke(c, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            if (!m.woke) { m.woke = true; Call(m, "Awake"); }
            if (m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "OnEnable");
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToList())
                if (on) Wake(c);
                else if (c is MonoBehaviour m && m.woke && m.enabled) Call(m, "OnDisable");
            if (!on) routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Transform child in g.transform)
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void StopRoutines(Component owner) => routines.RemoveAll(r => r.owner == owner);

        static bool Advance(Routine r)
        {
            try { if (!r.body.MoveNext()) return false; }
            catch (Exception e) { LogException(e); return false; }
            r.frame = frame;
            // Only WaitForSeconds delays a coroutine. Any other yielded value, a yielded Coroutine
            // included, resumes it on the next frame, whereas Unity makes a yielded Coroutine wait
            // until that coroutine ends.
            r.due = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Kill(child.gameObject);
                bool on = g.activeInHierarchy;
                var all = g.components.ToList();
                foreach (var m in all.OfType<MonoBehaviour>()) if (on && m.woke && m.enabled) Call(m, "OnDisable");
                foreach (var m in all.OfType<MonoBehaviour>()) if (m.woke) Call(m, "OnDestroy");
                foreach (Component c in all) Forget(c);
                g.destroyed = true;
                objects.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m.woke)
                {
                    if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            StopRoutines(c);
            timers.RemoveAll(t => t.owner == c);
        }

        /// <summary>Copies the object, its children and its components' fields; references inside
        /// the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject src, Transform parent)
            {
                var g = new GameObject(src.name) { tag = src.tag, active = src.active };
                map[src] = g; map[src.transform] = g.transform;
                if (parent != null) g.transform.parent = parent;
                g.transform.localPosition = src.transform.localPosition;
                g.transform.localRotation = src.transform.localRotation;
                g.transform.localScale = src.transform.localScale;
                foreach (Component c in src.components.Skip(1))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    n.gameObject = g;
                    g.components.Add(n);
                    map[c] = n;
                }
                foreach (Transform child in src.transform) Copy(child.gameObject, g.transform);
                return g;
            }
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            object Remap(object v) => v is Object u && map.TryGetValue(u, out Object to) ? to : v;
            // Every instance field is copied, public or private, and arrays are copied one level
            // deep. Unity's Instantiate copies only serialized fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key);
                        if (v is Array a)
                        {
                            var b = (Array)a.Clone();
                            for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i)), i);
                            v = b;
                        }
                        f.SetValue(pair.Value, Remap(v));
                    }
            if (copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        /// <summary>Trigger and collision messages between enabled BoxColliders of active objects.</summary>
        static void Touch()
        {
            // Only enabled BoxColliders are tested, and no Rigidbody is needed for a trigger or
            // collision message. Unity tests every collider shape and sends these messages only
            // when at least one of the pair has a Rigidbody.
            var boxes = Enabled<BoxCollider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject) continue;
                    var (amin, amax) = a.Box();
                    var (bmin, bmax) = b.Box();
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    bool fresh = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (fresh) Both(a, b, "OnTriggerEnter");
                        Both(a, b, "OnTriggerStay");
                    }
                    else if (fresh)
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
                if ((a.isTrigger || b.isTrigger) && boxes.Contains(a) && boxes.Contains(b)) Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        /// <summary>OnBecameInvisible for a renderer that was in some active camera's view and left it.</summary>
        static void Visibility()
        {
            // Visibility is judged from the object's position alone, and OnBecameVisible is never
            // sent. Unity uses the renderer's bounds and sends both messages.
            var cameras = Enabled<Camera>();
            foreach (GameObject g in objects.ToList().Where(g => g.activeInHierarchy))
                foreach (Renderer r in g.components.OfType<Renderer>())
                {
                    bool seen = cameras.Any(c => c.Sees(g.transform.position));
                    if (r.visible && !seen) g.SendMessage("OnBecameInvisible");
                    r.visible = seen;
                }
        }
    }
}
