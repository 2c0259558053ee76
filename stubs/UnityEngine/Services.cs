// Plain stand-in for the Unity engine (not Unity): time, screen, input, the camera, saving and
// loading, and blank assets and components in place of art, sound and rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }

        public static float time { get { return (float)now; } }

        /// <summary>
        /// Unity advances fixedTime in fixed physics steps; here it equals time, the sum of every
        /// deltaTime passed to Step.
        /// </summary>
        public static float fixedTime { get { return (float)now; } }
    }

    /// <summary>The size in pixels, set by the host; portrait 720x1280 by default.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 720;

        public static int height { get; set; } = 1280;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    /// <summary>Mouse and touch state, set by the host before each frame.</summary>
    public static class Input
    {
        static readonly bool[] buttons = new bool[3];

        public static bool mousePresent { get; set; } = true;

        public static Vector3 mousePosition { get; set; }

        public static bool touchSupported { get; set; }

        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }

        public static void SetMouseButton(int button, bool down)
        {
            buttons[button] = down;
        }

        internal static void Release()
        {
            Array.Clear(buttons);
            touches = new Touch[0];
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
        /// <summary>The folder named by GAME_SAVE_DIR, else ~/.wordgame; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wordgame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // System.Text.Json writes public properties and public fields but no private ones,
            // while Unity's JsonUtility writes public and [SerializeField] fields and no
            // properties.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Resources
    {
        /// <summary>Resources/&lt;path&gt;.txt beside the program as a TextAsset; null when missing.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>A blank sprite: a name and a size, no pixels.</summary>
    public sealed class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    /// <summary>A blank clip: a name, no sound.</summary>
    public sealed class AudioClip : Object
    {
    }

    /// <summary>Plays nothing; it keeps the clip it last played.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }

        public float volume { get; set; } = 1;

        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }

    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never turns false again here, unlike Unity, where it does once the system
            // stops.
            isPlaying = true;
        }
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
    }

    /// <summary>An orthographic camera looking down z; screen pixels map onto its view.</summary>
    public sealed class Camera : Behaviour
    {
        internal static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        public static Camera main
        {
            // Unity's Camera.main is the first enabled camera tagged MainCamera; here any live
            // camera on an active object qualifies, in the order made.
            get { return cameras.Find(c => c && c.gameObject.activeInHierarchy); }
        }

        public float orthographicSize { get; set; } = 5;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                               eye.y + (position.y / Screen.height * 2 - 1) * orthographicSize,
                               eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(((position.x - eye.x) / (orthographicSize * aspect) + 1) * Screen.width / 2,
                               ((position.y - eye.y) / orthographicSize + 1) * Screen.height / 2,
                               position.z - eye.z);
        }
    }
}
