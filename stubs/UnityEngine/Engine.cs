// Stand-in for the Unity 3 engine (UnityEngine), not Unity itself: it keeps the game's objects,
// runs their scripts' messages frame by frame and answers the calls that the scripts make. It
// draws nothing and simulates no physics. The start program (play/) builds the scenes and
// drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Gone => false;
        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Gone, bn = b is null || b.Gone;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here. Unity's Destroy, given a component, removes
            // just that component; this stub ignores it.
            if (obj is GameObject g) Engine.doomed.Add(g);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        public bool prefab; // outside the scene: never updated, only cloned
        internal bool destroyed;
        internal override bool Gone => destroyed;
        public readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Public arrays are never null on a loaded object, as Unity's serialization leaves them.
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            return c;
        }
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public void SetActiveRecursively(bool state)
        {
            foreach (var g in Engine.Tree(this)) g.active = state;
        }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            // Messages reach scripts even on an inactive object, whereas Unity sends no messages
            // to inactive objects.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) got |= Engine.Send(b, method, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
        }
        public Renderer renderer => GetComponent<Renderer>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Gone => gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class =>
            Engine.Tree(gameObject).Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(method, value, options);
        public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, null, options);

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call { b = this, method = method, due = Time.now + time, rate = repeatRate });
        public bool IsInvoking(string method) => Engine.invokes.Any(c => c.b == this && c.method == method);
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public Vector3 position
        {
            get => up is null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up is null ? value : Vector3.Scale(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale.Inverse());
        }
        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.kids.Remove(this);
                up = value;
                value?.kids.Add(this);
                position = p;
                rotation = r;
            }
        }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d);
        }
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
    }

    /// <summary>What the start program drives: the scenes, the frames, the messages.</summary>
    public static class Engine
    {
        public const float step = 1f / 30;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string[] scenes = new string[0];
        public static Action<int> build; // builds scene i's objects, as a scene file would
        public static bool quit;

        internal class Call { public MonoBehaviour b; public string method; public double due; public float rate; }
        class Routine { public MonoBehaviour b; public IEnumerator e; public double due; public int frame; }
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? next;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            Time.now = 0;
            Time.timeScale = 1;
            quit = false;
            next = null;
            Input.held.Clear();
            Input.pressed.Clear();
            Input.fire1 = false;
            Input.touches = new Touch[0];
            Input.acceleration = Vector3.zero;
            Application.platform = RuntimePlatform.WindowsPlayer;
        }

        // The old scene's objects go, statics stay; the new scene's objects are built and awoken.
        public static void Load(int index)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Application.loadedLevel = index;
            Time.loaded = Time.now;
            build(index);
            foreach (var b in Scripts()) Send(b, "Awake");
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            var live = Scripts();
            foreach (var b in live)
                if (!b.started && b.gameObject.active)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs once per frame here, on the same 1/30 step; Unity runs it on its
            // own fixed timestep, which can mean zero or several calls in a frame.
            Each(live, "FixedUpdate");
            Each(live, "Update");
            // Invokes run on scaled time, also while their object is inactive.
            foreach (var c in invokes.ToList())
                if (c.due <= Time.now + 1e-6 && !c.b.Gone)
                {
                    if (c.rate > 0) c.due += c.rate; else invokes.Remove(c);
                    Send(c.b, c.method);
                }
            foreach (var r in routines.ToList())
                if (r.due <= Time.now + 1e-6 && r.frame < Time.frameCount && !r.b.Gone)
                {
                    routines.Remove(r);
                    Resume(r.b, r.e);
                }
            Each(live, "LateUpdate");
            foreach (var a in objects.Where(g => !g.prefab).SelectMany(g => g.components.OfType<ParticleAnimator>()).ToList())
                if (a.autodestruct && !(a.particleEmitter is ParticleEmitter e && e.emit)) Object.Destroy(a.gameObject);
            foreach (var g in doomed.ToList())
            {
                foreach (var k in Tree(g).ToList())
                {
                    k.destroyed = true;
                    objects.Remove(k);
                }
                g.transform.parent?.kids.Remove(g.transform);
            }
            doomed.Clear();
            invokes.RemoveAll(c => c.b.Gone);
            routines.RemoveAll(r => r.b.Gone);
            if (next is int n)
            {
                next = null;
                if (n >= 0 && n < scenes.Length) Load(n);
            }
        }

        public static void Broadcast(string method, object value)
        {
            foreach (var b in Scripts()) Send(b, method, value);
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(g => !g.prefab).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(List<MonoBehaviour> live, string method)
        {
            foreach (var b in live)
                if (b.started && b.gameObject.active && !b.Gone) Send(b, method);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.kids.ToList().SelectMany(k => Tree(k.gameObject)));

        // Calls the method, private ones too; an exception is logged and the game goes on, as in Unity.
        internal static bool Send(MonoBehaviour b, string name, object value = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
            return true;
        }

        internal static void Resume(MonoBehaviour b, IEnumerator e)
        {
            try
            {
                if (!e.MoveNext()) return;
            }
            catch (Exception x)
            {
                Console.Error.WriteLine(x);
                return;
            }
            float wait = e.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add(new Routine { b = b, e = e, due = Time.now + wait, frame = Time.frameCount });
        }

        // Clones the whole hierarchy; references inside it point at the clone's own parts.
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = original as GameObject ?? ((Component)original).gameObject;
            var copy = Copy(root, null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Array a)
                        {
                            var b = (Array)a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b.GetValue(i) is object o && map.TryGetValue(o, out var mo)) b.SetValue(mo, i);
                            f.SetValue(c, b);
                        }
                        else if (v is Material mat) f.SetValue(c, mat.Copy());
                        else if (v != null && map.TryGetValue(v, out var m)) f.SetValue(c, m);
                    }
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var b in Tree(copy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Send(b, "Awake");
            return (Object)map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.parent = parent;
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            foreach (var c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Copy();
                k.gameObject = n;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (var kid in g.transform.kids) Copy(kid.gameObject, n.transform, map);
            return n;
        }
    }
}
