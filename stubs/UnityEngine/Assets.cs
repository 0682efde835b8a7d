// Stand-in for Unity's asset and media types: textures (PNG decoded to pixels), sprites,
// materials, audio clips and sources (a clip plays for its length, no sound), cameras (no
// rendering), rigidbodies, particles, legacy animations, curves, WWW downloads and scene loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// This always clamps out-of-range coordinates to the edge, whereas Unity clamps or repeats
        /// them according to the texture's wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        /// <summary>
        /// This does nothing here because pixels are read straight from the array, whereas in Unity
        /// the changes are uploaded to the GPU.
        /// </summary>
        public void Apply() { }
        internal override Object CloneAsset() { Texture2D t = (Texture2D)MemberwiseClone(); t.pixels = GetPixels(); return t; }

        /// <summary>Decodes an 8-bit non-interlaced PNG (grey, RGB, grey+alpha or RGBA).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 33 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            int w = 0, h = 0, type = 0;
            MemoryStream idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int len = (data[p] << 24) | (data[p + 1] << 16) | (data[p + 2] << 8) | data[p + 3];
                string kind = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                if (kind == "IHDR")
                {
                    w = (data[p + 8] << 24) | (data[p + 9] << 16) | (data[p + 10] << 8) | data[p + 11];
                    h = (data[p + 12] << 24) | (data[p + 13] << 16) | (data[p + 14] << 8) | data[p + 15];
                    // Unity also loads JPG and 16-bit or interlaced PNG; this stub returns false
                    // for those and leaves the texture unchanged.
                    if (data[p + 16] != 8 || data[p + 20] != 0) return false;
                    type = data[p + 17];
                }
                else if (kind == "IDAT") idat.Write(data, p + 8, len);
                p += 12 + len;
            }
            int channels = type == 0 ? 1 : type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 0;
            if (channels == 0 || w == 0) return false;
            idat.Position = 0;
            byte[] raw;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) { MemoryStream o = new MemoryStream(); z.CopyTo(o); raw = o.ToArray(); }
            int stride = w * channels;
            byte[] prev = new byte[stride], line = new byte[stride];
            Resize(w, h);
            for (int y = 0; y < h; y++)
            {
                int filter = raw[y * (stride + 1)];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int x = raw[y * (stride + 1) + 1 + i];
                    int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    line[i] = (byte)(x + pred);
                }
                for (int px = 0; px < w; px++)
                {
                    int o = px * channels;
                    float r = line[o] / 255f, g = channels >= 3 ? line[o + 1] / 255f : r, bl = channels >= 3 ? line[o + 2] / 255f : r;
                    float al = channels == 4 ? line[o + 3] / 255f : channels == 2 ? line[o + 1] / 255f : 1f;
                    pixels[(h - 1 - y) * w + px] = new Color(r, g, bl, al);
                }
                byte[] t = prev; prev = line; line = t;
            }
            return true;
        }
        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }

    public class Cubemap : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        /// <summary>
        /// The sprite always covers the whole texture, whereas Unity's Sprite.Create takes a rect
        /// and pivot that may cover only part of it.
        /// </summary>
        public static Sprite Create(Texture2D tex) { return new Sprite { texture = tex, name = tex.name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string property, Texture t) { textures[property] = t; }
        public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetColor(string property, Color c) { colors[property] = c; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
        internal static AudioClip FromWav(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28), size = 0;
            for (int p = 12; p + 8 <= wav.Length; p += 8 + BitConverter.ToInt32(wav, p + 4))
                if (wav[p] == 'd' && wav[p + 1] == 'a' && wav[p + 2] == 't' && wav[p + 3] == 'a') { size = BitConverter.ToInt32(wav, p + 4); break; }
            return new AudioClip { length = byteRate > 0 ? (float)size / byteRate : 0 };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, spatialBlend;
        internal double playStart = -1;
        public bool isPlaying
        {
            get
            {
                if (playStart < 0 || clip == null || !enabledFlag || !gameObject.activeInHierarchy) return false;
                return loop || Engine.time - playStart < clip.length;
            }
        }
        public void Play() { playStart = Engine.time; }
        public void Stop() { playStart = -1; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>A ray from the camera through a screen point (fieldOfView is the vertical field of view).</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float k = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * k * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * k, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
        /// <summary>Screen pixels of a world point (z is the depth in front of the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Math.Abs(l.z) < 1e-5f) return new Vector3(0, 0, l.z);
            // This maps onto the whole Screen, while Unity uses the camera's own pixel rect.
            float x = l.x / l.z / (k * Screen.width / Screen.height), y = l.y / l.z / k;
            return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, l.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
    }

    public class ParticleSystem : Component
    {
        public bool loop, isPlaying;
        /// <summary>
        /// In Unity, isPlaying is read-only and turns false when a non-looping system ends, but
        /// here it stays true until Stop is called.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying stays true until Stop is called, whatever the wrapMode, unlike Unity,
        /// where a clip that is not looping stops on its own.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
        /// <summary>Linear between keys, held flat outside them.</summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            // This interpolates linearly between keys, unlike Unity, which uses the keys'
            // tangents, so a curve with three or more keys bends differently.
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>A download: a local path or file:// is read from disk; http(s) is fetched in the background from GAME_ADS_SERVER.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        public string url { get; private set; }
        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                task = Redirect(url) is string to ? http.GetByteArrayAsync(to) : Task.FromException<byte[]>(new HttpRequestException("no network here: GAME_ADS_SERVER is not set"));
            else
            {
                try { task = Task.FromResult(File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url)); }
                catch (Exception e) { task = Task.FromException<byte[]>(e); }
            }
        }
        /// <summary>The address is replaced by the base in GAME_ADS_SERVER (the ad server stand-in on this machine); without it, null: no request leaves.</summary>
        static string Redirect(string url)
        {
            string to = Environment.GetEnvironmentVariable("GAME_ADS_SERVER");
            if (string.IsNullOrEmpty(to)) return null;
            Uri u = new Uri(url);
            return to.TrimEnd('/') + u.PathAndQuery;
        }
        /// <summary>
        /// This waits up to 10 seconds for the download, whereas Unity's isDone returns at once.
        /// </summary>
        public bool isDone { get { try { task.Wait(TimeSpan.FromSeconds(10)); } catch (Exception) { } return task.IsCompleted; } }
        public string error { get { return isDone && !task.IsCompletedSuccessfully ? task.Exception?.InnerException?.Message ?? "failed" : null; } }
        public byte[] bytes { get { return isDone && task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                t.name = Path.GetFileNameWithoutExtension(url);
                return t;
            }
        }
        public void Dispose() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;
        internal AsyncOperation(string scene) { sceneName = scene; }
        public bool allowSceneActivation = true;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        internal void Advance() { progress = Math.Min(0.9f, progress + 0.3f); }
        internal void Finish() { progress = 1f; isDone = true; }
    }
}
