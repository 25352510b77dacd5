// Stand-in for the rest of the Unity engine API that the scripts call: Time, Input, Debug,
// Application, PlayerPrefs (a file under persistentDataPath), JsonUtility (on System.Text.Json),
// audio, render and physics components as plain state, SceneManager, UnityWebRequest (on HttpClient)
// and the pointer events. Nothing is played, drawn or simulated: the host delivers contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, fixedTime;
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        /// <summary>The accelerometer; the host sets it.</summary>
        public static Vector3 acceleration;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);
        internal static void Clear() => down.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, Turkish, German, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "cargame");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "tr" => SystemLanguage.Turkish,
            "de" => SystemLanguage.German,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };
        /// <summary>Every address opened, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Prefs => prefs ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
            : new Dictionary<string, JsonElement>();

        internal static void Reload() => prefs = null;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        /// <summary>
        /// Each Set writes the whole file to disk at once in this stub; Unity keeps changes in
        /// memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Prefs[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class JsonUtility
    {
        /// <summary>Public fields only, as Unity's serializer; a missing key leaves the field at its default.</summary>
        public static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        // Unity's JsonUtility also writes and reads private fields marked
                        // SerializeField; this resolver starts from the default resolver, which
                        // offers only public fields, so such private fields are skipped here.
                        foreach (var p in ti.Properties.ToList())
                            if (!(p.AttributeProvider is FieldInfo f) || f.IsNotSerialized) ti.Properties.Remove(p);
                    }
                }
            }
        };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports a length of one second in this stub, while Unity gives the clip's
        /// real duration.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, dopplerLevel = 1f;
        public bool mute, loop, isPlaying;
        /// <summary>The clips played over the others, in order.</summary>
        public List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => oneShots.Add(c);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, (Vector2 offset, Vector2 scale)> textures = new Dictionary<string, (Vector2, Vector2)>();
        public void SetFloat(string n, float v) => floats[n] = v;
        public float GetFloat(string n) => floats.TryGetValue(n, out var v) ? v : 0f;
        public void SetTextureOffset(string n, Vector2 v) => textures[n] = (v, textures.GetValueOrDefault(n).scale);
        public void SetTextureScale(string n, Vector2 v) => textures[n] = (textures.GetValueOrDefault(n).offset, v);
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        /// <summary>
        /// The getter returns the first stored Material itself, shared by everyone who reads it;
        /// Unity's Renderer.material makes a copy for this renderer on first access.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class MeshRenderer : Renderer { }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float suspensionDistance = 0.3f, radius = 0.35f, rpm;
        public JointSpring suspensionSpring;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of this frame: all but the kept objects go, and the host builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("load scene " + sceneName);
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation : YieldInstruction { }

    public class UnityWebRequest
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        string url;
        System.Net.Http.HttpResponseMessage response;
        public bool isNetworkError, isHttpError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        /// <summary>Completes the request at once, within the frame that sends it.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                response = client.GetAsync(url).GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() => response?.Dispose();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
