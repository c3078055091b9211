// Stand-in for Unity 4's built-in components and assets: Camera, renderers, materials, textures,
// colliders, Rigidbody, Physics, Animation and audio. Every result is computed from the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor = new Color(49 / 255f, 77 / 255f, 121 / 255f, 5 / 255f);

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        public static Camera mainCamera { get { return main; } }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 ScreenToLocal(Vector3 p)
        {
            float nx = (p.x - Screen.width / 2f) / (Screen.width / 2f), ny = (p.y - Screen.height / 2f) / (Screen.height / 2f);
            return new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * ScreenToLocal(position));
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (ScreenToLocal(position) * position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = l.z == 0 ? 1e-6f : l.z;
            return new Vector3(l.x / (z * TanHalf * Aspect) * Screen.width / 2f + Screen.width / 2f,
                               l.y / (z * TanHalf) * Screen.height / 2f + Screen.height / 2f, l.z);
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var t in source.textures) textures[t.Key] = t.Value;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
        }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        [NonSerialized] HashSet<Material> instances = new HashSet<Material>();

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }

        /// <summary>This renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get { return Instance(0); }
            set { sharedMaterial = value; instances.Add(value); }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < shared.Length; i++) Instance(i); return sharedMaterials; }
            set { sharedMaterials = value; }
        }
        Material Instance(int i)
        {
            if (shared.Length <= i || shared[i] == null) return null;
            if (!instances.Contains(shared[i]))
            {
                shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                instances.Add(shared[i]);
            }
            return shared[i];
        }
        internal override void OnCopied() { instances = new HashSet<Material>(); }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        bool HasAlpha { get { return format != TextureFormat.RGB24 && format != TextureFormat.RGB565; } }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }
        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = Enumerable.Repeat(new Color(1, 1, 1, 1), w * h).ToArray();
        }

        static int Wrap(int v, int size) { return ((v % size) + size) % size; }
        /// <summary>
        /// Coordinates outside the texture always repeat here, so -1 gives the last column; Unity
        /// clamps or repeats them according to the texture's wrap mode, which this class does not
        /// have.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Wrap(y, height) * width + Wrap(x, width)]; }
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = GetPixel(x0, y0) * (1 - fx) + GetPixel(x0 + 1, y0) * fx;
            Color top = GetPixel(x0, y0 + 1) * (1 - fx) + GetPixel(x0 + 1, y0 + 1) * fx;
            return bottom * (1 - fy) + top * fy;
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = Stored(color);
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
            {
                Debug.LogError("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + width + ")");
                return;
            }
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[(y + j) * width + x + i] = Stored(colors[j * blockWidth + i]);
        }
        Color Stored(Color c)
        {
            return new Color(Mathf.Clamp01(c.r), Mathf.Clamp01(c.g), Mathf.Clamp01(c.b), HasAlpha ? Mathf.Clamp01(c.a) : 1);
        }
        /// <summary>
        /// Empty, since SetPixel and SetPixels already write the stored pixels; in Unity, Apply
        /// uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        /// <summary>Copies a rectangle of the screen image (origin bottom-left) to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Reads Host.ScreenImage, which holds only the main camera's background colour unless
            // the host assigns an image, rather than the rendered frame as in Unity.
            Texture2D screen = Host.ScreenImage;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    if (sx < screen.width && sy < screen.height && sx >= 0 && sy >= 0)
                        SetPixel(destX + i, destY + j, screen.GetPixel(sx, sy));
                }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = HasAlpha;
            int n = alpha ? 4 : 3;
            byte[] data = new byte[width * height * n];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int o = (y * width + x) * n;
                    data[o] = Byte(c.r); data[o + 1] = Byte(c.g); data[o + 2] = Byte(c.b);
                    if (alpha) data[o + 3] = Byte(c.a);
                }
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, width, height,
                    alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
        static byte Byte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255); }

        /// <summary>Decodes a PNG or JPG; the texture takes the image's size.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            format = TextureFormat.ARGB32;
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int o = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[o] / 255f, image.Data[o + 1] / 255f, image.Data[o + 2] / 255f, image.Data[o + 3] / 255f);
                }
            return true;
        }
    }

    public class GUISkin : Object { }
    public class GUIText : Behaviour { public string text = ""; }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Vector2 textureCoord;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Local-space hit along a local ray; t is in local ray units (direction not normalised).
        internal abstract bool LocalHit(Vector3 origin, Vector3 dir, out float t, out Vector2 uv);
        internal abstract Vector3[] LocalCorners();

        internal bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (!LocalHit(o, d, out float t, out Vector2 uv) || t < 0) return false;
            hit.point = transform.TransformPoint(o + d * t);
            hit.distance = Vector3.Distance(ray.origin, hit.point);
            hit.collider = this;
            hit.textureCoord = uv;
            return true;
        }
        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            Vector3[] w = LocalCorners().Select(c => transform.TransformPoint(c)).ToArray();
            min = new Vector3(w.Min(p => p.x), w.Min(p => p.y), w.Min(p => p.z));
            max = new Vector3(w.Max(p => p.x), w.Max(p => p.y), w.Max(p => p.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool LocalHit(Vector3 o, Vector3 d, out float t, out Vector2 uv)
        {
            uv = Vector2.zero;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near >= 0 ? near : far;
            return near <= far && far >= 0;
        }
        internal override Vector3[] LocalCorners()
        {
            var corners = new List<Vector3>();
            for (int i = 0; i < 8; i++)
                corners.Add(center + new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2));
            return corners.ToArray();
        }
    }

    /// <summary>Stands for a mesh collider on Unity's built-in Quad: 1x1 in local XY, centred.</summary>
    public class MeshCollider : Collider
    {
        /// <summary>
        /// Treats every mesh collider as the unit quad and hits its plane from either side; Unity
        /// tests the collider's real mesh and by default misses back faces.
        /// </summary>
        internal override bool LocalHit(Vector3 o, Vector3 d, out float t, out Vector2 uv)
        {
            uv = Vector2.zero;
            t = 0;
            if (Math.Abs(d.z) < 1e-9f) return false;
            t = -o.z / d.z;
            Vector3 p = o + d * t;
            if (Math.Abs(p.x) > 0.5f || Math.Abs(p.y) > 0.5f) return false;
            uv = new Vector2(p.x + 0.5f, p.y + 0.5f);
            return true;
        }
        internal override Vector3[] LocalCorners()
        {
            return new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        [NonSerialized] internal Vector3 force;

        public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }
        public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }

        internal void Step(float dt)
        {
            if (isKinematic) { force = Vector3.zero; return; }
            velocity += force / mass * dt;
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
            velocity *= Mathf.Max(0, 1 - drag * dt);
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }

        /// <summary>The nearest enabled collider on an active object within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (Collider c in Host.ActiveColliders())
                if (c.Raycast(ray, out RaycastHit h) && h.distance <= maxDistance && (!any || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    any = true;
                }
            return any;
        }
    }

    public class AnimationClip : Object
    {
        /// <summary>The clip's length in seconds; the host sets it when it builds a scene.</summary>
        public float length;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float speed = 1;
        public float time;
        public bool enabled;
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public float normalizedTime
        {
            get { return clip.length > 0 ? time / clip.length : 0; }
            set { time = value * clip.length; }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            states.Add(new AnimationState { clip = clip });
            if (this.clip == null) this.clip = clip;
        }
        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }
        /// <summary>Starts the clip from its current time and stops the others, unless it already plays.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in states) if (s != state) Rewind(s);
            state.enabled = true;
            return true;
        }
        /// <summary>
        /// Switches at once with no blend; Unity fades the other animations out over 0.3 seconds by
        /// default.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states) Rewind(s); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) Rewind(s); }
        static void Rewind(AnimationState s) { s.enabled = false; s.time = 0; }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                if (s.speed >= 0 && s.time >= s.length || s.speed < 0 && s.time <= 0) Rewind(s);
            }
        }
        internal override void OnCopied()
        {
            states = states.Select(s => new AnimationState { clip = s.clip, speed = s.speed, time = s.time, enabled = s.enabled }).ToList();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        [NonSerialized] bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; time = 0; }
        public void Stop() { playing = false; time = 0; }
        internal void Advance(float dt)
        {
            if (!playing) return;
            time += dt;
            if (time >= clip.length) Stop();
        }
    }
}
