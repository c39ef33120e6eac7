// Stand-in for the host part of the Unity editor and player, called by the example and the tests:
// scenes and prefabs registered by name, fixed frames of 1/50 s, keys, and the messages sent to scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static string pending;
        internal static bool building;
        internal static int frame;
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        public static void Scene(string name, System.Action build) => scenes[name] = build;

        public static void Prefab(string name, GameObject prefab) => prefabs[name] = prefab;

        public static void Key(KeyCode key) => Input.next.Add(key);

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds * 50); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            if (pending != null)
                Load();
            Input.down = Input.next;
            Input.next = new HashSet<KeyCode>();
            frame++;
            // Every frame lasts a fixed 0.02 s times timeScale, where Unity's deltaTime is the
            // measured length of the last frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour m && !m.dead && g.activeInHierarchy)
                        m.Tick();
            Collider2D.Overlaps();
        }

        static void Load()
        {
            var name = pending;
            pending = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray())
                Object.Destroy(g);
            Debug.Log("[scene] " + name);
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in objects.Skip(first).ToArray())
                if (g.activeInHierarchy)
                    g.components.ToList().ForEach(Wake);
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            Send(c, "OnEnable");
        }

        internal static object Send(Component c, string message, object value = null)
        {
            if (c.dead)
                return null;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == message);
                methods[key] = m;
            }
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
