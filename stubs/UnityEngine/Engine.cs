// Stand-in for Unity's engine (UnityEngine), which can't be had here: time, logging, the application, player
// prefs, the web, the on-screen keyboard, and the components that only keep the values they are given
// (nothing is drawn or played).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get { return UnityHost.FrameTime; } }
        public static float time { get { return (float)UnityHost.time; } }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public sealed class Application
    {
        /// <summary>The bundle version of the player settings.</summary>
        public static string version { get { return "1.0.0"; } }
        public static void LoadLevel(int index) { UnityHost.RequestLoad(index); }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            UnityHost.RequestLoad(UnityHost.SceneIndex(levelName));
            return new AsyncOperation();
        }
    }

    /// <summary>The stand-in device's screen, in pixels.</summary>
    public sealed class Screen
    {
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// Always the same text here, where Unity gives an identifier of the device it runs on.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "standin-device"; } }
    }

    /// <summary>In memory for the life of the process.</summary>
    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }

    #region Components that keep their values
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
    }
    public sealed class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public int vertexCount;
        public Color[] colors;
    }
    public sealed class MeshFilter : Component
    {
        Mesh _mesh;
        public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } set { _mesh = value; } }
    }

    public sealed class Camera : Behaviour { public float depth; }
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
    }

    public sealed class AudioClip : Object { }
    public sealed class AudioSource : Behaviour
    {
        public bool mute, loop;
        public AudioClip clip;
        /// <summary>
        /// Play and PlayOneShot do nothing and isPlaying stays false, where Unity reports true
        /// while a clip plays.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 5f;
        public int particleCount;
        /// <summary>
        /// Emit only adds to particleCount, which never falls here, unlike Unity's count, which
        /// drops as particles die.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public class RuntimeAnimatorController : Object { }
    public sealed class AnimatorOverrideController : RuntimeAnimatorController { }
    public sealed class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public sealed class Rigidbody : Component { public Vector3 velocity; }

    public sealed class GUILayoutOption { }
    public class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// Never reports a click, where Unity returns true in the frame the button is clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
    }
    #endregion

    #region Keyboard and web
    public enum TouchScreenKeyboardType { Default }

    /// <summary>The on-screen keyboard; the host types into the one that is open.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard current;
        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
        {
            return current = new TouchScreenKeyboard { text = text };
        }
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    /// <summary>A real HTTP request, finished before the constructor returns.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public readonly string url;
        public string text { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }
        /// <summary>
        /// Ignores the downloaded bytes and makes a new 2 by 2 texture on each read, where Unity
        /// decodes the response image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, UnityHost.Resolve(url));
            if (form != null)
            {
                request.Content = new ByteArrayContent(form.data);
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                using (MemoryStream body = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(body);
                    bytes = body.ToArray();
                    text = Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                text = string.Empty;
                bytes = new byte[0];
            }
        }
    }
    #endregion
}
