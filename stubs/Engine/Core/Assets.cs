// Stand-in for the Unity engine: assets (Texture2D, Sprite, Font, TextAsset, AudioClip, Material...) and the
// art/sound components (SpriteRenderer, AudioSource, Animator, Animation, ParticleSystem, Camera, colliders).
// They hold their values and answer as a blank device would; nothing is drawn or heard.
using System;
using System.Text;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "white" };
        public Color GetPixel(int x, int y) => m_Pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] c) { m_Pixels = (Color[])c.Clone(); }
        public void Apply() { }
        /// <summary>
        /// Always false here and the texture stays as it was; Unity decodes PNG or JPG data into
        /// the texture and returns true on success.
        /// </summary>
        public bool LoadImage(byte[] data) => false;
        /// <summary>
        /// Always an empty array here, unlike Unity, which returns the encoded PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
        public bool Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; return true; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border => Vector4.zero;
        /// <summary>
        /// Centred on the origin whatever the pivot; in Unity the pivot shifts the bounds.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public bool dynamic => true;
        public int fontSize => 0;
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname);
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes => m_Bytes;
        public long dataSize => m_Bytes.Length;
        public override string ToString() => text;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int samples => (int)(length * frequency);
        public int frequency => 44100;
        public int channels => 2;
        public AudioDataLoadState loadState { get; private set; }
        public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
        /// <summary>
        /// The channels and frequency arguments only set the length here, and the clip still
        /// reports 2 channels at 44100 Hz, while Unity keeps the values given.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, where Unity returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        /// <summary>
        /// Float properties are dropped here and GetFloat gives 0; Unity stores each named
        /// property.
        /// </summary>
        public void SetFloat(string n, float v) { }
        public float GetFloat(string n) => 0f;
        /// <summary>
        /// Only "_Color" is stored, GetColor returns that one colour for any name, and SetTexture
        /// sets mainTexture for any name, whereas Unity keeps every property by name.
        /// </summary>
        public void SetColor(string n, Color c) { if (n == "_Color") color = c; }
        public Color GetColor(string n) => color;
        public void SetTexture(string n, Texture t) { mainTexture = t; }
    }

    public class RuntimeAnimatorController : Object { }
    public sealed class AnimationClip : Object { public float length { get; set; } = 1f; }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    // ---- components ----
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material material { get; set; }
        public Material sharedMaterial { get => material; set => material = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Zero size at the object's position here; Unity gives the world bounds of what the
        /// renderer draws.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // Plays for the clip's length (a placeholder clip lasts one second), by the engine's clock.
    public sealed class AudioSource : Behaviour
    {
        double m_Start = double.NegativeInfinity;
        bool m_Paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool isPlaying => !m_Paused && clip != null && (loop ? m_Start > double.NegativeInfinity : Time.s_Time < m_Start + clip.length);
        public float time { get => isPlaying ? (float)((Time.s_Time - m_Start) % Math.Max(clip.length, 1e-3f)) : 0f; set => m_Start = Time.s_Time - value; }
        public void Play() { m_Start = Time.s_Time; m_Paused = false; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { m_Start = Time.s_Time + delay; m_Paused = false; }
        public void Stop() { m_Start = double.NegativeInfinity; m_Paused = false; }
        public void Pause() { m_Paused = true; }
        public void UnPause() { m_Paused = false; }
        /// <summary>
        /// Does nothing and leaves isPlaying unchanged, unlike Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Time;
        public bool IsName(string name) => m_Name == name || (m_Name != null && m_Name.EndsWith("." + name));
        public float normalizedTime => m_Time;
        public float length => 1f;
        public int shortNameHash => m_Name?.GetHashCode() ?? 0;
    }

    public sealed class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, object> m_Params = new System.Collections.Generic.Dictionary<string, object>();
        internal string m_State;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; }
        public void CrossFade(string stateName, float duration) => Play(stateName);
        public void Update(float deltaTime) { }
        public void Rebind() { m_State = null; }
        public void SetTrigger(string name) => m_Params[name] = true;
        public void ResetTrigger(string name) => m_Params.Remove(name);
        public void SetBool(string name, bool v) => m_Params[name] = v;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int v) => m_Params[name] = v;
        public int GetInteger(string name) => m_Params.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float v) => m_Params[name] = v;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f;
        /// <summary>
        /// Always reports normalizedTime 1 and, through AnimatorStateInfo, length 1, so every state
        /// reads as finished at once; Unity reports real progress.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { m_Name = m_State, m_Time = 1f };
    }

    public sealed class Animation : Behaviour
    {
        string m_Playing;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying => m_Playing != null;
        public bool IsPlaying(string name) => m_Playing == name;
        public bool Play() { m_Playing = clip?.name ?? ""; return true; }
        public bool Play(string animation) { m_Playing = animation; return true; }
        public void CrossFade(string animation) => Play(animation);
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public sealed class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;
        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing;
        public bool isEmitting => isPlaying;
        /// <summary>
        /// Always 0 here, and Emit does nothing; Unity counts the live particles.
        /// </summary>
        public int particleCount => 0;
        public float duration => 1f;
        public float time { get; set; }
        public void Play() => Play(true);
        public void Play(bool withChildren) { Each(withChildren, p => { p.m_Playing = true; p.m_Paused = false; }); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { Each(withChildren, p => { p.m_Playing = false; p.m_Paused = false; }); }
        public void Pause(bool withChildren = true) { Each(withChildren, p => p.m_Paused = true); }
        public void Clear(bool withChildren = true) { Each(withChildren, p => p.time = 0f); }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { }
        public void Emit(int count) { }
        public bool IsAlive(bool withChildren = true) => m_Playing;
        void Each(bool withChildren, Action<ParticleSystem> f)
        {
            if (!withChildren) { f(this); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    // The screen is an overlay canvas: screen points and world points are the same.
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.m_Destroyed || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c == null || !c.enabled) continue;
                    // Unity returns null when no enabled camera is tagged MainCamera, but this
                    // falls back to the first enabled camera it finds.
                    if (go.CompareTag("MainCamera")) return c;
                    first ??= c;
                }
                return first;
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 6.4f;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => WorldToViewportPoint(p);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }
}
