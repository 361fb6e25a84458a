// Stand-in for UnityEngine's sound, animation and rendering parts: AudioSource, AudioClip, Animator, ParticleSystem, Renderer, Material, Light, Texture2D, TextureFormat. State only: no sound or pixels.
using System.Collections.Generic;
using SkiaSharp;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>Plays until stopped; a disabled or inactive one does not play; one set to play on awake starts when enabled.</summary>
    public class AudioSource : Behaviour
    {
        internal bool playing;
        public float volume = 1;
        public bool playOnAwake;

        bool CanPlay { get { return enabled && gameObject.activeInHierarchy; } }
        public bool isPlaying { get { return playing && CanPlay; } }
        public void Play() { if (CanPlay) playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        internal override void OnEnabledChanged()
        {
            if (!enabled)
            {
                playing = false;
            }
            else if (playOnAwake)
            {
                Play();
            }
        }
        internal override void OnCloned() { playing = false; }
    }

    /// <summary>Keeps the parameters it is given; a clone has its own copy of them.</summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        internal override void OnCloned() { parameters = new Dictionary<string, object>(parameters); }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string contents) { name = contents; }
        internal Material(Material source) { name = source.name; color = source.color; }
    }

    /// <summary>material hands out this renderer's own copy of the shared material, as Unity's does.</summary>
    public class Renderer : Component
    {
        Material shared = new Material("Default");
        Material[] own;

        public Material material
        {
            get { return materials[0]; }
            set { shared = value; own = new[] { value }; }
        }

        public Material[] materials
        {
            get { if (own == null) own = new[] { new Material(shared) }; return own; }
        }

        internal override void OnCloned() { if (own != null) shared = own[0]; own = null; }
    }

    public class Light : Behaviour { }

    public enum TextureFormat { RGB24 }

    /// <summary>ReadPixels copies the blank screen; EncodeToJPG encodes it with SkiaSharp.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        SKBitmap bitmap;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Opaque);
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            using (SKCanvas canvas = new SKCanvas(bitmap)) canvas.Clear(SKColors.Black);
        }

        public void Apply() { }

        public byte[] EncodeToJPG()
        {
            using (SKData data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 75)) return data.ToArray();
        }
    }
}
