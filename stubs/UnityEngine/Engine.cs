// Stand-in for the Unity engine's player loop. The host-side calls (Frame, Hold, sceneBuilder, Prefab,
// Reset) are for the example, which plays Unity's part, and for the tests; the game's scripts never call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Steamworks;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double time;

        /// <summary>Called with the build index whenever a scene loads.</summary>
        public static Action<int> sceneBuilder;
        public static int frame;
        public static bool quit;
        internal static int scene, pending = -1;

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public double at; public int frame; }

        /// <summary>Holds the given inputs, "Name" or "Name=value", until the next call.</summary>
        public static void Hold(params string[] inputs) => Input.held = inputs.Select(s => s.Split('='))
            .ToDictionary(p => p[0], p => p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 1);

        /// <summary>Takes the object out of the scene, as a prefab: no messages, not found, only copied.</summary>
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            components.RemoveAll(c => c.gameObject == prefab);
        }

        /// <summary>One frame, one fixed step: Awake and Start, FixedUpdate and physics, Update, coroutines, agents, then destruction and a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoke)) { b.awoke = true; Call(b, "Awake"); }
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled)) Call(b, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled)) Call(b, "Update");

            foreach (var r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (frame > r.frame && time >= r.at - 1e-6) Resume(r);

            foreach (var agent in Live<NavMeshAgent>().Where(a => a.enabled))
            {
                var t = agent.transform;
                var way = agent.destination - t.position;
                t.position += way.normalized * Math.Min(way.magnitude, agent.speed * Time.deltaTime);
            }

            Input.last = new HashSet<string>(Input.held.Keys);
            foreach (var g in doomed) Kill(g);
            doomed.Clear();
            if (pending >= 0)
            {
                foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Kill(g);
                scene = pending;
                pending = -1;
                Console.WriteLine("scene " + scene);
                sceneBuilder(scene);
            }
        }

        /// <summary>Every object goes, kept ones too; saved prefs, input, time and achievements start afresh.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            routines.Clear();
            doomed.Clear();
            Physics.touching.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.last.Clear();
            SteamUserStats.stored.Clear();
            Time.timeScale = 1;
            time = 0;
            frame = 0;
            pending = -1;
            quit = false;
        }

        internal static IEnumerable<T> Live<T>() where T : Component =>
            components.OfType<T>().Where(c => c.gameObject.Active).ToList();

        static void Kill(GameObject g)
        {
            g.destroyed = g.transform.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.components) { c.destroyed = true; components.Remove(c); }
            foreach (var child in g.transform.children) Kill(child.gameObject);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.steps.MoveNext()) { routines.Remove(r); return; }
            r.frame = frame;
            r.at = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        // Messages are found by name, private ones too, as Unity does.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        static void Call(Component c, string name, params object[] args) =>
            Method(c.GetType(), name)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Send(GameObject g, string message, object arg)
        {
            if (!g.destroyed)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
        }
    }
}
