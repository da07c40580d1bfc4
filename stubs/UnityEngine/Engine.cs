// A plain stand-in for the Unity engine, which no registry serves: the members the scripts call,
// and the engine's own part (frames, input, contacts, scene loads) for a host to drive. It draws
// nothing and has no physics: bodies keep their velocity and are not moved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, D, E, Space, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0)
            : throw new ArgumentException("Input axis " + axisName + " is not set up");

        public static bool GetMouseButton(int button) => button == 0 && GetKey(KeyCode.Mouse0);

        // True only in the frame after the host let go of the button.
        public static bool GetMouseButtonUp(int button) => button == 0 && released.Contains(KeyCode.Mouse0);
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            // Takes effect after the frame; the scene must have a builder, as in Unity's build settings.
            public static void LoadScene(string sceneName) => Engine.pendingScene =
                Engine.scenes.ContainsKey(sceneName) ? sceneName
                : throw new ArgumentException("Scene " + sceneName + " is not in the build");
        }
    }

    /// <summary>
    /// The engine's own part, which Unity does itself and a host (the example, the tests) drives here.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static IDictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static readonly List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
        static float now;

        public static string SceneName { get; private set; }

        public static IReadOnlyList<GameObject> Objects => live;

        // Starts the game afresh: no keys held, and the first scene built by its builder.
        public static void Start(IDictionary<string, Action> builders, string firstScene)
        {
            scenes = builders;
            Input.held.Clear();
            Input.released.Clear();
            now = 0;
            Load(firstScene);
        }

        public static void Hold(KeyCode key) => Input.held.Add(key);

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.released.Add(key);
        }

        // Takes a template out of the scene, as a prefab asset is: not found, not updated, only copied.
        public static GameObject Template(GameObject obj)
        {
            live.Remove(obj);
            return obj;
        }

        // Sets a script's field as Unity does from the scene file.
        public static void SetField(Component script, string field, object value)
        {
            var info = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || !(info.IsPublic || info.IsDefined(typeof(SerializeField))))
                throw new ArgumentException(script.GetType().Name + " has no serialized field " + field);
            info.SetValue(script, value);
        }

        // One frame: Start where not yet called, Update on each live script, then the destroys and
        // the scene load that fall due.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (var script in scripts) Call(script, "Update", null);
            Input.released.Clear();
            now += deltaTime;
            foreach (var (obj, due) in doomed.Where(d => d.due <= now + 1e-4f).ToList())
            {
                doomed.Remove((obj, due));
                live.RemoveAll(o => o.transform.IsChildOf(obj.transform));
            }
            if (pendingScene != null) Load(pendingScene);
        }

        // A contact: OnTriggerEnter2D where either one is a trigger, else OnCollisionEnter2D, on the
        // scripts of both, each given the other.
        public static void Touch(GameObject a, GameObject b)
        {
            var colliderA = a.GetComponent<Collider2D>() ?? throw new ArgumentException(a.name + " has no collider");
            var colliderB = b.GetComponent<Collider2D>() ?? throw new ArgumentException(b.name + " has no collider");
            var trigger = colliderA.isTrigger || colliderB.isTrigger;
            foreach (var (self, other) in new[] { (colliderA, colliderB), (colliderB, colliderA) })
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (trigger) Call(script, "OnTriggerEnter2D", other);
                    else Call(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }

        internal static void Doom(GameObject obj, float delay) => doomed.Add((obj, now + delay));

        static void Load(string sceneName)
        {
            live.Clear();
            doomed.Clear();
            pendingScene = null;
            SceneName = sceneName;
            scenes[sceneName]();
        }

        static void Call(MonoBehaviour script, string method, object argument) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, argument == null ? null : new[] { argument });
    }
}
