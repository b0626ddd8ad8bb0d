// Stand-in for the Unity engine (UnityEngine): plain, draws nothing, no real physics. Time, input, stores, audio, camera, rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)World.time;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => World.frameCount;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(string name) => World.pendingLevel = name;
        public static void LoadLevel(int index)
        {
            if (index >= 0 && index < World.scenes.Count) World.pendingLevel = World.scenes[index].Key;
            else Debug.LogError("Level " + index + " couldn't be loaded because it is not registered");
        }
        public static void OpenURL(string url) => World.Log("url: " + url);
    }

    public enum KeyCode { None = 0, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static Touch[] current = new Touch[0];
        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetKey(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.UpArrow: return keys.Contains("up");
                case KeyCode.DownArrow: return keys.Contains("down");
                case KeyCode.LeftArrow: return keys.Contains("left");
                case KeyCode.RightArrow: return keys.Contains("right");
                default: return false;
            }
        }
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => World.Log(Text(message));
        public static void LogError(object message) => World.Log("ERROR: " + Text(message));
        /// <summary>
        /// These overloads do nothing here, while Unity draws the line in the Scene view and, for
        /// the duration overloads, keeps it for that many seconds.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => store.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => store.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => store.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetString(string key, string value) => store[key] = value ?? "";
        public static void SetInt(string key, int value) => store[key] = value;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static bool HasKey(string key) => store.ContainsKey(key);
        /// <summary>
        /// Does nothing here, so the values live only in the in-memory store and are gone when the
        /// process ends, while Unity writes the preferences to disk.
        /// </summary>
        public static void Save() { }
        // For the host: every stored key and value, sorted by key.
        public static IEnumerable<KeyValuePair<string, object>> All()
        {
            var keys = new List<string>(store.Keys);
            keys.Sort(System.StringComparer.Ordinal);
            foreach (var k in keys) yield return new KeyValuePair<string, object>(k, store[k]);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, System.Func<Object>> registry = new Dictionary<string, System.Func<Object>>();
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o)) return o;
            o = registry.TryGetValue(path, out var make) ? make() : Host.Placeholder?.Invoke(path);
            cache[path] = o;
            return o;
        }
        public static Object Load(string path, System.Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// Does nothing here, while Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class Network
    {
        /// <summary>
        /// Both properties give a fixed false here, while Unity's legacy networking gives true on a
        /// connected client or a running server.
        /// </summary>
        public static bool isClient => false;
        public static bool isServer => false;
    }

    public static class Social
    {
        /// <summary>
        /// Reports nothing here and calls the callback with false at once, while Unity passes the
        /// score to the active social platform.
        /// </summary>
        public static void ReportScore(long score, string board, System.Action<bool> callback) => callback?.Invoke(false);
    }

    // ---- audio ----
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        [System.NonSerialized] bool playing;
        public bool isPlaying => playing;
        /// <summary>
        /// No sound plays here, and isPlaying stays true until Stop, while Unity clears it when a
        /// non-looping clip ends.
        /// </summary>
        public void Play()
        {
            playing = clip != null;
            if (clip != null && !mute) World.Log("sound: " + clip.name);
        }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && !mute) World.Log("sound: " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    // ---- camera, lights ----
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f, fieldOfView = 60f, depth;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                foreach (var c in World.sceneComponents)
                    if (c is Camera cam && !cam.destroyed && cam.enabled && cam.go.activeInHierarchy && cam.go.tag == "MainCamera") return cam;
                return null;
            }
        }
        public static Camera mainCamera => main;
        public float aspect => Screen.width / (float)Screen.height;

        float Unit => 2f * orthographicSize / Screen.height;
        /// <summary>
        /// Always maps as an orthographic camera looking down +z and ignores the orthographic flag
        /// and the rotation, while Unity casts perspective rays when orthographic is false.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z), Vector3.forward);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    // ---- rendering ----
    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name, while Unity gives null when no shader of that
        /// name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [System.NonSerialized] bool ownMaterial;
        // Reading material gives this renderer its own copy, as in Unity.
        public Material material
        {
            get
            {
                if (!ownMaterial || sharedMaterial == null)
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material" };
                ownMaterial = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;
        public Vector3[] positions = new Vector3[0];
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => System.Array.Resize(ref positions, System.Math.Max(0, count));
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        /// <summary>
        /// Sets every normal to Vector3.up here, while Unity computes normals from the triangles.
        /// </summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.up;
        }
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh gives the shared mesh itself here, while Unity makes a copy of it for this
        /// filter the first time mesh is read.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10f;
    }
}
