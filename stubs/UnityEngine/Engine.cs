/*
 * Stand-in of the Unity engine (not Unity's code): the player loop, the stand-in-only calls that
 * make assets, and what the game prints. One frame runs Start for new scripts, Update, due
 * Invokes and coroutines, the Animators, LateUpdate, the destroys and a scene load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Animator> animators = new List<Animator>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Where the game's log, music, sounds, links and scene loads are printed.
        /// </summary>
        public static TextWriter Out = Console.Out;

        /// <summary>
        /// The errors that scripts threw, as Unity logs them and goes on.
        /// </summary>
        public static List<string> Errors = new List<string>();

        public static void Print(string line)
        {
            Out.WriteLine(line);
        }

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public static Sprite NewSprite(string name, float width = 1, float height = 1)
        {
            return new Sprite { name = name, bounds = new Bounds { size = new Vector3(width, height, 0) } };
        }

        public static AudioClip NewClip(string name)
        {
            return new AudioClip { name = name };
        }

        public static AnimationClip NewAnim(string name, float length, params AnimationEvent[] events)
        {
            return new AnimationClip { name = name, length = length, events = events.OrderBy(e => e.time).ToList() };
        }

        /// <summary>
        /// Clears the scene, the loop and the time, and reads PlayerPrefs again (for tests).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.inScene).ToList())
            {
                destroyNow(go);
            }
            behaviours.Clear();
            animators.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Errors.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.endFrame();
            SceneManager.reset();
            PlayerPrefs.load();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.frameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    callMessage(b, "Start");
                }
            }
            // FixedUpdate is never called in this loop, and no physics messages are sent, unlike
            // Unity, which runs FixedUpdate on its fixed timestep before Update.
            runAll("Update");
            foreach (KeyValuePair<float, Action> due in invokes.Where(i => i.Key <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(due);
                call(due.Value);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (co.startFrame != frame && co.ready)
                {
                    co.step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Animator a in animators.ToList())
            {
                if (a.isActiveAndEnabled)
                {
                    a.advance(Time.deltaTime);
                }
            }
            runAll("LateUpdate");
            foreach (Object o in pendingDestroy.ToList())
            {
                destroyNow(o);
            }
            pendingDestroy.Clear();
            SceneManager.step();
        }

        static void runAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    callMessage(b, message);
                }
            }
        }

        internal static void register(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            else if (c is Animator a)
            {
                animators.Add(a);
            }
        }

        /// <summary>
        /// Awake, once, for each script under go that is active in the loaded scene.
        /// </summary>
        internal static void wake(GameObject go)
        {
            if (building || !go.activeInHierarchy || !go.inScene)
            {
                return;
            }
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    // Only Awake is sent here; OnEnable, which Unity sends to an enabled script
                    // right after its Awake, is never called.
                    callMessage(b, "Awake");
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.active)
                {
                    wake(child.gameObject);
                }
            }
        }

        internal static IEnumerable<GameObject> roots()
        {
            return objects.Where(o => o.transform.parent == null && o.inScene).ToList();
        }

        internal static void destroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    destroyNow(child.gameObject);
                }
                go.transform.detach();
                foreach (Component c in go.components.ToList())
                {
                    destroyNow(c);
                }
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                animators.Remove(c as Animator);
            }
            // Destroyed scripts get no OnDisable or OnDestroy message here, unlike Unity, which
            // sends these to a script that has been awoken.
            o.destroyed = true;
        }

        internal static MethodInfo method(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                }
                methods[key] = m;
            }
            return m;
        }

        static void callMessage(MonoBehaviour b, string message)
        {
            MethodInfo m = method(b.GetType(), message, 0);
            if (m != null)
            {
                // A message method declared to return IEnumerator only hands back an iterator that
                // is dropped, so its body never runs; Unity instead runs an IEnumerator Start as a
                // coroutine.
                call(() => m.Invoke(b, null));
            }
        }

        /// <summary>
        /// Runs a piece of the game; what it throws is printed and the loop goes on, as in Unity.
        /// </summary>
        internal static void call(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                report(e);
            }
        }

        internal static void report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string where = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault()?.Trim();
            string line = "error: " + e.GetType().Name + ": " + e.Message + " " + where;
            Errors.Add(line);
            Print(line);
        }
    }
}
