// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): only what the game's scripts, the other stand-ins and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static GameObject Instantiate(GameObject original)
        {
            var copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = false };
            foreach (var c in original.components)
            {
                // Only public instance fields are copied onto the clone's components, so private
                // fields, serialized ones included, start at their defaults in this stub, whereas
                // Unity's Instantiate copies every serialized field.
                var n = c is Transform ? copy.transform : copy.Add(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(n, f.GetValue(c));
            }
            foreach (Transform child in original.transform)
            {
                var c = Copy(child.gameObject);
                c.transform.parent = copy.transform;
                c.active = child.gameObject.active;
            }
            return copy;
        }

        /// <summary>
        /// Destruction here is immediate and the argument is cast to GameObject, so passing a
        /// component throws; Unity defers destruction to the end of the frame and can destroy a
        /// single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            foreach (var t in ((GameObject)obj).transform.Tree())
            {
                t.gameObject.dead = true;
                t.gameObject.components.ForEach(c => c.dead = true);
            }
            ((GameObject)obj).transform.parent = null;
            Host.objects.RemoveAll(g => g.dead);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true;
        }

        public static Object[] FindObjectsOfType(System.Type type)
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static Object FindObjectOfType(System.Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, keep;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Add(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            var changed = transform.Tree().Where(t => t.gameObject.activeInHierarchy).ToList();
            active = value;
            if (value)
                changed = transform.Tree().Where(t => t.gameObject.activeInHierarchy).ToList();
            if (Host.building)
                return;
            foreach (var t in changed)
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (value)
                        Host.Wake(c);
                    else
                    {
                        Host.Send(c, "OnDisable");
                        (c as MonoBehaviour)?.StopAllCoroutines();
                    }
                }
        }

        internal Component Add(System.Type type)
        {
            var c = (Component)System.Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Add(typeof(T));
            if (!Host.building && activeInHierarchy)
                Host.Wake(c);
            return (T)c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                Host.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awake;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public bool CompareTag(string tag) => go.tag == tag;

        public T GetComponent<T>() => go.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched as well in this stub, while Unity's
        /// GetComponentInChildren skips inactive objects by default.
        /// </summary>
        public T GetComponentInChildren<T>() => transform.Tree().Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component, IEnumerable
    {
        Transform up;
        List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale;

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        /// <summary>
        /// World position is the sum of local positions up the parents, ignoring their rotation and
        /// scale, unlike Unity's Transform.
        /// </summary>
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public void Translate(Vector3 v)
        {
            // Only this transform's own z rotation turns the step here; Unity's Translate in self
            // space uses the full world rotation, parents included.
            double a = localRotation.eulerAngles.z * System.Math.PI / 180;
            localPosition += new Vector3((float)(v.x * System.Math.Cos(a) - v.y * System.Math.Sin(a)),
                                         (float)(v.x * System.Math.Sin(a) + v.y * System.Math.Cos(a)), v.z);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public string name;
            public IEnumerator body;
            public float wake;
            public int frame;
            public bool stopped;
        }

        List<Routine> routines = new List<Routine>();
        bool started;

        public void StartCoroutine(string methodName) => Run(methodName, (IEnumerator)Host.Send(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Run(null, routine);

        public void StopCoroutine(string methodName) => Stop(r => r.name == methodName);

        public void StopAllCoroutines() => Stop(r => true);

        void Stop(System.Predicate<Routine> match)
        {
            routines.FindAll(match).ForEach(r => r.stopped = true);
            routines.RemoveAll(match);
        }

        void Run(string name, IEnumerator body)
        {
            var r = new Routine { name = name, body = body };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            r.frame = Host.frame;
            if (!r.body.MoveNext())
                routines.Remove(r);
            else
                r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal void Tick()
        {
            if (!started)
            {
                started = true;
                Host.Send(this, "Start");
            }
            Host.Send(this, "Update");
            foreach (var r in routines.ToArray())
                if (!r.stopped && r.frame < Host.frame && Time.time >= r.wake)
                    Step(r);
        }
    }
}
