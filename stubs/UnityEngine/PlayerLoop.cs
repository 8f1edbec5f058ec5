// Stand-in for the Unity engine's player loop, coroutines, Time and Input: one frame is one fixed
// step, and the host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// The host's physics, run after each fixed step.
        /// </summary>
        public static Action physics;

        internal static bool loading;
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        /// <summary>
        /// Loads a scene asked for, advances game time by one fixed step, then runs Start, physics
        /// and WaitForFixedUpdate, Update, and the other coroutine waits.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            frameCount++;
            Time.now += Time.fixedDeltaTime * Time.timeScale;
            var active = Object.FindObjectsOfType<Component>();
            foreach (var component in active.Where(c => !c.started && c.gameObject.activeInHierarchy))
            {
                component.started = true;
                if (Send(component, "Start") is IEnumerator routine)
                    StartCoroutine(routine);
            }
            if (Time.timeScale > 0)
            {
                physics?.Invoke();
                Resume(true);
            }
            foreach (var component in active.Where(c => c.started && c.gameObject.activeInHierarchy))
                Send(component, "Update");
            Resume(false);
            Input.EndFrame();
        }

        public static void Log(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        /// <summary>
        /// Awake, the first time, then OnEnable for each component of an object that has become
        /// active in the running scene, and for its active children.
        /// </summary>
        internal static void Enter(GameObject gameObject)
        {
            if (!Running(gameObject))
                return;
            foreach (var component in gameObject.components.ToList())
                if (gameObject.activeInHierarchy)
                    Wake(component);
            foreach (var child in gameObject.transform.children.ToList())
                Enter(child.gameObject);
        }

        /// <summary>
        /// Active in the scene that runs, not one being built.
        /// </summary>
        internal static bool Running(GameObject gameObject) => !loading && gameObject.inScene && gameObject.activeInHierarchy;

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            Send(component, "OnEnable");
        }

        /// <summary>
        /// Calls a message by name, private ones too; what it throws goes to the console.
        /// </summary>
        internal static object Send(Component component, string message, params object[] args)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            try
            {
                if (coroutine.routine.MoveNext())
                {
                    coroutine.wait = coroutine.routine.Current;
                    coroutine.frame = frameCount;
                    if (coroutine.wait is WaitForSeconds wait)
                        coroutine.until = Time.now + wait.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Log(e);
            }
            routines.Remove(coroutine);
        }

        static void Resume(bool fixedStep)
        {
            foreach (var coroutine in routines.ToList())
                if (coroutine.frame < frameCount && (coroutine.wait is WaitForFixedUpdate) == fixedStep && Ready(coroutine))
                    Step(coroutine);
        }

        static bool Ready(Coroutine coroutine)
        {
            switch (coroutine.wait)
            {
                case WaitForSeconds _:
                    return Time.now >= coroutine.until;
                case WaitUntil wait:
                    return wait.done();
                default:
                    return true;
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public class WaitUntil
    {
        internal readonly Func<bool> done;

        public WaitUntil(Func<bool> predicate)
        {
            done = predicate;
        }
    }

    public class WaitWhile : WaitUntil
    {
        public WaitWhile(Func<bool> predicate) : base(() => !predicate())
        {
        }
    }

    /// <summary>
    /// Game time, scaled by timeScale; one frame is one fixed step.
    /// </summary>
    public static class Time
    {
        internal static double now;

        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        public static float time => (float)now;
    }

    public enum KeyCode { Escape, Mouse0 }

    /// <summary>
    /// The keys and mouse that the host sets; a press or release counts for one frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key))
                (pressed ? down : up).Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }
}
