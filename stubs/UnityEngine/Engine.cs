// Stand-in for the Unity engine: the frame loop that a Unity player would run (Start, Update,
// coroutines, Destroy at the end of the frame), and the clearing of the whole scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float until;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> pending = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(t => Tree(t.gameObject));
        }

        private static IEnumerable<GameObject> Tree(GameObject g)
        {
            return g.activeSelf ? new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject))) : Enumerable.Empty<GameObject>();
        }

        internal static void Resume(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                object wait = routine.body.Current;
                routine.until = Time.time + (wait is WaitForSeconds w ? w.seconds : 0);
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Only Start and Update are called; Unity also sends Awake and OnEnable, which no script
        /// gets here. Time.time advances by a fixed step, not by real time.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => started.Add(b)))
            {
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                bool ready = r.body.Current is WaitUntil u ? u.predicate() : Time.time > r.until;
                // A routine ends here only when its owner is destroyed; Unity also stops
                // coroutines when their object is deactivated.
                if (!r.owner || ready)
                {
                    routines.Remove(r);
                }
                if (r.owner && ready)
                {
                    Resume(r);
                }
            }
            foreach (Object o in pending.ToList())
            {
                if (o is GameObject g)
                {
                    (g.transform.parent is null ? roots : g.transform.parent.children).Remove(g.transform);
                    Kill(g);
                }
                o.destroyed = true;
            }
            pending.Clear();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                Frame();
            }
        }

        public static void Clear()
        {
            roots.ForEach(t => Kill(t.gameObject));
            roots.Clear();
            pending.Clear();
            routines.Clear();
            started.Clear();
        }

        private static void Kill(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(t => Kill(t.gameObject));
        }

        private static void Call(MonoBehaviour b, string method)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
        }
    }
}
