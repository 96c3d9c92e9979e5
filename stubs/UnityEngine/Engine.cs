// A plain stand-in for the Unity engine, not Unity itself: the frame loop, scenes, assets, input,
// time and the small services the scripts call. Engine holds the few members a host (example/)
// needs to do the part the real engine and its editor do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static double time;
        internal static string sceneToLoad;

        public static string Scene { get; private set; }
        public static bool HasQuit { get; internal set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // An asset is in no scene: Find doesn't see it and the loop doesn't run it.
        public static void AddAsset(string path, Object asset)
        {
            assets.Add((path, asset));
            if (asset is GameObject prefab) objects.RemoveAll(found => Root(found) == prefab);
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        // Begins afresh, as a new process would: no object, scene, asset or setting is left.
        public static void Restart()
        {
            objects.ForEach(found => found.destroyed = true);
            objects.Clear();
            assets.Clear();
            invokes.Clear();
            scenes.Clear();
            Input.axes.Clear();
            Input.keysDown.Clear();
            PlayerPrefs.values.Clear();
            time = 0;
            Scene = sceneToLoad = null;
            HasQuit = false;
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours()) Awake(behaviour);
            for (var waiting = Behaviours(); waiting.Any(behaviour => !behaviour.started); waiting = Behaviours())
            {
                foreach (MonoBehaviour behaviour in waiting) Begin(behaviour);
            }
            // FixedUpdate and the physics step run exactly once per frame here, just before
            // Update; Unity runs them on their own fixed timestep, zero or more times a frame.
            Send(Behaviours(), "FixedUpdate");
            Physics();
            Send(Behaviours(), "Update");
            foreach (var call in invokes.Where(call => call.due <= time + 1e-6).OrderBy(call => call.due).ToList())
            {
                invokes.Remove(call);
                if (!call.behaviour.gameObject.destroyed) Send(call.behaviour, call.method);
            }
            foreach (GameObject found in objects.Where(found => found.destroyPending).ToList()) DestroyNow(found);
            if (sceneToLoad != null)
            {
                foreach (GameObject found in objects.Where(found => !Root(found).keptOnLoad).ToList()) DestroyNow(found);
                Scene = sceneToLoad;
                sceneToLoad = null;
                scenes[Scene]();
            }
            Input.keysDown.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(found => !found.destroyed && found.activeInHierarchy);

        static List<MonoBehaviour> Behaviours() => Components<MonoBehaviour>();

        static List<T> Components<T>() => Live().SelectMany(found => found.components.OfType<T>()).ToList();

        static GameObject Root(GameObject found) => found.transform.parent == null ? found : Root(found.transform.parent.gameObject);

        static void DestroyNow(GameObject found)
        {
            foreach (Transform child in found.transform.children.ToList()) DestroyNow(child.gameObject);
            found.transform.SetParent(null, false);
            found.destroyed = true;
            objects.Remove(found);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        static void Begin(MonoBehaviour behaviour)
        {
            if (behaviour.started) return;
            Awake(behaviour);
            behaviour.started = true;
            Send(behaviour, "Start");
        }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.gameObject.activeInHierarchy)) Send(behaviour, message);
        }

        // Messages are found by name, private or public; one that throws is reported and the frame goes on.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            if (message != "Awake" && message != "Start") Begin(behaviour);
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException exception)
            {
                Console.Error.WriteLine(exception.InnerException);
            }
        }

        // One physics step: bodies move and slow by their drag, then overlapping circles get contact messages.
        static void Physics()
        {
            foreach (Rigidbody2D body in Components<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.velocity = body.velocity * (1f / (1f + body.drag * Time.deltaTime));
            }
            var circles = Components<CircleCollider2D>().Select(circle =>
                (circle, centre: (Vector2)circle.transform.position, reach: circle.radius * circle.transform.lossyScale.x)).ToList();
            for (int first = 0; first < circles.Count; first++)
            {
                for (int second = first + 1; second < circles.Count; second++)
                {
                    var (one, other) = (circles[first], circles[second]);
                    // Any two overlapping circles get messages here, even with no Rigidbody2D on
                    // either, though Unity requires one on at least one of them. Solid circles are
                    // never pushed apart, and only Stay messages are sent, never Enter or Exit.
                    if (Vector2.Distance(one.centre, other.centre) >= one.reach + other.reach) continue;
                    if (!InContact(one.circle) || !InContact(other.circle)) continue;
                    if (one.circle.isTrigger || other.circle.isTrigger)
                    {
                        Contact(one.circle, "OnTriggerStay2D", other.circle);
                        Contact(other.circle, "OnTriggerStay2D", one.circle);
                    }
                    else
                    {
                        Contact(one.circle, "OnCollisionStay2D", new Collision2D(other.circle.gameObject));
                        Contact(other.circle, "OnCollisionStay2D", new Collision2D(one.circle.gameObject));
                    }
                }
            }
        }

        static bool InContact(Collider2D collider) => collider.gameObject.activeInHierarchy && !collider.gameObject.destroyPending && !collider.gameObject.destroyed;

        static void Contact(Collider2D collider, string message, object other)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, other);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here, so every frame lasts 0.02 seconds; Unity's value varies from frame
        /// to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only M is defined here, with Unity's value; the names Unity has for other keys fail to
        /// parse.
        /// </summary>
        M = 109
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.assets.Where(entry => entry.path == path).Select(entry => entry.asset).OfType<T>().FirstOrDefault();

        // Every T at that path or below it, in the order they were registered.
        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.assets.Where(entry => entry.path == path || entry.path.StartsWith(path + "/")).Select(entry => entry.asset).OfType<T>().ToArray();
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.HasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
