// A plain stand-in for the Unity engine's player loop; no renderer, no physics, no audio.
// It keeps the current scene's GameObjects and calls the scripts the way Unity calls them:
// Awake and Start, FixedUpdate and Update in 0.02 s frames of scaled time, Invoke, coroutines,
// and scene loads at the end of a frame or command. The host registers the scenes and runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;

        static double time;
        static string pending;
        internal static AsyncOperation loading;
        static List<(MonoBehaviour behaviour, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            sceneName = pending = null;
            loading = null;
            quit = false;
            time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine("error: no scene named " + name);
                return;
            }
            pending = name;
        }

        /// <summary>Applies a pending LoadScene: the end of a frame or of a command.</summary>
        public static void Flush()
        {
            while (pending != null)
            {
                string name = pending;
                pending = null;
                objects.Clear();
                invokes.Clear();
                coroutines.Clear();
                loading = null;
                sceneName = name;
                scenes[name]();
                Console.WriteLine("loaded scene " + name);
                List<MonoBehaviour> all = Behaviours();
                foreach (MonoBehaviour b in all)
                {
                    b.awake = true;
                    Send(b, "Awake");
                }
                foreach (MonoBehaviour b in all)
                {
                    Wake(b);
                }
            }
        }

        /// <summary>One frame of 0.02 s, scaled by Time.timeScale.</summary>
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    Wake(b);
                    if (b.gameObject.activeInHierarchy) Send(b, "FixedUpdate");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                Wake(b);
                if (b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            time += 0.02 * Time.timeScale;
            foreach (var due in invokes.Where(i => i.at <= time + 1e-4).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(due);
                Send(due.behaviour, due.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.behaviour.gameObject.activeInHierarchy && !Step(c.routine)) coroutines.Remove(c);
            }
            if (loading != null && loading.allowSceneActivation)
            {
                AsyncOperation done = loading;
                pending = done.scene;
                Flush();
                done.progress = 1;
                done.isDone = true;
            }
            Flush();
        }

        /// <summary>The behaviours that run now: those whose object and all its parents are active.</summary>
        public static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls a message by name, of any access, and prints what the script throws.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static void Print(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        internal static void Invoke(MonoBehaviour b, string method, float delay)
        {
            invokes.Add((b, method, time + delay));
        }

        internal static void StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (Step(routine)) coroutines.Add((b, routine));
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Print(e);
                return false;
            }
        }
    }
}
