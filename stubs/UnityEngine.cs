// Stand-in for the Unity engine (a host program, not rebuilt): the objects, messages, coroutines, invokes,
// 2D triggers and storage that the game's scripts use, and Engine, the host's side that the start program
// and the tests drive. Nothing is drawn or sounded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool Dead => false;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);
        public static T FindObjectOfType<T>() where T : Component =>
            Engine.live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c is not null);
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, destroyed;
        internal override bool Dead => destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Attach(transform);
            Engine.live.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            // While a scene builds, Awake and OnEnable wait for Load to wake the scene; Unity runs
            // them inside AddComponent on an active object.
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // OnEnable or OnDisable goes to each object of the hierarchy whose activity changes.
        public void SetActive(bool value)
        {
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (Engine.building) return;
            foreach (var g in Subtree().Where(g => before.Contains(g) != g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                    if (value) Engine.Wake(c); else Engine.Sleep(c);
        }

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree()));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here sends no OnEnable or OnDisable, and a disabled script still gets
        /// Start and Update; Unity sends those messages and stops Start and Update while a script
        /// is disabled.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, it = routine });
        public void StartCoroutine(string methodName) =>
            Engine.Run(new Engine.Routine { owner = this, name = methodName, it = (IEnumerator)Engine.Call(this, methodName) });
        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Engine.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 position
        {
            // A parent's localScale never scales the offset here; in Unity it does.
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : up.rotation.Inverse() * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : up.rotation.Inverse() * value;
        }

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => up;
            set
            {
                var p = position;
                var r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    // A circle: its centre is offset from the object's position, turning with it.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public float radius = 0.5f;
        internal Vector3 center => transform.position + transform.rotation * offset;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        float spin;

        public void AddForce(Vector2 force) => velocity += force * Engine.dt;
        public void AddTorque(float torque) => spin += torque * Engine.dt;

        internal void Step()
        {
            velocity += new Vector2(0, -9.81f * gravityScale * Engine.dt);
            if (velocity != Vector2.zero) transform.position += (Vector3)(velocity * Engine.dt);
            if (spin != 0) transform.rotation *= Quaternion.Euler(0, 0, spin * Engine.dt);
        }
    }

    public class Collision2D { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate { }

    public static class Time
    {
        public static float deltaTime => Engine.dt;
    }

    public static class Input
    {
        /// <summary>
        /// Only button 0 can read as down here; Unity reports the other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.pressed;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("link opened: " + url);
    }

    // Kept in a plain file in the working directory, read at the start.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values = Load();

        internal static Dictionary<string, int> Load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        internal static void Reload() => values = Load();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values.Clear();
    }

    // The host's side: scenes, frames, the mouse and button presses.
    public static class Engine
    {
        /// <summary>
        /// Each frame here is exactly one fixed step of this length, so physics and Update run once
        /// apiece per frame; in Unity frame length varies and physics may step several times or
        /// none.
        /// </summary>
        public const float dt = 0.02f;
        public static string scene;
        internal static double time;
        internal static bool building, pressed;
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string next;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator it;
            public object wait;
            public double until;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
        }

        public static IEnumerable<GameObject> Objects => live;
        public static GameObject Find(string name) => live.FirstOrDefault(g => g.name == name);
        public static void AddScene(string name, Action build) => scenes[name] = build;

        // A prefab: kept out of the scene, with no messages, until instantiated.
        public static void Asset(GameObject go)
        {
            foreach (var g in go.Subtree()) live.Remove(g);
            go.asset = true;
        }

        // The scene's objects are disabled and gone, then the named scene is built and woken.
        public static void Load(string name)
        {
            Clear();
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in live.Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList()) Wake(c);
        }

        // A new start: no objects, and what PlayerPrefs saved read again.
        public static void Reset()
        {
            Clear();
            scene = next = null;
            pressed = false;
            PlayerPrefs.Reload();
        }

        static void Clear()
        {
            foreach (var g in live.Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components) Sleep(c);
            foreach (var g in live) g.destroyed = true;
            live.Clear();
            destroying.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
        }

        public static void Play(float seconds)
        {
            for (var n = (int)Math.Round(seconds / dt); n > 0; n--) Frame();
        }

        // The mouse button is down for the next frame.
        public static void Tap()
        {
            pressed = true;
            Frame();
        }

        // A button's click: the public method on the object's scripts. False when none has it.
        public static bool Click(GameObject go, string method, params object[] args)
        {
            var found = false;
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
            {
                var info = m.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
                if (info == null) continue;
                found = true;
                info.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            return found;
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(Component c) => !c.gameObject.destroyed && c.gameObject.activeInHierarchy;

        static void Frame()
        {
            time += dt;
            foreach (var m in Scripts().Where(m => !m.started && Alive(m)))
            {
                m.started = true;
                Call(m, "Start");
            }
            Physics();
            foreach (var r in routines.Where(r => r.wait is WaitForFixedUpdate).ToList())
                if (routines.Remove(r)) Run(r);
            foreach (var m in Scripts().Where(m => m.started))
                if (Alive(m)) Call(m, "Update");
            pressed = false;
            foreach (var r in routines.Where(r => r.wait is not WaitForFixedUpdate && time >= r.until - 1e-6).ToList())
                if (routines.Remove(r)) Run(r);
            foreach (var i in invokes.Where(i => time >= i.due - 1e-6).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                Call(i.owner, i.name);
            }
            foreach (var g in destroying.ToList()) Kill(g);
            destroying.Clear();
            if (next != null)
            {
                var name = next;
                next = null;
                Load(name);
            }
        }

        // One fixed step: bodies move, then OnTriggerEnter2D for each pair of circles that starts to overlap.
        static void Physics()
        {
            foreach (var g in live.Where(g => g.activeInHierarchy).ToList())
                g.GetComponent<Rigidbody2D>()?.Step();
            var colliders = live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var d = a.center - b.center;
                    // No Rigidbody2D is needed here for a pair to count, while Unity needs one on
                    // a side; solid circles never push apart, and only OnTriggerEnter2D is sent,
                    // where Unity also sends OnTriggerStay2D and OnTriggerExit2D.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && d.x * d.x + d.y * d.y <= (a.radius + b.radius) * (a.radius + b.radius))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (!a.enabled || !b.enabled || !Alive(a) || !Alive(b)) continue;
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
            }
            touching = now;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in go.Subtree().ToList())
            {
                if (g.activeInHierarchy) foreach (var c in g.components) Sleep(c);
                // No OnDestroy is sent here; Unity sends it to the scripts of each destroyed
                // object.
                g.destroyed = true;
                live.Remove(g);
                invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, g));
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        internal static void Wake(Component c)
        {
            if (c is not MonoBehaviour m) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            Call(m, "OnEnable");
        }

        // A coroutine ends with its object's deactivation; invokes go on.
        internal static void Sleep(Component c)
        {
            if (c is not MonoBehaviour m) return;
            Call(m, "OnDisable");
            routines.RemoveAll(r => ReferenceEquals(r.owner, m));
        }

        // A message or an invoke: the method of that name, private or public, if the script has one.
        internal static object Call(MonoBehaviour m, string method, params object[] args) =>
            m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);

        // Runs at once up to the first yield.
        internal static void Run(Routine r)
        {
            if (!r.it.MoveNext()) return;
            r.wait = r.it.Current;
            r.until = r.wait is WaitForSeconds w ? time + w.seconds : time;
            routines.Add(r);
        }

        // Copies the hierarchy; a field that points into it points at the copy.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform))
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var g in copy.Subtree().Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList()) Wake(c);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity's Instantiate adds "(Clone)" to the root's
            // name.
            var g = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (var c in original.components.Skip(1))
            {
                // Every field is copied as it stands, private ones included, and arrays and lists
                // stay shared with the original; Unity copies only serialized fields and gives the
                // copy its own arrays.
                var n = g.Attach(c.Clone());
                if (n is MonoBehaviour m) m.awoken = m.started = false;
                map[c] = n;
            }
            foreach (var t in original.transform.children)
            {
                var child = Clone(t.gameObject, map).transform;
                child.parent = g.transform;
                child.localPosition = t.localPosition;
                child.localRotation = t.localRotation;
            }
            g.transform.localScale = original.transform.localScale;
            return g;
        }
    }
}
