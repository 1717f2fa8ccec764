// A stand-in for the Unity engine, not the engine: the loop that the host (example/) drives, with
// its scenes, frames, keys, contacts and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The scene builders by build index, as SceneManager.LoadScene finds them.
        /// </summary>
        public static Action[] scenes;
        public static int scene;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static double time;

        private class Timer
        {
            public Object owner;
            public double due;
            public Action action;
        }

        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => !o.inPrefab);
        }

        /// <summary>
        /// One frame: Start where due, Update, bodies moved, timers of scaled time, then the
        /// destroyed objects go.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            StartDue();
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script && script.enabled && script.started)
                {
                    Call(script, "Update");
                }
            }
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (Timer timer in timers.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).ToList())
            {
                timers.Remove(timer);
                if (timer.owner)
                {
                    timer.action();
                }
            }
            Flush();
        }

        /// <summary>
        /// As in Unity, a script starts before its first Update and before any contact or click
        /// reaches it.
        /// </summary>
        private static void StartDue()
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script && script.enabled && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
        }

        /// <summary>
        /// The key is down for one frame, which runs.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
            Frame();
            Input.pressed.Clear();
        }
        public static void Hold(KeyCode key, bool down)
        {
            if (down)
            {
                Input.held.Add(key);
            }
            else
            {
                Input.held.Remove(key);
            }
        }

        /// <summary>
        /// Starts or ends a contact: every script on each object, disabled ones too, gets the
        /// message about the other.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, string message)
        {
            StartDue();
            Send(a, b, message);
            Send(b, a, message);
            Flush();
        }
        private static void Send(GameObject to, GameObject other, string message)
        {
            object about = message.StartsWith("OnCollision") ? new Collision2D { gameObject = other } : new Collider2D { gameObject = other };
            foreach (MonoBehaviour script in to.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, message, about);
            }
        }

        /// <summary>
        /// A UI button: calls the public method of the first script on the object that has it.
        /// </summary>
        public static void Click(GameObject target, string method)
        {
            StartDue();
            Call(target.components.OfType<MonoBehaviour>().First(s => s.GetType().GetMethod(method) != null), method);
            Flush();
        }

        internal static void Load(int index)
        {
            foreach (GameObject gone in objects.ToList())
            {
                Kill(gone);
            }
            timers.Clear();
            doomed.Clear();
            scene = index;
            scenes[index]();
            Awake(Live().ToList());
        }
        internal static void Awake(IEnumerable<GameObject> woken)
        {
            foreach (MonoBehaviour script in woken.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>())
            {
                Call(script, "Awake");
            }
        }

        internal static void Schedule(Object owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, due = time + delay, action = action });
        }
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            if (Try(owner, "coroutine", () => more = routine.MoveNext()) && more)
            {
                var wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0 : wait.seconds, () => Step(owner, routine));
            }
        }

        internal static MethodInfo Method(MonoBehaviour script, string name)
        {
            return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            MethodInfo method = Method(script, name);
            if (method != null)
            {
                Try(script, name, () => method.Invoke(script, args));
            }
        }
        /// <summary>
        /// An exception thrown by a script is printed and the frame goes on.
        /// </summary>
        private static bool Try(MonoBehaviour script, string name, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Exception thrown = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(thrown.GetType().Name + " in " + script.GetType().Name + "." + name + ": " + thrown.Message);
                return false;
            }
        }

        private static void Flush()
        {
            foreach (Object gone in doomed.ToList())
            {
                Kill(gone);
            }
            doomed.Clear();
        }
        private static void Kill(Object gone)
        {
            gone.destroyed = true;
            if (gone is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ToList().ForEach(c => Kill(c.gameObject));
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
            }
        }
    }
}
