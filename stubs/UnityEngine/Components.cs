// Stand-in for the Unity engine (outside library): rendering, camera, audio, animation,
// collider and navigation components and their assets (Renderer, Material, Shader,
// Texture, Sprite, Camera, AudioSource, AudioClip, Animator, Animation, Collider,
// NavMeshAgent, ...). Nothing is drawn, heard, simulated or path-found: each type keeps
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
        public Shader() { }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        private HashSet<string> keywords = new HashSet<string>();

        public Material() { }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        public void CopyPropertiesFromMaterial(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            keywords = new HashSet<string>(source.keywords);
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public Texture() { }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width;
            base.height = height;
            this.format = format;
            pixels = new Color[Math.Max(0, width) * Math.Max(0, height)];
        }

        public TextureFormat format { get; private set; }
    }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    // ------------------------------------------------------------------ renderers

    public class Renderer : Component
    {
        private Material[] shared = new Material[0];
        // Instance id of the renderer whose own material copies shared holds (0: none yet).
        private int instancedFor;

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
    }

    // ------------------------------------------------------------------ camera

    public class Camera : Behaviour
    {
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
    }

    // ------------------------------------------------------------------ audio

    public class AudioClip : Object
    {
        /// <summary>A placeholder clip: a name and a length in seconds, no samples.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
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
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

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

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            position = 0f;
            startedAt = Now;
            startedFrame = Engine.Frame;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null && !playing) Play();
        }

        private void OnDisable()
        {
            Stop();
        }
    }

    // ------------------------------------------------------------------ animation

    public class Animator : Behaviour
    {
        private OwnedTable<object> parameters = new OwnedTable<object>();

        private Dictionary<string, object> Params { get { return parameters.For(this); } }

        private T Get<T>(string name, T fallback)
        {
            object v;
            if (Params.TryGetValue(name, out v) && v is T) return (T)v;
            return fallback;
        }

        /// <summary>
        /// The trigger is stored as true and stays set, since no state machine runs here to consume
        /// it. In Unity, a transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { Params[name] = true; }

        public bool GetBool(string name) { return Get(name, false); }

        public void SetFloat(string name, float value) { Params[name] = value; }
    }

    public class AnimationClip : Object
    {
        /// <summary>A placeholder clip: a name and a length in seconds.</summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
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

        private static float Now { get { return Time.time; } }

        private float Raw { get { return playing ? baseTime + (Now - baseAt) * stateSpeed : baseTime; } }

        // Ends a once-played state when its time leaves the clip; the time goes back to the start.
        internal void Refresh()
        {
            if (!playing) return;
            if (Engine.Frame <= playFrame) return;
            float t = Raw;
            if ((stateSpeed >= 0f && t >= length) || (stateSpeed < 0f && t <= 0f))
            {
                playing = false;
                baseTime = 0f;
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
                return Raw;
            }
            set
            {
                baseTime = value;
                baseAt = Now;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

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

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states) s.Refresh();
                return states.Any(s => s.playing);
            }
        }

        public bool Play()
        {
            AnimationState s = DefaultState();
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

        public void Stop()
        {
            foreach (AnimationState s in states) s.StopState();
        }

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
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
    }

    public class Collision
    {
        /// <summary>
        /// Nothing sets collider here, so collider and gameObject are always null, unlike Unity,
        /// which fills them with the other object's collider.
        /// </summary>
        public Collider collider { get; private set; }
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

    /// <summary>
    /// No navigation mesh is baked here: the whole world counts as walkable, so the nearest walkable
    /// point to any position is the position itself, and a path is the straight line to it.
    /// </summary>
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance never makes this fail, and mask echoes the areaMask passed in. Unity
            // returns false when no walkable point lies within maxDistance and reports the area of
            // the point it found.
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = areaMask, hit = true };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasTarget;

        public float stoppingDistance { get; set; }

        /// <summary>
        /// Always false, as no path is ever computed here, while Unity reports true while a
        /// requested path is still being calculated.
        /// </summary>
        public bool pathPending { get { return false; } }

        /// <summary>Straight-line distance from the agent to its destination; 0 without a path.</summary>
        public float remainingDistance
        {
            // Nothing here sets hasTarget, so this always gives 0. Unity gives the length left
            // along the path, or infinity when that is not known.
            get { return hasTarget && transform != null ? Vector3.Distance(transform.position, target) : 0f; }
        }
    }
}
