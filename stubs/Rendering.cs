// Stand-in for the engine's (Unity's) cameras, renderers, textures, particles and audio. Nothing
// is drawn or played: cameras are orthographic projections, textures hold real pixels, and audio
// sources only keep time; the command loop's `show` prints what would be on screen.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A component that something draws; `show` prints its description.</summary>
    internal interface IDrawn { string Describe(); }

    /// <summary>A component whose colour the tweens fade and tint.</summary>
    internal interface IColored { Color color { get; set; } }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return (Camera)Engine.SceneComponents(typeof(Camera)).FirstOrDefault(c => c.tag == "MainCamera" && ((Camera)c).enabled); }
        }
        public static Camera[] allCameras
        {
            get { return Engine.SceneComponents(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// Every camera is orthographic here, so rays from all screen points run parallel along the
        /// camera's forward. A default Unity camera is perspective.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position
                + transform.right * ((p.x / Screen.width - 0.5f) * 2 * HalfWidth)
                + transform.up * ((p.y / Screen.height - 0.5f) * 2 * orthographicSize)
                + transform.forward * p.z;
        }
        internal Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 d = w - transform.position;
            return new Vector3((Vector3.Dot(d, transform.right) / (2 * HalfWidth) + 0.5f) * Screen.width,
                               (Vector3.Dot(d, transform.up) / (2 * orthographicSize) + 0.5f) * Screen.height,
                               Vector3.Dot(d, transform.forward));
        }
        /// <summary>True when the point is in front of the camera and inside its view.</summary>
        internal bool Shows(Vector3 w)
        {
            Vector3 s = WorldToScreenPoint(w);
            return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }
    }

    public class Texture : Object { }

    public enum TextureFormat { ARGB32 }
    public enum FilterMode { Point }

    public class Texture2D : Texture
    {
        public int width, height;
        public int anisoLevel;
        public FilterMode filterMode;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// <summary>
        /// Does nothing here. Unity uploads the pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        /// <summary>Each colour with its pixel count, most first.</summary>
        internal string Describe()
        {
            return "texture " + width + "x" + height + " " + string.Join(" ", pixels.GroupBy(p => p.ToString())
                .OrderByDescending(g => g.Count()).Select(g => g.Key + "x" + g.Count()));
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public int renderQueue;
    }

    public class Renderer : Component, IDrawn, IColored
    {
        public bool enabled = true;
        public Material material = new Material();
        public Color color { get { return material.color; } set { material.color = value; } }

        public virtual string Describe()
        {
            Texture2D t = material.mainTexture as Texture2D;
            return enabled && t != null ? t.Describe() : null;
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public override string Describe() { return enabled ? "line " + positions[0] + " to " + positions[1] : null; }
    }

    public class ParticleEmitter : Component
    {
        public float minEnergy, maxEnergy;
        /// <summary>
        /// Only logs a line, where Unity would spawn particles.
        /// </summary>
        public void Emit() { Debug.Log("Particles from " + transform.root.name + " (energy " + minEnergy + ")"); }
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public void Play() { playing = true; startTime = Time.time; }
        public void Pause() { playing = false; }
        public bool isPlaying
        {
            // Pitch is ignored, so a clip counts as playing for its full length at any pitch. In
            // Unity a higher pitch ends it sooner.
            get { return playing && (loop || clip == null || Time.time - startTime < clip.length); }
        }
    }
}
