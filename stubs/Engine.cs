/*
 * Stand-in for the Unity engine, not Unity itself: the frame loop, scenes, trigger physics, the mouse,
 * coroutines and Invoke, worked out from the game's calls. The host (the example) registers the scenes
 * in build order, sets the scripts' serialized fields with Set, and steps the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Set by Application.Quit: the loop runs no more frames.
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int sceneIndex = -1, pendingScene = -1;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Routine> invokes = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static GameObject mouseTarget;
        private static bool mouseWasHeld;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public int wakeFrame;
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // Takes the object out of the scene: nothing runs or finds it until it is instantiated.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        // Sets a serialized field, as a scene file does.
        public static T Set<T>(this T target, string field, object value) where T : Component
        {
            SerializedFields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
            return target;
        }

        public static int Run(int frames)
        {
            int done = 0;
            while (done < frames && Step())
            {
                done++;
            }
            return done;
        }

        // One frame: a pending scene load, Start, FixedUpdate, triggers, the mouse, Update, coroutines, Invoke.
        public static bool Step()
        {
            if (quit)
            {
                return false;
            }
            if (pendingScene >= 0)
            {
                LoadPendingScene();
            }
            frame++;
            Input.down = Input.mouseHeld && !mouseWasHeld;
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
            // Awake and OnEnable are never sent here, unlike Unity, which calls them before Start.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs exactly once a frame here, while Unity runs it on its own fixed
            // clock, zero or more times per frame.
            behaviours.Where(Running).ToList().ForEach(behaviour => Send(behaviour, "FixedUpdate"));
            Triggers();
            Mouse();
            behaviours.Where(Running).ToList().ForEach(behaviour => Send(behaviour, "Update"));
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeSelf || frame >= routine.wakeFrame && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (Routine call in invokes.Where(call => frame >= call.wakeFrame).ToArray())
            {
                invokes.Remove(call);
                if (call.owner)
                {
                    Send(call.owner, call.method);
                }
            }
            mouseWasHeld = Input.mouseHeld;
            return true;
        }

        internal static IEnumerable<GameObject> Active()
        {
            return objects.Where(go => go.activeSelf).ToList();
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        yield return field;
                    }
                }
            }
        }

        // The components of type T on active scene objects, in scene order.
        internal static List<T> Components<T>()
        {
            return Active().SelectMany(go => go.components).OfType<T>().ToList();
        }

        internal static List<Collider2D> Colliders()
        {
            return Components<Collider2D>().Where(c => c.enabled).ToList();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Routine { owner = owner, method = method, wakeFrame = frame + Frames(time) });
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(call => call.owner == owner && call.method == method);
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " is not in the build");
                return;
            }
            pendingScene = index;
        }

        private static void LoadPendingScene()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            mouseTarget = null;
            sceneIndex = pendingScene;
            pendingScene = -1;
            scenes[sceneIndex].Value();
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeSelf;
        }

        private static int Frames(float seconds)
        {
            // Delays are rounded up to whole 0.02 s frames, at least one. For example, 0.05 s
            // gives 2.5 minus 0.001, and the ceiling of that is 3 frames. Unity waits by elapsed
            // game time instead of a frame count.
            return Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3));
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds that much game time.
        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wakeFrame = frame + Frames(routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        // OnTriggerEnter2D goes to both objects when two enabled circle colliders begin to overlap.
        private static void Triggers()
        {
            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two enabled circles that overlap count here. There is no check for a
                    // Rigidbody2D or isTrigger, which Unity requires. OnTriggerStay2D and
                    // OnTriggerExit2D are never sent.
                    if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                if (a && b)
                {
                    SendAll(a.gameObject, "OnTriggerEnter2D", b);
                }
                if (a && b)
                {
                    SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        // OnMouseDown, OnMouseDrag and OnMouseUp go to the object whose collider was under the mouse when it went down.
        private static void Mouse()
        {
            if (Input.down)
            {
                Collider2D under = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider;
                mouseTarget = under ? under.gameObject : null;
                SendAll(mouseTarget, "OnMouseDown");
            }
            else if (Input.mouseHeld)
            {
                SendAll(mouseTarget, "OnMouseDrag");
            }
            else if (mouseWasHeld)
            {
                SendAll(mouseTarget, "OnMouseUp");
                mouseTarget = null;
            }
        }

        private static void SendAll(GameObject go, string message, params object[] args)
        {
            if (go)
            {
                go.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => Send(behaviour, message, args));
            }
        }

        // Calls the message method by name, private or not; what it throws is logged, as Unity does.
        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method == null || !behaviour)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    /// <summary>
    /// deltaTime is a constant here, while Unity's is the measured length of the last frame.
    /// </summary>
    public static class Time
    {
        // The loop's fixed step: 50 frames a second.
        public static float deltaTime { get { return 0.02f; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the host: whether the left mouse button is held.
        public static bool mouseHeld;
        internal static bool down;

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button exists in this stub, so any other button gives false. Unity
            // reports the right and middle buttons too.
            return button == 0 && down;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The scene is replaced at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(Engine.scenes.FindIndex(scene => scene.Key == sceneName));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.sceneIndex };
        }
    }
}
