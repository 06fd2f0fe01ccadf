// Stand-in for the Unity engine's rendering and audio data: cameras, materials, lights, text
// meshes and sounds hold their values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; name = "Material"; }
        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
        }
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; else colors[property] = value; }
        public Color GetColor(string property) { return property == "_Color" ? color : colors.TryGetValue(property, out Color c) ? c : default; }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { return floats.TryGetValue(property, out float f) ? f : 0; }
    }

    public class Renderer : Component
    {
        Material mat;
        bool instanced;
        public bool enabled = true;
        public Material sharedMaterial { get { return mat; } set { mat = value; instanced = false; } }
        // The first read makes this renderer its own copy, as Unity does.
        public Material material
        {
            get
            {
                // The copy keeps the source's name; in Unity the instance gets " (Instance)" added
                // to its name.
                if (!instanced && mat != null) { mat = new Material(mat); instanced = true; }
                return mat;
            }
            set { mat = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * p.z;
            float w = h * Screen.width / Screen.height;
            return new Vector3(0.5f + 0.5f * p.x / w, 0.5f + 0.5f * p.y / h, p.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Plays a clip in time only: isPlaying holds from Play until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> playing = new List<AudioSource>();
        float played;
        public AudioClip clip;
        float level = 1;
        public float pitch = 1;
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        public bool loop;
        public bool isPlaying { get { return playing.Contains(this); } }

        public void Play()
        {
            played = 0;
            if (clip != null && !playing.Contains(this)) playing.Add(this);
        }
        public void Stop() { playing.Remove(this); }

        internal static void Tick()
        {
            if (AudioListener.pause) return;
            foreach (AudioSource s in playing.ToArray())
            {
                // Play time grows by one unscaled frame per tick whatever the pitch; in Unity a
                // pitch other than 1 changes how soon the clip ends.
                s.played += Time.unscaledDeltaTime;
                if (s.destroyed || (!s.loop && s.played >= s.clip.length)) playing.Remove(s);
            }
        }
    }
}
