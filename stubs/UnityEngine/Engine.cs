// A stand-in for the Unity engine, not the engine: the player loop, with the small API that a host
// (the example program or the tests) uses in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        // One fixed frame, in seconds.
        public const float step = 0.02f;
        // Where the shown and hidden objects, texts, logs and scene loads are written.
        public static TextWriter output = Console.Out;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static double time;
        internal static int frame;
        internal static string activeScene = "";
        internal static string pendingScene;
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate;
        }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static void LoadFirstScene(string name)
        {
            Input.held.Clear();
            Input.down.Clear();
            Load(name);
        }

        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Frame();
            }
        }

        public static void PressKey(KeyCode key)
        {
            HoldKey(key, step);
        }

        public static void HoldKey(KeyCode key, float seconds)
        {
            Input.held.Add(key);
            Input.down.Add(key);
            Frame();
            Input.down.Remove(key);
            Advance(seconds - step);
            Input.held.Remove(key);
        }

        // The first object of the loaded scene with that name, shown or hidden.
        public static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name);
        }

        public static void Frame()
        {
            frame++;
            // Each frame always lasts exactly one step of game time, scaled by timeScale, unlike
            // Unity, where deltaTime follows the real time the frame took.
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            StartScripts();
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Call(script, "Update");
                }
            }
            foreach (PendingInvoke invoke in invokes.ToArray())
            {
                if (invoke.due <= time + 1e-6)
                {
                    if (invoke.repeatRate < 0)
                    {
                        invokes.Remove(invoke);
                    }
                    else
                    {
                        invoke.due += invoke.repeatRate;
                    }
                    Call(invoke.owner, invoke.method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.stopped && c.frame < frame && c.due <= time + 1e-6)
                {
                    Resume(c);
                }
            }
            coroutines.RemoveAll(c => c.stopped);
            Input.down.Clear();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        internal static void Load(string name)
        {
            // A scene that isn't in the build isn't loaded: the current one stays, as in Unity.
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Print("scene " + name + " is not in the build");
                return;
            }
            // Every object of the old scene goes, with its coroutines and pending Invokes.
            objects.Clear();
            scripts.Clear();
            coroutines.Clear();
            invokes.Clear();
            activeScene = name;
            Print("scene " + name);
            build();
            // The new scene has started before the player can act on it.
            StartScripts();
        }

        private static void StartScripts()
        {
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (!script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
        }

        // Every such component of the active objects, in the order they were made.
        internal static IEnumerable<T> FindAll<T>() where T : Object
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static void Print(string line)
        {
            output?.WriteLine(line);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && (routine == null || c.routine == routine))
                {
                    c.stopped = true;
                }
            }
        }

        private static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.stopped = true;
                return;
            }
            c.frame = frame;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, including a
            // nested IEnumerator or Coroutine, resumes it on the next frame. Unity instead waits
            // for a yielded coroutine to finish before resuming the outer one.
            c.due = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        // Calls a script's method by name, private ones too, as Unity's messages and Invoke do.
        internal static void Call(MonoBehaviour script, string method)
        {
            if (!methods.TryGetValue((script.GetType(), method), out MethodInfo found))
            {
                for (Type t = script.GetType(); t != null && found == null; t = t.BaseType)
                {
                    // Only a method with no parameters is found, and the lookup, including a miss,
                    // is cached per script type and method name, so a later call with the same
                    // name does not search again.
                    found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(script.GetType(), method)] = found;
            }
            try
            {
                found?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
