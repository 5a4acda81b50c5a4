// Stand-in for the Unity engine (outside library): rendering, camera, light, audio, animation,
// collider, rigidbody and navigation components and their assets (Renderer, Material, Shader,
// Texture, Sprite, Mesh, Camera, Light, AudioSource, AudioClip, Animator, Animation, Collider,
// Rigidbody, NavMeshAgent, ...). Nothing is drawn, heard, simulated or path-found: each type keeps
// the values it is given; playing audio and legacy animations end after their clip's length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Per-component value table. The table is bound to the instance id of its owner, so a copy made
    // by Instantiate (which shares plain fields) starts from a private copy of the values.
    [Serializable]
    internal sealed class OwnedTable<TValue>
    {
        private Dictionary<string, TValue> values = new Dictionary<string, TValue>();
        private int ownerId;

        public Dictionary<string, TValue> For(Object owner)
        {
            int id = owner.GetInstanceID();
            if (ownerId != id)
            {
                values = new Dictionary<string, TValue>(values);
                ownerId = id;
            }
            return values;
        }
    }

    // ------------------------------------------------------------------ assets

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

        public Shader() { }

        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!byName.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                byName[name] = s;
            }
            return s;
        }

        public int maximumLOD { get; set; }
        public bool isSupported { get { return true; } }

        public static int PropertyToID(string name) { return Animator.StringToHash(name); }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        private HashSet<string> keywords = new HashSet<string>();

        public Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public string[] shaderKeywords
        {
            get { return keywords.ToArray(); }
            set { keywords = new HashSet<string>(value ?? new string[0]); }
        }

        public void CopyPropertiesFromMaterial(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            keywords = new HashSet<string>(source.keywords);
        }

        public bool HasProperty(string propertyName)
        {
            return colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || vectors.ContainsKey(propertyName)
                || textures.ContainsKey(propertyName) || offsets.ContainsKey(propertyName) || scales.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float f;
            return floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

        public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }

        public Vector4 GetVector(string propertyName)
        {
            Vector4 v;
            return vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero;
        }

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

    public class Texture : Object
    {
        public Texture() { }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width;
            base.height = height;
            this.format = format;
            pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
        }

        public TextureFormat format { get; private set; }

        private static Texture2D Filled(string name, Color c)
        {
            Texture2D t = new Texture2D(4, 4);
            for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = c;
            t.name = name;
            return t;
        }

        private static Texture2D white, black;
        public static Texture2D whiteTexture { get { return white ?? (white = Filled("White", Color.white)); } }
        public static Texture2D blackTexture { get { return black ?? (black = Filled("Black", Color.black)); } }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i];
        }

        public bool Resize(int width, int height)
        {
            base.width = width;
            base.height = height;
            pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
            return true;
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            base.width = width;
            base.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
    }

    public class Sprite : Object
    {
        public Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 center = (rect.size * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // pivot is given relative to the rect (0..1) and kept in pixels, as the engine does.
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.pixelsPerUnit = pixelsPerUnit;
            if (texture != null) s.name = texture.name;
            return s;
        }
    }

    public class Mesh : Object
    {
        public Mesh() { }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 mn = vertices[0], mx = vertices[0];
            foreach (Vector3 v in vertices)
            {
                mn = Vector3.Min(mn, v);
                mx = Vector3.Max(mx, v);
            }
            Bounds b = new Bounds();
            b.SetMinMax(mn, mx);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }
    }

    // ------------------------------------------------------------------ renderers

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];
        // Instance id of the renderer whose own material copies shared holds (0: none yet).
        private int instancedFor;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return false; } }
        public Bounds bounds { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                else shared = (Material[])shared.Clone();
                shared[0] = value;
                instancedFor = 0;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instancedFor = 0; }
        }

        // The first use of material/materials gives this renderer its own copies, as the engine does.
        private void Instance()
        {
            int id = GetInstanceID();
            if (instancedFor == id) return;
            Material[] own = new Material[shared.Length];
            for (int i = 0; i < shared.Length; i++)
            {
                if (shared[i] == null) continue;
                own[i] = new Material(shared[i]);
                own[i].name = shared[i].name + " (Instance)";
            }
            shared = own;
            instancedFor = id;
        }

        public Material material
        {
            get
            {
                Instance();
                return shared.Length > 0 ? shared[0] : null;
            }
            set
            {
                Instance();
                if (shared.Length == 0) shared = new Material[1];
                shared[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])shared.Clone();
            }
            set
            {
                shared = value == null ? new Material[0] : (Material[])value.Clone();
                instancedFor = GetInstanceID();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    // ------------------------------------------------------------------ camera and light

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        private float fixedAspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; }

        /// <summary>The first active and enabled camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    foreach (Camera c in g.GetComponents<Camera>())
                        if (c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get { return Engine.LiveObjects().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.isActiveAndEnabled).ToArray(); }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        private float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * TargetWidth, r.y * TargetHeight, r.width * TargetWidth, r.height * TargetHeight);
            }
            set
            {
                rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get
            {
                if (fixedAspect > 0f) return fixedAspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { fixedAspect = value; }
        }

        public void ResetAspect() { fixedAspect = -1f; }

        private Vector3 CamPosition { get { return transform != null ? transform.position : Vector3.zero; } }
        private Quaternion CamRotation { get { return transform != null ? transform.rotation : Quaternion.identity; } }

        // Half extents of the view at one unit of distance (perspective) or overall (orthographic).
        private Vector2 HalfExtents
        {
            get
            {
                if (orthographic) return new Vector2(orthographicSize * aspect, orthographicSize);
                float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
                return new Vector2(t * aspect, t);
            }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(CamPosition, CamRotation, Vector3.one).inverse; }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (orthographic)
                {
                    float h = orthographicSize, w = orthographicSize * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(CamRotation) * (position - CamPosition);
            Vector2 e = HalfExtents;
            float sx = orthographic ? e.x : e.x * c.z;
            float sy = orthographic ? e.y : e.y * c.z;
            return new Vector3(c.x / sx * 0.5f + 0.5f, c.y / sy * 0.5f + 0.5f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 e = HalfExtents;
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            float sx = orthographic ? e.x : e.x * position.z;
            float sy = orthographic ? e.y : e.y * position.z;
            Vector3 local = new Vector3(nx * sx, ny * sy, position.z);
            return CamPosition + CamRotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(
                p.width != 0f ? (position.x - p.x) / p.width : 0f,
                p.height != 0f ? (position.y - p.y) / p.height : 0f,
                position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 start = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? CamRotation * Vector3.forward : start - CamPosition;
            return new Ray(start, dir);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public void Render() { }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
    }

    // ------------------------------------------------------------------ audio

    public class AudioClip : Object
    {
        public AudioClip() { }

        /// <summary>A placeholder clip: a name and a length in seconds, no samples.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples { get { return (int)(length * frequency); } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
            c.channels = channels;
            c.frequency = frequency;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private bool paused;
        private float position;
        private float startedAt;
        private int startedFrame = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>The last clip given to PlayOneShot (one-shots do not change clip or isPlaying).</summary>
        public AudioClip lastOneShot { get; private set; }

        // Audio keeps its own clock: it runs on unscaled time, so a zero timeScale does not stop it.
        private static float Now { get { return Time.realtimeSinceStartup; } }

        private float Elapsed
        {
            get
            {
                if (!playing || paused) return position;
                return position + (Now - startedAt) * Math.Abs(pitch);
            }
        }

        private void Refresh()
        {
            if (!playing || paused) return;
            if (clip == null) { playing = false; position = 0f; return; }
            if (loop) return;
            // A clip plays for at least the frame it was started in.
            if (Engine.Frame > startedFrame && Elapsed >= clip.length)
            {
                playing = false;
                position = 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                Refresh();
                return playing && !paused;
            }
        }

        public float time
        {
            get
            {
                Refresh();
                float t = Elapsed;
                if (clip != null && clip.length > 0f && loop) t %= clip.length;
                return t;
            }
            set
            {
                position = value;
                startedAt = Now;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            position = 0f;
            startedAt = Now;
            startedFrame = Engine.Frame;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        public void Pause()
        {
            Refresh();
            if (!playing || paused) return;
            position = Elapsed;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt = Now;
        }

        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        private void OnEnable()
        {
            if (playOnAwake && clip != null && !playing) Play();
        }

        private void OnDisable()
        {
            Stop();
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // ------------------------------------------------------------------ animation

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
    }

    public struct AnimatorStateInfo
    {
        internal int nameHash;

        public int shortNameHash { get { return nameHash; } }
        public int fullPathHash { get { return nameHash; } }
        public float normalizedTime { get { return 0f; } }
        public float length { get { return 0f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class Animator : Behaviour
    {
        private OwnedTable<object> parameters = new OwnedTable<object>();
        private OwnedTable<string> layerStates = new OwnedTable<string>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public int layerCount { get { return 1; } }

        private Dictionary<string, object> Params { get { return parameters.For(this); } }
        private Dictionary<string, string> States { get { return layerStates.For(this); } }

        public static int StringToHash(string name)
        {
            // FNV-1a over UTF-16 code units: deterministic across runs.
            unchecked
            {
                uint h = 2166136261;
                foreach (char ch in name ?? "")
                {
                    h ^= ch;
                    h *= 16777619;
                }
                return (int)h;
            }
        }

        private T Get<T>(string name, T fallback)
        {
            object v;
            if (Params.TryGetValue(name, out v) && v is T) return (T)v;
            return fallback;
        }

        public void SetTrigger(string name) { Params[name] = true; }
        public void ResetTrigger(string name) { Params[name] = false; }

        public void SetBool(string name, bool value) { Params[name] = value; }
        public bool GetBool(string name) { return Get(name, false); }

        public void SetFloat(string name, float value) { Params[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { Params[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }

        public void SetInteger(string name, int value) { Params[name] = value; }
        public int GetInteger(string name) { return Get(name, 0); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            States[(layer < 0 ? 0 : layer).ToString()] = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }

        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string state;
            States.TryGetValue(layerIndex.ToString(), out state);
            return new AnimatorStateInfo { nameHash = state == null ? 0 : StringToHash(state) };
        }

        public void Rebind() { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public AnimationClip() { }

        /// <summary>A placeholder clip: a name and a length in seconds.</summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    [Serializable]
    public class AnimationState
    {
        private float baseTime;
        private float baseAt;
        private float stateSpeed = 1f;
        internal bool playing;
        internal int playFrame = -1;

        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }

        private static float Now { get { return Time.time; } }

        private float Raw { get { return playing ? baseTime + (Now - baseAt) * stateSpeed : baseTime; } }

        private WrapMode EffectiveWrap
        {
            get
            {
                if (wrapMode != WrapMode.Default) return wrapMode;
                if (clip != null && clip.wrapMode != WrapMode.Default) return clip.wrapMode;
                return WrapMode.Once;
            }
        }

        // Ends a once-played state when its time leaves the clip; the time goes back to the start.
        internal void Refresh()
        {
            if (!playing) return;
            WrapMode w = EffectiveWrap;
            if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return;
            if (Engine.Frame <= playFrame) return;
            float t = Raw;
            if ((stateSpeed >= 0f && t >= length) || (stateSpeed < 0f && t <= 0f))
            {
                playing = false;
                baseTime = 0f;
            }
        }

        public bool enabled
        {
            get { Refresh(); return playing; }
            set
            {
                if (value == playing) return;
                if (value) Start(); else { baseTime = Raw; playing = false; }
            }
        }

        internal void Start()
        {
            playing = true;
            baseAt = Now;
            playFrame = Engine.Frame;
        }

        internal void StopState()
        {
            playing = false;
            baseTime = 0f;
        }

        public float speed
        {
            get { return stateSpeed; }
            set
            {
                baseTime = Raw;
                baseAt = Now;
                stateSpeed = value;
            }
        }

        public float time
        {
            get
            {
                Refresh();
                float t = Raw;
                WrapMode w = EffectiveWrap;
                if (length > 0f && w == WrapMode.ClampForever) t = Mathf.Clamp(t, 0f, length);
                return t;
            }
            set
            {
                baseTime = value;
                baseAt = Now;
            }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            RemoveClip(newName);
            states.Add(new AnimationState(newName, clip));
        }

        public void RemoveClip(string clipName)
        {
            states.RemoveAll(s => s.name == clipName);
        }

        public int GetClipCount() { return states.Count; }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.clip : null;
        }

        private AnimationState DefaultState()
        {
            if (clip == null) return null;
            AnimationState s = states.FirstOrDefault(x => x.clip == clip);
            if (s == null)
            {
                s = new AnimationState(clip.name, clip);
                states.Add(s);
            }
            return s;
        }

        public AnimationState this[string name]
        {
            get
            {
                DefaultState();
                return states.FirstOrDefault(s => s.name == name);
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states) s.Refresh();
                return states.Any(s => s.playing);
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            s.Refresh();
            return s.playing;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode)
        {
            AnimationState s = DefaultState();
            if (s == null) return false;
            return Start(s);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            return Start(s);
        }

        private bool Start(AnimationState s)
        {
            foreach (AnimationState other in states)
                if (other != s && other.playing) other.StopState();
            s.Refresh();
            if (!s.playing) s.Start();
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState s in states) s.StopState();
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) s.StopState();
        }

        public void Rewind()
        {
            foreach (AnimationState s in states) s.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = this[name];
            if (s != null) s.time = 0f;
        }

        public void Sample() { }

        public IEnumerator GetEnumerator()
        {
            DefaultState();
            return states.ToList().GetEnumerator();
        }

        private void OnEnable()
        {
            if (playAutomatically && clip != null) Play();
        }

        private void OnDisable()
        {
            Stop();
        }
    }

    // ------------------------------------------------------------------ physics (kept values only)

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                if (t == null) return new Bounds(center, size);
                return new Bounds(t.TransformPoint(center), Vector3.Scale(size, t.lossyScale));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t != null ? t.lossyScale : Vector3.one;
                float r = radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                return new Bounds(t != null ? t.TransformPoint(center) : center, new Vector3(2f * r, 2f * r, 2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        /// <summary>Moves by the motion with nothing in the way (no collision world here).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (transform != null) transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = CollisionFlags.None;
            return collisionFlags;
        }

        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        public bool IsSleeping() { return false; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
        public Collider otherCollider { get; set; }
    }

    public class Collision
    {
        public Collision() { contacts = new ContactPoint[0]; }

        /// <summary>A contact with the other collider, for whoever reports a collision.</summary>
        public Collision(Collider other, Vector3 relativeVelocity)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            contacts = new ContactPoint[0];
        }

        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    // ------------------------------------------------------------------ navigation (old UnityEngine form)

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    /// <summary>
    /// No navigation mesh is baked here: the whole world counts as walkable, so the nearest walkable
    /// point to any position is the position itself, and a path is the straight line to it.
    /// </summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = areaMask, hit = true };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasTarget;
        private bool stopped;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public float baseOffset { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int areaMask { get; set; } = -1;
        public int avoidancePriority { get; set; } = 50;
        public Vector3 velocity { get; set; }

        public bool pathPending { get { return false; } }
        public bool hasPath { get { return hasTarget; } }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        public Vector3 destination
        {
            get { return hasTarget ? target : (transform != null ? transform.position : Vector3.zero); }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasTarget = true;
            return true;
        }

        public void ResetPath() { hasTarget = false; }

        /// <summary>Straight-line distance from the agent to its destination; 0 without a path.</summary>
        public float remainingDistance
        {
            get { return hasTarget && transform != null ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public Vector3 nextPosition
        {
            get { return transform != null ? transform.position : Vector3.zero; }
            set { if (transform != null) transform.position = value; }
        }

        public Vector3 steeringTarget { get { return destination; } }

        /// <summary>The velocity the agent would take toward its destination (the agent itself does not move).</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                if (!hasTarget || stopped || transform == null) return Vector3.zero;
                Vector3 d = target - transform.position;
                if (d.magnitude <= stoppingDistance) return Vector3.zero;
                return d.normalized * speed;
            }
        }

        public bool isStopped { get { return stopped; } set { stopped = value; } }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        public bool Warp(Vector3 newPosition)
        {
            if (transform != null) transform.position = newPosition;
            return true;
        }
    }
}
