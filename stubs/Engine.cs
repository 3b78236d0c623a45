// Part of the engine stand-in (not the engine's code): the frame loop, scenes, script messages,
// cloning and destroying, and the calls that the host in example/ makes to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int Seed = 12345;
        public const float FrameTime = 0.02f;

        /// <summary>Where the engine prints (sounds and errors for the player to see).</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Errors that scripts threw, in order; each is also printed and logged.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static bool QuitRequested { get; internal set; }

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<GameObject> roots = new List<GameObject>();
        static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static List<(MonoBehaviour mb, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Action> pendingInput = new List<Action>();
        static GameObject holder;
        static Scene active;
        static int? sceneToLoad;
        static bool building;
        internal static Material cameraImage;

        /// <summary>A fresh engine: no objects, scenes or prefabs, the clock at 0, Random reseeded.
        /// Objects of the engine before count as destroyed.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.SelectMany(r => r.Tree(true)).ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            scenes.Clear();
            resources.Clear();
            roots = new List<GameObject>();
            scripts = new List<MonoBehaviour>();
            invokes = new List<(MonoBehaviour, string, float)>();
            destroys = new List<(Object, float)>();
            pendingInput.Clear();
            Errors.Clear();
            holder = null;
            active = default(Scene);
            sceneToLoad = null;
            building = false;
            cameraImage = null;
            QuitRequested = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            // Random is reseeded with the same fixed seed on every Reset, so runs repeat exactly;
            // Unity seeds it differently each time the player starts.
            Random.rng = new System.Random(Seed);
            Input.Clear();
            EventSystems.Pointer.Clear();
            Physics.Clear();
            Material.all.Clear();
            SceneManager.sceneLoaded = null;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1f;
            QualitySettings.level = 0;
        }

        // ----- what the host registers -----

        /// <summary>A scene by build index and name; build makes its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>A prefab: kept under an inactive holder that outlives scene loads, so it never
        /// runs and no Find sees it. Registered with Resources under its name.</summary>
        public static GameObject Prefab(string name, params Type[] types)
        {
            bool was = building;
            building = true;
            if (holder == null)
            {
                holder = new GameObject("Prefabs");
                holder.active = false;
                holder.persistent = true;
            }
            GameObject go = new GameObject(name, types);
            go.transform.SetParent(holder.transform, false);
            building = was;
            resources[name] = go;
            return go;
        }

        internal static Object Resource(string name) => resources.TryGetValue(name, out Object o) ? o : null;

        /// <summary>Loads a scene at once (the start); scripts load through SceneManager.</summary>
        public static void Load(int buildIndex)
        {
            sceneToLoad = buildIndex;
            LoadPending();
        }

        internal static int IndexOf(string sceneName) => scenes.Where(s => s.Value.name == sceneName).Select(s => s.Key).DefaultIfEmpty(-1).First();
        internal static Scene ActiveScene => active;
        /// <summary>
        /// A build index that was never added is dropped here without any message; Unity logs an
        /// error when asked to load a scene that is not in the build.
        /// </summary>
        internal static void RequestLoad(int buildIndex) { if (scenes.ContainsKey(buildIndex)) sceneToLoad = buildIndex; }

        // ----- input from the host -----

        /// <summary>A key (by the engine's key name) goes down at the next frame.</summary>
        public static void KeyDown(string key) => pendingInput.Add(() => Input.Set(key, true));
        public static void KeyUp(string key) => pendingInput.Add(() => Input.Set(key, false));

        /// <summary>Down for one frame, then up for one.</summary>
        public static void Press(string key)
        {
            KeyDown(key);
            Step();
            KeyUp(key);
            Step();
        }

        /// <summary>An axis such as "Mouse X" for the next frame only.</summary>
        public static void Axis(string name, float value) => pendingInput.Add(() => Input.axes[name] = value);

        public static void MousePosition(Vector3 position) => pendingInput.Add(() => Input.mousePosition = position);

        /// <summary>The pointer moves onto a UI object (null: where no UI is), for one frame.</summary>
        public static void Hover(GameObject target)
        {
            pendingInput.Add(() => EventSystems.Pointer.MoveTo(target));
            Step();
        }

        /// <summary>The pointer onto the target, the button down (a frame), then up with a click
        /// (a frame). 0 left, 1 right, 2 middle.</summary>
        public static void Click(GameObject target, int button = 0)
        {
            pendingInput.Add(() => { EventSystems.Pointer.MoveTo(target); Input.Set("mouse " + button, true); EventSystems.Pointer.Down(button); });
            Step();
            pendingInput.Add(() => { Input.Set("mouse " + button, false); EventSystems.Pointer.Up(button); });
            Step();
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !QuitRequested; i++)
                Step();
        }

        // ----- the frame -----

        /// <summary>One frame of 0.02 s game time: input edges, pointer events, Start, FixedUpdate
        /// with physics, Update and due Invokes, nav agents and animators, LateUpdate, the camera
        /// image, destroys, then a requested scene load.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            List<Action> input = pendingInput.ToList();
            pendingInput.Clear();
            foreach (Action a in input) a();
            EventSystems.Pointer.Flush();
            foreach (MonoBehaviour mb in scripts.ToList())
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame, in step with Update; Unity runs it zero or
            // more times per frame on its own fixed timestep.
            Send("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Send("Update");
            foreach (var inv in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Call(inv.mb, inv.method);
            }
            foreach (NavMeshAgent agent in Live<NavMeshAgent>()) agent.Step(Time.deltaTime);
            foreach (Animator anim in Live<Animator>()) anim.Step(Time.deltaTime);
            Send("LateUpdate");
            Camera main = Camera.main;
            if (main != null)
            {
                var src = new RenderTexture();
                var dest = new RenderTexture();
                foreach (MonoBehaviour mb in main.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (mb.isActiveAndEnabled) Call(mb, "OnRenderImage", src, dest);
                cameraImage = dest.material;
            }
            FlushDestroys();
            LoadPending();
        }

        /// <summary>Checked as each script's turn comes: one before it may have turned it off.</summary>
        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in scripts.ToList())
                if (mb.started && Runs(mb))
                    Call(mb, message);
        }

        internal static IEnumerable<T> Live<T>() where T : Behaviour =>
            LiveObjects().SelectMany(go => go.components).OfType<T>().Where(b => b.enabled).ToList();

        /// <summary>Active objects of the scene and of those kept across loads, parents first;
        /// one that is being destroyed is left out.</summary>
        internal static IEnumerable<GameObject> LiveObjects() =>
            roots.Where(r => r != holder).SelectMany(r => r.Tree(false)).Where(go => !go.doomed).ToList();

        static void LoadPending()
        {
            if (sceneToLoad == null) return;
            int index = sceneToLoad.Value;
            sceneToLoad = null;
            foreach (GameObject root in roots.Where(r => !r.persistent).ToList())
                DestroyNow(root);
            active = new Scene { name = scenes[index].name, buildIndex = index };
            List<GameObject> before = roots.ToList();
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject root in roots.Except(before).ToList())
                if (root.activeInHierarchy) Activate(root);
            SceneManager.sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            FlushDestroys();
        }

        // ----- objects and scripts -----

        internal static void Created(GameObject go) => roots.Add(go);
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); go.persistent = false; }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static bool IsPrefabHolder(GameObject go) => go == holder;

        /// <summary>Awake (once) and OnEnable for the scripts of an object that is now active in
        /// the hierarchy, then for its children; deferred while a scene is being built.</summary>
        internal static void Activate(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    scripts.Add(mb);
                    Call(mb, "Awake");
                }
                if (mb.enabled && !mb.onEnabled && !mb.destroyed && go.activeInHierarchy)
                {
                    mb.onEnabled = true;
                    Call(mb, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject o in go.Tree(true))
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                    if (mb.onEnabled)
                    {
                        mb.onEnabled = false;
                        Call(mb, "OnDisable");
                    }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t <= 0f) MarkDoomed(obj);
            destroys.Add((obj, Time.time + t));
        }

        static void MarkDoomed(Object obj)
        {
            if (obj is GameObject go) foreach (GameObject o in go.Tree(true)) o.doomed = true;
            else obj.doomed = true;
        }

        static void FlushDestroys()
        {
            var due = destroys.Where(d => d.time <= Time.time + 1e-4f).ToList();
            destroys.RemoveAll(d => due.Contains(d));
            foreach (var d in due) DestroyNow(d.obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                foreach (GameObject o in go.Tree(true).ToList())
                    foreach (Component c in o.components.ToList())
                        DestroyComponent(c);
                foreach (GameObject o in go.Tree(true).ToList()) o.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                c.gameObject.components.Remove(c);
                DestroyComponent(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                Call(mb, "OnDestroy");
                scripts.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>Calls the named method, public or not, found in the class or its bases, with
        /// what it takes of the arguments; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                MethodInfo[] found = new MethodInfo[0];
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name).ToArray();
                method = found.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
                methods[(type, name, args.Length)] = method;
            }
            if (method == null) return;
            ParameterInfo[] ps = method.GetParameters();
            object[] given = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                given[i] = Convert(args[i], ps[i].ParameterType);
            try
            {
                method.Invoke(mb, given);
            }
            catch (TargetInvocationException e)
            {
                Report($"{type.Name}.{name}", e.InnerException);
            }
        }

        internal static void Report(string where, Exception e)
        {
            string text = $"{where}: {e}";
            Errors.Add(text);
            Debug.LogError(text);
            Console.Error.WriteLine($"error: {where}: {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}");
        }

        static object Convert(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return value; }
        }

        // ----- cloning -----

        /// <summary>Clones an object's whole hierarchy with its components; fields that point into
        /// the cloned hierarchy point at the copy's counterparts.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.active = source.active;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            building = was;
            if (copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                var cc = (Component)c.CopyRaw();
                cc.owner = copy;
                cc.doomed = false;
                cc.Cloned();
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform t = copy.transform;
            t.children = new List<Transform>();
            t.parentTransform = null;
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                roots.Remove(cg);
                cg.transform.parentTransform = t;
                t.children.Add(cg.transform);
            }
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    else if (v is Object[] arr && arr.Any(e => e is Object && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out Object me)) copy[i] = me;
                        f.SetValue(c, copy);
                    }
                }
        }

        // ----- the screen -----

        /// <summary>What the screen shows, as text: the scene, the UI under every canvas, each
        /// animated object, each material, and the material the camera's image went through.</summary>
        public static string Describe()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"scene {active.name}  (cursor {Cursor.lockState}, volume {AudioListener.volume:0.##}, quality {QualitySettings.level})");
            foreach (Canvas canvas in Live<Canvas>())
                if (canvas.transform.parent == null || canvas.transform.parent.GetComponentInParent<Canvas>() == null)
                    DescribeUI(sb, canvas.gameObject, 1);
            foreach (Animator anim in Live<Animator>())
            {
                Transform t = anim.transform;
                string path = t.parent != null && t.name == "Model" ? t.parent.name + "/" + t.name : t.name;
                sb.AppendLine($"  {path} at {t.position}: {anim.StateName}");
            }
            foreach (Material m in Material.all)
                sb.AppendLine("  material " + m.Describe());
            if (cameraImage != null) sb.AppendLine("  camera image through " + cameraImage.name);
            return sb.ToString();
        }

        static void DescribeUI(StringBuilder sb, GameObject go, int depth)
        {
            var line = new StringBuilder(new string(' ', depth * 2) + go.name);
            foreach (Component c in go.components)
            {
                if (c is Text text && text.text.Length > 0) line.Append($" \"{text.text.Replace("\n", "\\n")}\"");
                if (c is InputField field) line.Append($" [{field.text}]");
                if (c is Image img)
                {
                    if (img.fillAmount < 1f) line.Append($" fill {img.fillAmount:0.00}");
                    if (img.sprite != null) line.Append($" <{img.sprite.name}>");
                }
            }
            sb.AppendLine(line.ToString());
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf && !child.gameObject.doomed) DescribeUI(sb, child.gameObject, depth + 1);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is always FrameTime times timeScale, so every frame lasts 0.02 s before
        /// scaling; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>The host stops.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
                Engine.Call(mb, "OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Appended to Player.log in the working directory.</summary>
    public static class Debug
    {
        static StreamWriter log;

        static void Write(string kind, object message)
        {
            // Messages go only to this file in the working directory and are never printed; Unity
            // also shows them in the editor's Console window and keeps its player log in a
            // platform-specific folder.
            if (log == null) log = new StreamWriter("Player.log", true) { AutoFlush = true };
            log.WriteLine(kind + message);
        }

        public static void Log(object message) => Write("", message);
        public static void LogError(object message) => Write("Error: ", message);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, so that saves outlast the process.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every Set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits normally.
            Save();
        }

        static void Save() => System.IO.File.WriteAllLines(File, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));

        static string Get(string key) => Values.TryGetValue(key, out string v) ? v : null;
        static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;

        public static void SetInt(string key, int value) => Set(key, value.ToString(Inv));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", Inv));
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), System.Globalization.NumberStyles.Integer, Inv, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => float.TryParse(Get(key), System.Globalization.NumberStyles.Float, Inv, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>An object the host registered under that name, else src/Resources/NAME.json
        /// (copied beside the program) as a TextAsset.</summary>
        public static Object Load(string path)
        {
            Object o = Engine.Resource(path);
            if (o != null) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only objects the host registered and .json files are found; Unity's Resources.Load
            // finds any asset type under a Resources folder.
            return System.IO.File.Exists(file) ? new TextAsset(System.IO.File.ReadAllText(file)) { name = path } : null;
        }

        /// <summary>A Sprite is a blank placeholder of that name.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Unity returns null for a path with no asset, but here a missing Sprite still yields
            // a new Sprite, so callers never get null for sprites.
            if (typeof(T) == typeof(Sprite)) return Load(path) as T ?? new Sprite { name = path } as T;
            return Load(path) as T;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        /// <summary>
        /// An unknown name gives -1 from IndexOf, and RequestLoad drops it silently.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.IndexOf(sceneName));
        public static Scene GetActiveScene() => Engine.ActiveScene;
    }
}
