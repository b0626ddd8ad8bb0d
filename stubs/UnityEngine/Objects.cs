// Stand-in for the Unity engine (UnityEngine): plain, draws nothing, no real physics. Objects, GameObjects, components.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        [System.NonSerialized] internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
        public static void Destroy(Object obj) => World.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => World.Destroy(obj, t);
        public static void DestroyObject(Object obj) => World.Destroy(obj, 0f);
        public static void DestroyObject(Object obj, float t) => World.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool asset;
        internal int order;
        Transform tr;
        string goTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = World.prefabDepth > 0;
            World.Register(this);
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get => goTag; set => goTag = value; }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            var all = new List<GameObject>();
            tr.Collect(all);
            var before = all.ConvertAll(g => g.activeInHierarchy);
            activeSelfFlag = value;
            for (int i = 0; i < all.Count; i++)
            {
                bool now = all[i].activeInHierarchy;
                if (now != before[i]) World.ActivationChanged(all[i], now);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className)
        {
            System.Type t = World.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no component type named '" + className + "'"); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(System.Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (System.Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)System.Activator.CreateInstance(type, true);
            c.go = this;
            Cloner.FillStyles(c);
            components.Add(c);
            World.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(System.Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            System.Type t = World.FindType(type);
            return t == null ? null : GetComponent(t);
        }
        public T[] GetComponents<T>() where T : Component
        {
            var r = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            var all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            var gos = new List<GameObject>();
            tr.Collect(gos);
            var r = new List<T>();
            foreach (var g in gos)
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.components) if (!c.destroyed && c is T t) r.Add(t);
            return r.ToArray();
        }

        public void SendMessage(string methodName) => World.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => World.SendMessage(this, methodName, value, true);

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Light light => GetComponent<Light>();

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var g in World.sceneObjects)
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentT;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parentT == null)) return g;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in World.sceneObjects)
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var r = new List<GameObject>();
            foreach (var g in World.sceneObjects)
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        [System.NonSerialized] internal GameObject go;
        [System.NonSerialized] internal int order;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(System.Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        public Rigidbody rigidbody => go.rigidbody;
        public AudioSource audio => go.audio;
        public Camera camera => go.camera;
        public Renderer renderer => go.renderer;
        public Collider collider => go.collider;
        public Light light => go.light;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                World.EnabledChanged(this, value);
            }
        }
        internal bool enabledRaw { get => isEnabled; set => isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized] internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = World.CallByName(this, methodName, value, value != null);
            return r is IEnumerator e ? World.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in World.coroutines) if (c.owner == (object)this && c.name == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in World.coroutines) if (c.owner == (object)this) c.done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name, label;
        internal bool done;
        internal int kind;          // 0 next frame, 1 seconds, 2 end of frame, 3 another coroutine
        internal double due;
        internal int frame;
        internal Coroutine waitFor;
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : System.Attribute
    {
        public System.Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(System.Type t) { m_Type0 = t; }
        public RequireComponent(System.Type t, System.Type t1) { m_Type0 = t; m_Type1 = t1; }
        public RequireComponent(System.Type t, System.Type t1, System.Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }

    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] internal Transform parentT;
        [System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.Safe(); }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value.Safe() : (Quaternion.Inverse(parentT.rotation) * value).Safe();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Vector3 up { get => rotation * Vector3.up; }
        public Vector3 right { get => rotation * Vector3.right; }
        public Vector3 forward { get => rotation * Vector3.forward; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? r : parentT.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 q = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 wp = position, sc = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Only direct children are matched by exact name here, while Unity's Transform.Find, which
        /// FindChild matches, also follows a path such as "a/b" down the hierarchy.
        /// </summary>
        public Transform FindChild(string n)
        {
            foreach (var c in children) if (!c.destroyed && c.go.name == n) return c;
            return null;
        }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == (object)p) return true; return false; }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void Rotate(Vector3 axis, float angle) => lr = (lr * Quaternion.AngleAxis(angle, axis)).Safe();

        // This GameObject and every descendant, depth first.
        internal void Collect(List<GameObject> into)
        {
            into.Add(go);
            foreach (var c in children) c.Collect(into);
        }
    }
}
