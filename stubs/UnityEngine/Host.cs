// Stand-in for the Unity engine (UnityEngine): plain, draws nothing, no real physics. The host API, the frame loop and cloning.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Drawn
    {
        public string Kind;     // "Button", "Label", "DrawTexture"
        public Rect Rect;
        public string Text;
        public string Texture;  // texture's name, or null
        public override string ToString() => Kind + " " + Rect + " \"" + Text + "\"" + (Texture != null ? " [" + Texture + "]" : "");
    }

    public static class Host
    {
        public static System.Action<string> Output = System.Console.WriteLine;
        public static readonly List<string> Log = new List<string>();
        public static System.Func<string, Object> Placeholder;
        public static List<Drawn> Drawn = new List<Drawn>();

        public static void Reset()
        {
            foreach (var g in World.allObjects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            World.allObjects.Clear();
            World.sceneObjects.Clear();
            World.sceneComponents.Clear();
            World.coroutines.Clear();
            World.pendingDestroys.Clear();
            World.pendingAwake.Clear();
            World.pendingLevel = null;
            World.building = false;
            World.prefabDepth = 0;
            World.scenes.Clear();
            World.time = 0; World.fixedAccumulator = 0; World.frameCount = 0;
            Time.timeScale = 1f; Time.deltaTime = 0f; Time.fixedDeltaTime = 0.02f;
            Application.loadedLevelName = ""; Application.loadedLevel = -1; Application.targetFrameRate = -1;
            Resources.registry.Clear(); Resources.cache.Clear();
            PlayerPrefs.store.Clear();
            Input.keys.Clear(); Input.current = new Touch[0];
            GUI.pendingClick = null; GUI.click = null;
            Log.Clear();
            Drawn = new List<Drawn>();
            GUI.current = new List<Drawn>();
            Screen.width = 960; Screen.height = 640; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Random.seed = 0;
            AudioListener.volume = 1f;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            GUI.enabled = true; GUI.color = Color.white; GUI.depth = 0; GUI.skin = null;
            Physics.pairs.Clear();
        }

        public static void RegisterScene(string name, System.Action build) => World.scenes.Add(new KeyValuePair<string, System.Action>(name, build));
        public static void RegisterResource(string path, System.Func<Object> make) { Resources.registry[path] = make; Resources.cache.Remove(path); }

        public static GameObject MakePrefab(System.Func<GameObject> build)
        {
            World.prefabDepth++;
            try { return build(); }
            finally { World.prefabDepth--; }
        }

        public static void LoadScene(string name) => World.LoadScene(name);
        public static void Frame() => World.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
        public static void Click(float x, float y) => GUI.pendingClick = new Vector2(x, y);
        public static void SetKey(string name, bool down) { if (down) Input.keys.Add(name); else Input.keys.Remove(name); }
        public static void SetTouches(params Touch[] touches) => Input.current = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        public static List<GameObject> SceneObjects() => World.sceneObjects.FindAll(g => !g.destroyed);
    }

    internal static class World
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Component> sceneComponents = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<string, System.Action>> scenes = new List<KeyValuePair<string, System.Action>>();
        internal static string pendingLevel;
        internal static bool building;
        internal static int prefabDepth;
        internal static int counter;
        internal static double time, fixedAccumulator;
        internal static int frameCount;
        static bool dirty;

        internal static void Log(string line) { Host.Log.Add(line); Host.Output?.Invoke(line); }

        internal static void Register(GameObject g)
        {
            g.order = counter++;
            allObjects.Add(g);
            if (!g.asset) sceneObjects.Add(g);
        }

        internal static void Track(Component c)
        {
            c.order = counter++;
            if (!c.go.asset) sceneComponents.Add(c);
        }

        internal static void Lifecycle(Component c)
        {
            if (c.go.asset || !(c is MonoBehaviour mb)) return;
            if (building) { pendingAwake.Add(mb); return; }
            if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.enabledRaw && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static void ComponentAdded(Component c) { Track(c); Lifecycle(c); }

        internal static void ActivationChanged(GameObject g, bool now)
        {
            if (g.asset || g.destroyed || building) return;
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (now)
                {
                    if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                    if (mb.enabledRaw) Call(mb, "OnEnable");
                }
                else
                {
                    foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
                    if (mb.enabledRaw && mb.awoken) Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (!(b is MonoBehaviour mb) || mb.go == null || mb.go.asset || building || mb.destroyed || !mb.awoken || !mb.go.activeInHierarchy) return;
            Call(mb, on ? "OnEnable" : "OnDisable");
        }

        // ---- types and messages ----
        static readonly Dictionary<string, System.Type> typeCache = new Dictionary<string, System.Type>();
        internal static System.Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var t)) return t;
            // The game's assembly may not be loaded yet when nothing has touched it.
            try { Assembly.Load(new AssemblyName("Assembly-CSharp")); } catch (System.Exception) { }
            foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                System.Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var x in types)
                    if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                if (t != null) break;
            }
            if (t != null) typeCache[name] = t;
            return t;
        }

        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(System.Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[(type, name)] = m;
            return m;
        }

        static object[] Args(MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            return new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
        }

        internal static void LogException(object owner, string message, System.Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log("exception in " + owner.GetType().Name + "." + message + ": " + e.GetType().Name + ": " + e.Message);
        }

        // Sends a message to one behaviour; exceptions are logged and swallowed.
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, Args(m, arg)); }
            catch (System.Exception e) { LogException(mb, name, e); return null; }
        }

        // Called directly for StartCoroutine(string) / Invoke: an exception goes on to the caller.
        internal static object CallByName(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Debug.LogError("Method " + name + " not found on " + mb.GetType().Name); return null; }
            try { return m.Invoke(mb, Args(m, arg)); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void SendMessage(GameObject g, string name, object arg, bool hasArg)
        {
            bool any = false;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), name) != null) { any = true; Call(mb, name, arg); }
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void SendToAll(GameObject g, string name, object arg)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            string label = name;
            if (label == null)
            {
                string tn = routine.GetType().Name;
                int a = tn.IndexOf('<'), b = tn.IndexOf('>');
                label = a >= 0 && b > a ? tn.Substring(a + 1, b - a - 1) : tn;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name, label = label };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (System.Exception e) { LogException(c.owner, c.label, e); c.done = true; return; }
            object y = c.routine.Current;
            c.frame = frameCount;
            // Only WaitForSeconds, WaitForEndOfFrame and Coroutine are recognized. Any other
            // yielded value resumes on the next frame, as null does, where Unity would wait as
            // that value's type says.
            if (y is WaitForSeconds ws) { c.kind = 1; c.due = time + ws.seconds; }
            else if (y is WaitForEndOfFrame) c.kind = 2;
            else if (y is Coroutine other) { c.kind = 3; c.waitFor = other; }
            else c.kind = 0;
        }

        static bool OwnerGone(Coroutine c) => Object.IsNull(c.owner) || !c.owner.go.activeInHierarchy;

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (OwnerGone(c)) { c.done = true; continue; }
                bool due = endOfFrame ? c.kind == 2
                    : c.kind == 0 ? c.frame < frameCount
                    : c.kind == 1 ? time >= c.due - 1e-9
                    : c.kind == 3 && (c.waitFor == null || c.waitFor.done);
                if (due) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (Object.IsNull(o)) return;
            pendingDestroys.Add(new KeyValuePair<Object, double>(o, time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                g.transform.Collect(all);
                foreach (var x in all)
                {
                    if (x.asset || !x.activeInHierarchy) continue;
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledRaw && mb.awoken) Call(mb, "OnDisable");
                }
                // OnDestroy is never sent here, unlike in Unity; destroyed behaviours only get
                // OnDisable and are flagged as destroyed.
                foreach (var x in all)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                }
                g.transform.parentT?.children.Remove(g.transform);
                dirty = true;
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity logs an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.enabledRaw && mb.awoken && !c.go.asset && c.go.activeInHierarchy) Call(mb, "OnDisable");
                c.destroyed = true;
                c.go.components.Remove(c);
                dirty = true;
            }
            else o.destroyed = true;
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && pendingDestroys.Count > 0; guard++)
            {
                var due = pendingDestroys.FindAll(p => p.Value <= time + 1e-9);
                if (due.Count == 0) break;
                pendingDestroys.RemoveAll(p => p.Value <= time + 1e-9);
                foreach (var p in due) DestroyNow(p.Key);
            }
            Cleanup();
        }

        static void Cleanup()
        {
            if (!dirty) return;
            dirty = false;
            sceneObjects.RemoveAll(g => g.destroyed);
            allObjects.RemoveAll(g => g.destroyed);
            sceneComponents.RemoveAll(c => c.destroyed);
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered"); return; }
            pendingLevel = null;
            foreach (var g in sceneObjects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
            foreach (var g in sceneObjects.ToArray()) DestroyNow(g);
            pendingDestroys.RemoveAll(p => p.Key is GameObject || p.Key is Component);
            coroutines.Clear();
            Physics.pairs.Clear();
            Cleanup();
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var mb in list) Lifecycle(mb);
        }

        // ---- the frame ----
        static MonoBehaviour[] Running()
        {
            var r = new List<MonoBehaviour>();
            foreach (var c in sceneComponents)
                if (c is MonoBehaviour mb && !mb.destroyed) r.Add(mb);
            return r.ToArray();
        }

        static void Each(MonoBehaviour[] list, string message)
        {
            foreach (var mb in list)
                if (!mb.destroyed && mb.started && mb.enabledRaw && mb.go.activeInHierarchy) Call(mb, message);
        }

        internal static void Frame()
        {
            frameCount++;
            // Each frame advances a fixed 1/60 s times Time.timeScale, unlike Unity, where
            // deltaTime is the measured frame time; at timeScale 1, sixty frames add one second.
            double dt = 1.0 / 60.0 * Time.timeScale, step = System.Math.Round((double)Time.fixedDeltaTime, 6);
            Time.deltaTime = (float)dt;
            time += dt;

            // 1 Start
            foreach (var mb in Running())
                if (!mb.destroyed && mb.awoken && !mb.started && mb.enabledRaw && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, null);
                }

            // 2 FixedUpdate + physics
            if (Time.timeScale > 0f)
            {
                fixedAccumulator += dt;
                while (fixedAccumulator >= step - 1e-9)
                {
                    fixedAccumulator -= step;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Each(Running(), "FixedUpdate");
                    // Physics always steps 0.02 s per fixed step, even when Time.fixedDeltaTime is
                    // set to another value. With the default 0.02 and timeScale 1, the accumulator
                    // gains 1/60 s a frame, so five fixed steps run every six frames.
                    Physics.Step(0.02f);
                }
                Time.deltaTime = (float)dt;
            }

            // 3 Update
            Each(Running(), "Update");

            // 4 coroutines
            StepCoroutines(false);

            // 5 OnGUI
            GUI.current = new List<Drawn>();
            GUI.click = GUI.pendingClick;
            GUI.pendingClick = null;
            // Each script's OnGUI starts with the GUI enabled and white, whatever the one before left.
            foreach (var mb in Running())
                if (!mb.destroyed && mb.started && mb.enabledRaw && mb.go.activeInHierarchy)
                {
                    GUI.enabled = true; GUI.color = Color.white; GUI.skin = null;
                    // OnGUI is sent once per frame, whereas Unity sends it several times a frame,
                    // once per GUI event.
                    Call(mb, "OnGUI");
                }
            Host.Drawn = GUI.current;
            GUI.current = new List<Drawn>();
            GUI.click = null;

            // 6 end of frame
            StepCoroutines(true);
            ProcessDestroys();
            if (pendingLevel != null)
            {
                string n = pendingLevel;
                pendingLevel = null;
                LoadScene(n);
            }
        }
    }

    // Instantiate: clones a hierarchy and copies serialized fields, pointing references at the clones.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new System.ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // Any other Object is copied field by field without copying what those fields
                // refer to, so its arrays and lists are shared with the original, unlike Unity's
                // serialized copy.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneGo(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.transform.position = pos ?? src.transform.position;
            root.transform.rotation = rot ?? src.transform.rotation;
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (var p in pairs) World.Track(p.Value);
            foreach (var p in pairs) World.Lifecycle(p.Value);
            return original is Component oc ? (Object)map[oc] : root;
        }

        static GameObject CloneGo(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            var t = g.transform;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)System.Activator.CreateInstance(c.GetType(), true);
                d.go = g;
                g.components.Add(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (var ch in src.transform.children.ToArray())
                if (!ch.destroyed) CloneGo(ch.go, t, map, pairs);
            return g;
        }

        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool eng = t.Assembly == engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(System.NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (!eng && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool Serializable(System.Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || t == typeof(GUIStyle)) return true;
            // Jagged arrays and lists of lists pass this check and are copied, although Unity's
            // serializer skips them.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || typeof(System.Delegate).IsAssignableFrom(t)) return false;
            return t.Assembly == engine ? t.IsValueType : t.IsDefined(typeof(System.SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field of a serializable class stays null in the clone, whereas Unity's
            // serializer gives such a field a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is GUIStyle s) return new GUIStyle(s);
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is System.Array a)
            {
                var r = System.Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)System.Activator.CreateInstance(t);
                foreach (var x in (IList)v) r.Add(CopyValue(x, map, depth));
                return r;
            }
            if (depth < 7 && t.IsDefined(typeof(System.SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                var r = System.Activator.CreateInstance(t, true);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return v;
        }

        // A new component's null GUIStyle fields get a new GUIStyle, as Unity's serializer does.
        internal static void FillStyles(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (f.FieldType == typeof(GUIStyle) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(c) == null)
                        f.SetValue(c, new GUIStyle());
        }
    }
}
