// A stand-in for Unity's engine (not Unity's code): objects, game objects, components and scripts,
// with only what the scripts in src/ and the player in stubs/Player use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object o) { Destroy(o, 0); }

        public static void Destroy(Object o, float seconds) { if (!IsNull(o)) Engine.ScheduleDestroy(o, seconds); }

        /// <summary>
        /// Only a GameObject can be cloned here: any other Object fails the cast and throws
        /// InvalidCastException, while Unity's Instantiate also clones components and other assets.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate((GameObject)original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live().SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> build;
        public Transform transform { get; private set; }

        /// <summary>Joins the scene; a RectTransform among the types makes it a UI object (host: the other
        /// types are added as components).</summary>
        public GameObject(string name, params Type[] types) : this(name, false, types) { }

        GameObject(string name, bool prefab, Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            if (!prefab) Engine.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        /// <summary>(host) A prefab: kept outside the scene; Instantiate calls build for a fresh copy.</summary>
        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            return new GameObject(name, true, new Type[0]) { build = build };
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating only clears the flag; Unity also calls OnDisable on the object's scripts,
        /// which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Awaken(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.FirstOrDefault(c => !c.destroyed && c is T);
        }

        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the script class of that name.</summary>
        public Component AddComponent(string className)
        {
            return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour script)
            {
                Engine.scripts.Add(script);
                if (Engine.loading == 0 && activeInHierarchy) script.Awake();
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Light light { get { return gameObject.light; } }
        public Collider collider { get { return gameObject.collider; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: switching it calls no OnEnable or OnDisable, unlike Unity's
        /// property, though false still stops the script from counting as live.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int wakeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }

        internal bool live { get { return awoken && enabled && !destroyed && gameObject.activeInHierarchy; } }

        internal void Awake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        /// <summary>Runs the script's own (private) lifecycle method of that name, if it has one.</summary>
        internal void Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
