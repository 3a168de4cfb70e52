// A stand-in for Unity's engine (not Unity's code): the components the scripts use. Art stays
// blank: textures are names, sounds and animation clips are recorded and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along its forward (z) axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        float unit { get { return 2 * orthographicSize / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Quaternion r = transform.rotation;
            Vector3 origin = transform.position + r * new Vector3((point.x - Screen.width / 2f) * unit, (point.y - Screen.height / 2f) * unit, 0);
            return new Ray(origin, r * new Vector3(0, 0, 1));
        }

        /// <summary>(host) The screen point of a world point, for the player's taps.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
        }
    }

    public class Collider : Behaviour
    {
        internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>The ray, taken into the box's own space, crosses the box (slab test).</summary>
        internal override bool Hit(Ray ray, out float distance)
        {
            Quaternion back = Quaternion.Inverse(transform.rotation);
            Vector3 s = transform.lossyScale;
            Vector3 o = back * (ray.origin - transform.position), d = back * ray.direction;
            float[] origin = { o.x / s.x, o.y / s.y, o.z / s.z }, dir = { d.x / s.x, d.y / s.y, d.z / s.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9)
                {
                    if (Math.Abs(origin[i]) > half[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Material
    {
        /// <summary>(host) The texture last set, for the player's show.</summary>
        public Texture mainTexture;

        public void SetTexture(int id, Texture texture) { mainTexture = texture; }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound " + gameObject.name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public void Play(string state) { Engine.Print("play " + gameObject.name + " " + state); }
    }

    /// <summary>Clips are art and stay blank: Play records the clip and returns at once.</summary>
    public class Animation : Behaviour
    {
        /// <summary>(host) The local rotation a clip ends in, where the scene gives one.</summary>
        public readonly Dictionary<string, Vector3> endPoses = new Dictionary<string, Vector3>();

        /// <summary>(host) The clip played last.</summary>
        public string clip;

        public bool isPlaying { get { return false; } }

        public bool Play(string clip)
        {
            this.clip = clip;
            Engine.Print("play " + gameObject.name + " " + clip);
            if (endPoses.TryGetValue(clip, out Vector3 pose)) transform.localEulerAngles = pose;
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>(host) A UI button: the player's tap on it calls what the scene wired.</summary>
    public class Button : Behaviour
    {
        public Action onClick;
    }
}
