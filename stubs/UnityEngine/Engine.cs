// Stand-in for Unity's engine (UnityEngine): time, input, the device, physics, animation, sound,
// saved preferences, resources and web requests, with only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum ForceMode { VelocityChange }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so this stub never returns maxInclusive itself, while
            // Unity's float Range can return the maximum.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian
            : CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
        public static string identifier = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("[browser] opens " + url);
        }
    }

    public static class Input
    {
        internal static KeyCode? key;
        internal static bool mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k)
        {
            return key == k;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    // Screen and world share one plane and one scale here.
    public class Camera : Behaviour
    {
        public static Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    // Velocity changes by the forces given; there is no collision solver, the host delivers contacts.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float angularDrag;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            // The position is ignored and only the velocity changes, so no spin results, unlike
            // Unity, where a force off the centre of mass also adds angular velocity.
            velocity += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    // Animations are not played here.
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }

        public void Play(string stateName)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public bool isPlaying
        {
            // There are no clips with a length here, so a source stays playing until Stop or until
            // it is disabled, while in Unity isPlaying turns false once the clip ends.
            get { return playing && enabled; }
        }

        public void Play()
        {
            playing = enabled;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    // Named after its art: the path it was loaded from, or the address of a downloaded texture.
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored in this stub, and the sprite only takes the texture's
            // name, unlike Unity, which cuts the sprite from that region of the texture.
            return new Sprite { name = texture.name };
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // A prefab that the host registered under this path.
        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out var prefab) ? prefab : null;
        }

        // A sprite where Resources/<path>.png stands beside the program.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
                return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? (T)(Object)new Sprite { name = path } : null;
            return Load(path) as T;
        }
    }

    // Typed values, saved to a file beside the program at each change.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (var line in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
                            values[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[2];
                }
                return values;
            }
        }

        internal static void Reset()
        {
            values = new Dictionary<string, object>();
            File.Delete(file);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    // A real HTTP GET, started at once.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        byte[] bytes = new byte[0];
        string failure;
        internal readonly Task task;

        public WWW(string url)
        {
            this.url = url;
            task = Get();
        }

        async Task Get()
        {
            try
            {
                var response = await client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public string error
        {
            get { return failure; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // The size is read from the PNG header.
        public Texture2D texture
        {
            get
            {
                int Read(int at) => bytes.Length < at + 4 ? 0 : bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
                return new Texture2D(Read(16), Read(20)) { name = url };
            }
        }
    }
}
