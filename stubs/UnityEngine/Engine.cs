// A stand-in for Unity's engine (not Unity's code), host side: the scene, its frames and scene loads,
// and the events a host prints. The player in stubs/Player and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>(host) Where events go: scene loads, logs, sounds, animations, urls, quit.</summary>
        public static Action<string> Output = s => { };

        /// <summary>(host) Set once Application.Quit has been called.</summary>
        public static bool quit;

        public const float frameTime = 1 / 30f;
        internal static float time, levelStart;
        internal static int frame, loading;
        internal static string pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>(host) The name of the scene loaded last.</summary>
        public static string scene { get; private set; }

        /// <summary>(host) The scene's objects that have no parent, in the order they were made.</summary>
        public static GameObject[] roots { get { return objects.Where(g => g.transform.parent == null).ToArray(); } }

        internal static void Print(string line) { Output(line); }

        /// <summary>(host) The builder of a scene made in the editor, under the scene's name.</summary>
        public static void Register(string name, Action build) { scenes[name] = build; }

        /// <summary>Objects in the scene, active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        /// <summary>(host) Every scene object goes and the builder makes the new scene; its scripts wake.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            doomed.Clear();
            pendingScene = null;
            levelStart = time;
            scene = name;
            Print("scene " + name);
            loading++;
            try { scenes[name](); }
            finally { loading--; }
            foreach (GameObject g in roots) Awaken(g);
        }

        /// <summary>(host) One frame: Start where due, Update, due coroutines, due destroys, a pending load.</summary>
        public static void Frame()
        {
            frame++;
            time += frameTime;
            List<MonoBehaviour> now = scripts.ToList();
            foreach (MonoBehaviour s in now.Where(s => !s.started))
            {
                if (!s.live) continue;
                s.started = true;
                s.Call("Start");
            }
            foreach (MonoBehaviour s in now)
            {
                if (s.started && s.live) s.Call("Update");
            }
            foreach (Coroutine c in routines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (frame >= c.wakeFrame && time >= c.wakeAt - 1e-4f) Step(c);
            }
            foreach (var d in doomed.Where(d => d.Value <= time + 1e-4f).ToList())
            {
                doomed.Remove(d);
                Kill(d.Key);
            }
            scripts.RemoveAll(s => s.destroyed);
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                routines.Remove(c);
                return;
            }
            c.wakeFrame = frame + 1;
            c.wakeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void ScheduleDestroy(Object o, float seconds) { doomed.Add(new KeyValuePair<Object, float>(o, time + seconds)); }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (!(o is GameObject g)) return;
            foreach (Component part in g.components) part.destroyed = true;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        /// <summary>Awake for the scripts of an active object and its active children, once each.</summary>
        internal static void Awaken(GameObject g)
        {
            if (loading > 0 || !g.activeInHierarchy) return;
            foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList()) s.Awake();
            foreach (Transform child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion rotation)
        {
            GameObject copy;
            loading++;
            try { copy = original.build(); }
            finally { loading--; }
            copy.name = original.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Awaken(copy);
            return copy;
        }
    }
}
