// Stand-in for the Unity engine (headless): physics bodies and trigger boxes, renderers and the camera's
// view box, plain media types, time, input, logging, saved prefs, resources and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    /// <summary>An axis-aligned trigger box of size (scaled) around the object's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class BoxCollider : Collider { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Behaviour
    {
        public Material material;
        public Vector3 size = Vector3.one;
        internal bool visible;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>Sees a box of the play plane (x by z) centred under the camera.</summary>
    public class Camera : Behaviour
    {
        public float viewWidth = 20f;
        public float viewDepth = 36f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }
        internal bool Sees(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= viewWidth / 2f && Math.Abs(p.z - c.z) <= viewDepth / 2f;
        }
        /// <summary>Screen pixels onto the view box; z is the distance below the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            // Unlike Unity's perspective projection, this is a flat linear map: with the camera at
            // the origin, screen point (540, 960, 10) gives (0, -10, 0).
            return new Vector3(c.x + (screen.x / Screen.width - 0.5f) * viewWidth, c.y - screen.z,
                c.z + (screen.y / Screen.height - 0.5f) * viewDepth);
        }
        /// <summary>Nothing is drawn here, so the target texture stays blank.</summary>
        public void Render() { }
    }

    public class Light : Behaviour { }
    public class Canvas : Behaviour { }
    public class TextMesh : Component { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// These three calls play no sound and record nothing here, unlike Unity.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener { public static float volume = 1f; }

    /// <summary>Records the clip it was told to play; clips have no length, so nothing stays playing.</summary>
    public class Animation : Behaviour
    {
        public string clip = "";
        public string lastPlayed;
        public bool isPlaying { get { return false; } }
        public bool Play() { return Play(clip); }
        public bool Play(string animation) { lastPlayed = animation; return true; }
        public void PlayQueued(string animation) { lastPlayed = animation; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color32[width * height]; }

        /// <summary>Nothing is ever drawn into a render target here, so the pixels read stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }

        /// <summary>A real PNG: RGBA, 8 bits, rows top first, zlib-compressed.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4);
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 40f;
        static int level = 1;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size that code may overwrite, whereas Unity's Screen.width and height
        /// are read-only and follow the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.step * timeScale; } }
        public static float fixedDeltaTime { get { return Engine.step; } }
    }

    /// <summary>
    /// Only these keys exist here, far fewer than Unity's KeyCode.
    /// </summary>
    public enum KeyCode { None, Escape, Space, Return, A, B, C, D }

    /// <summary>Keys and the pointer are set by the host for the frames it chooses.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool held, wasHeld;
        public static Vector3 mousePosition;

        public static void PressKey(KeyCode key) { pressed.Add(key); }
        public static void Hold(float x, float y) { held = true; mousePosition = new Vector3(x, y, 0f); }
        public static void Release() { held = false; wasHeld = false; pressed.Clear(); down.Clear(); }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            mouseDown = held && !wasHeld;
            wasHeld = held;
        }
        static bool mouseDown;
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 ever answers here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            Engine.logs.Add(line);
            Engine.output?.Invoke(line);
        }
        public static void Log(object message) { Write(Convert.ToString(message)); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        /// <summary>
        /// Does nothing here, whereas in the Unity editor it pauses play mode.
        /// </summary>
        public static void Break() { }
    }

    public static class Application
    {
        /// <summary>
        /// A "save" folder under the working directory here, unlike Unity's read-only per-platform
        /// path.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static int targetFrameRate = -1;
        public static void Quit() { Engine.quitRequested = true; Debug.Log("Application.Quit"); Engine.Broadcast("OnApplicationQuit"); }
        /// <summary>
        /// Only logged here; Unity opens the address in the browser or matching app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int cut = line.IndexOf('\t');
                        // A stored value holding a real backslash followed by n comes back with a
                        // line break in its place here, so such text does not round-trip as it
                        // does in Unity.
                        if (cut > 0) values[line.Substring(0, cut)] = line.Substring(cut + 1).Replace("\\n", "\n");
                    }
                return values;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", "\\n"));
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    /// <summary>Reads Resources/&lt;path&gt;.txt beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Any type but TextAsset, and any file not ending in .txt, gives null here, while
            // Unity also loads prefabs, textures and other asset kinds.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The named scene is rebuilt at the end of the frame from the builder the host registered.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The engine's own platform until another is activated: a local user, nothing kept.</summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        public void ReportScore(long score, string board, Action<bool> callback) { callback(authenticated); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(authenticated); }
        public void ShowAchievementsUI() { Debug.Log("Achievements UI"); }
        public void ShowLeaderboardUI() { Debug.Log("Leaderboard UI"); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active = new Local();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : UnityEngine.MonoBehaviour { }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : UnityEngine.Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>No fading here: the alpha is set at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
    public class Button : Behaviour { }
    /// <summary>
    /// A plain field here with no range or change event; Unity's Slider clamps value to
    /// minValue..maxValue and raises onValueChanged.
    /// </summary>
    public class Slider : Behaviour { public float value; }
}
