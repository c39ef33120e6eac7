// Stand-in for Unity's services: time, preferences, resources, scene loading, input, camera, 2D triggers,
// audio and the log. What a player would see or hear is printed, one line each.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory for this run, where Unity's PlayerPrefs are saved and kept
        /// between runs.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            var file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            if (systemTypeInstance == typeof(TextAsset))
                return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            return Host.prefabs.GetValueOrDefault(path);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            if (Host.scenes.ContainsKey(name))
                Host.pending = name;
            else
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the position unchanged, where Unity converts screen pixels to world space
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public Vector3 size;

        /// <summary>
        /// Tests axis-aligned boxes of the given size around each position, ignoring rotation and
        /// scale, and sends only OnTriggerEnter2D, never the stay or exit messages Unity also
        /// sends.
        /// </summary>
        internal static void Overlaps()
        {
            var all = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (System.Math.Abs(d.x) * 2 > a.size.x + b.size.x || System.Math.Abs(d.y) * 2 > a.size.y + b.size.y)
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                            b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                }
            touching = now;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[audio] play " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying)
                Debug.Log("[audio] stop " + clip.name);
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("[audio] play " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}
