// Stand-in for the Unity engine (not Unity): the player loop that the host (example/ or a test) runs
// one frame at a time - lifecycle messages, coroutines, Invoke timers, deferred Destroy, scene loads
// and Instantiate - as the game's scripts expect Unity to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building, endOfFrame;
        static int frame, pendingScene = -1;
        static float fixedTime;
        static AsyncOperation pendingAsync;
        static int pendingAsyncScene;
        internal static Scene activeScene;

        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool quit { get; internal set; }

        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float at;
            internal readonly float repeatRate;

            internal Timer(MonoBehaviour owner, string method, float at, float repeatRate)
            {
                this.owner = owner;
                this.method = method;
                this.at = at;
                this.repeatRate = repeatRate;
            }
        }

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal int frame;
            internal bool yieldedAtEndOfFrame;
            internal float until;
        }

        /// <summary>The scene's top-level objects, in the order they were made.</summary>
        public static List<GameObject> Roots => objects.Where(go => !go.destroyed && !go.prefab && go.transform.parent == null).ToList();

        /// <summary>Adds a scene to the build list; its index is its place in the list.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Marks an object and its children as a prefab: outside the scene, no messages.</summary>
        public static GameObject MarkPrefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform child in go.transform.children)
                MarkPrefab(child.gameObject);
            return go;
        }

        /// <summary>A fresh start: no objects, empty PlayerPrefs, timeScale 1.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
                go.destroyed = !go.prefab;
            foreach (Component c in components)
                c.destroyed = !c.go.prefab;
            objects.RemoveAll(go => !go.prefab);
            components.RemoveAll(c => !c.go.prefab);
            destroyQueue.Clear();
            timers.Clear();
            routines.Clear();
            pendingScene = -1;
            pendingAsync = null;
            quit = false;
            Time.timeScale = 1;
            Time.time = 0;
            fixedTime = 0;
            AudioListener.volume = 1;
            // Random is reseeded with 0 on every reset, so runs repeat exactly, whereas Unity
            // seeds it differently on each start.
            Random.generator = new System.Random(0);
            PlayerPrefs.DeleteAll();
            Gizmos.drawn.Clear();
        }

        /// <summary>Loads a scene at once: the old scene goes, the builder runs, then Awake and OnEnable.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.prefab && go.transform.parent == null && !go.persistent)
                    DestroyNow(go);
            }
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            activeScene = new Scene(scenes[index].name, index);
            // While a builder runs, Refresh returns early, so AddComponent holds back Awake and
            // OnEnable, unlike Unity, which calls them inside AddComponent; they run after the
            // builder, root by root, with the builder's field values already set.
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                    Refresh(go);
            }
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
            else
                pendingScene = index;
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            pendingAsync = new AsyncOperation();
            pendingAsyncScene = index;
            return pendingAsync;
        }

        /// <summary>One frame: Start, FixedUpdate and physics, Update, coroutines, Invoke, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            frame++;
            // A frame lasts fixedDeltaTime times timeScale of game time, not real time as in
            // Unity; at timeScale 1 that is 0.02 s, so each frame runs exactly one FixedUpdate.
            float dt = Time.fixedDeltaTime * Time.timeScale;
            Time.time += dt;
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                for (; fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f; fixedTime += Time.fixedDeltaTime)
                {
                    Broadcast("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
            }
            Time.deltaTime = dt;
            Broadcast("Update");
            ResumeRoutines();
            RunTimers();
            Broadcast("LateUpdate");
            endOfFrame = true;
            ResumeRoutines();
            endOfFrame = false;
            foreach (Object o in destroyQueue.ToList())
                DestroyNow(o);
            destroyQueue.Clear();
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                pendingAsync = null;
                LoadScene(index);
            }
            else if (pendingAsync != null)
            {
                // progress climbs by 0.3 a frame and is capped at 0.9; the frame after it reaches
                // 0.9 loads the scene, whereas in Unity progress follows the real load, and there
                // is no allowSceneActivation here to hold the load back.
                if (pendingAsync.progress < 0.9f)
                {
                    pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
                }
                else
                {
                    AsyncOperation done = pendingAsync;
                    pendingAsync = null;
                    LoadScene(pendingAsyncScene);
                    done.progress = 1;
                    done.isDone = true;
                }
            }
        }

        /// <summary>Calls OnDrawGizmos on the scene's live components, as the editor's scene view does.</summary>
        public static void DrawGizmos() => Broadcast("OnDrawGizmos");

        static void RunStart(Component c)
        {
            if (c.live && !c.started && !c.destroyed)
            {
                c.started = true;
                if (Call(c, "Start") is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)c, routine);
            }
        }

        /// <summary>Sends a message to every live component, Start first where it hasn't run yet.</summary>
        static void Broadcast(string message)
        {
            foreach (Component c in components.ToList())
            {
                RunStart(c);
                if (c.live && !c.destroyed && c.go.activeInHierarchy)
                    Call(c, message);
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            components.Add(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            FillSerializedFields(c);
            Refresh(c);
            return c;
        }

        /// <summary>Brings each component's Awake/OnEnable/OnDisable up to date with its object's state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                Refresh(c);
            foreach (Transform child in go.transform.children.ToList())
                Refresh(child.gameObject);
        }

        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go.prefab || building)
                return;
            if (c.go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool wanted = !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
            if (wanted && !c.live)
            {
                c.live = true;
                Call(c, "OnEnable");
            }
            else if (!wanted && c.live)
            {
                c.live = false;
                Call(c, "OnDisable");
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
                return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList())
                    DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c.live)
                {
                    c.live = false;
                    Call(c, "OnDisable");
                }
                c.destroyed = true;
                if (!(c is Transform))
                    c.go.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        internal static GameObject FindObject(Predicate<GameObject> match) =>
            objects.FirstOrDefault(go => !go.destroyed && !go.prefab && go.activeInHierarchy && match(go));

        internal static Object FindObjectOfType(Type type) =>
            components.FirstOrDefault(c => !c.destroyed && !c.go.prefab && c.go.activeInHierarchy && type.IsInstanceOfType(c));

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a method by name; like Unity, an exception is logged and the frame goes on.</summary>
        internal static object Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null)
                return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { !hasArg || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name);
                return null;
            }
        }

        internal static bool Has(Component c, string name) => Method(c.GetType(), name) != null;

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToList())
            {
                if (Has(c, name))
                {
                    received = true;
                    Call(c, name, value, hasValue);
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            Step(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType().Name);
                more = false;
            }
            routines.Remove(r);
            if (!more)
                return;
            r.frame = frame;
            r.yieldedAtEndOfFrame = endOfFrame;
            if (r.body.Current is WaitForSeconds wait)
                r.until = Time.time + wait.seconds;
            routines.Add(r);
        }

        /// <summary>After Update: those waiting a frame or for seconds; at the end of the frame: WaitForEndOfFrame.</summary>
        static void ResumeRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                bool atEnd = r.body.Current is WaitForEndOfFrame;
                if (atEnd != endOfFrame)
                    continue;
                bool due = atEnd ? r.frame < frame || !r.yieldedAtEndOfFrame : r.frame < frame && Time.time >= r.until;
                if (due)
                    Step(r);
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToList())
            {
                if (t.owner.destroyed)
                {
                    timers.Remove(t);
                    continue;
                }
                if (Time.time + 1e-4f < t.at || !t.owner.go.activeInHierarchy)
                    continue;
                if (t.repeatRate > 0)
                    t.at += t.repeatRate;
                else
                    timers.Remove(t);
                Call(t.owner, t.method);
            }
        }

        /// <summary>Copies an object with its children and components into the scene, references inside it pointing at the copies.</summary>
        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.localPosition = position ?? original.transform.position;
            copy.transform.localRotation = rotation ?? original.transform.rotation;
            if (parent != null)
                copy.transform.SetParent(parent, true);
            Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                copy.transform.children.Add(childCopy.transform);
                typeof(Transform).GetField("parent_", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(childCopy.transform, copy.transform);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(CopyValue(item, map));
                    return listCopy;
            }
            Type type = value.GetType();
            bool engineValue = type.IsValueType && type.Assembly == typeof(Object).Assembly;
            if (type.IsPrimitive || type.IsEnum || engineValue || !(type.IsValueType || type.IsDefined(typeof(SerializableAttribute))))
                return value;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>As Unity's serialization does: serialized string, array and List fields are never null.</summary>
        internal static void FillSerializedFields(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null)
                    continue;
                if (f.FieldType == typeof(string))
                    f.SetValue(target, "");
                else if (f.FieldType.IsArray)
                    f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(target, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape is defined, with Unity's value 27.
        /// </summary>
        Escape = 27
    }

    /// <summary>Set by the host for one frame at a time.</summary>
    public static class Input
    {
        /// <summary>
        /// Only the single key pressed for this frame reads as down; keys are not held from one
        /// frame to the next.
        /// </summary>
        static KeyCode? keyDown;
        static bool mouseDown;
        static float mouseX, mouseY;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Any axis name other than the two mouse axes gives 0 here, whereas Unity throws for an
        /// axis that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;

        public static void PressKey(KeyCode key) => keyDown = key;

        /// <summary>Holds the mouse button down with this movement for the next frame.</summary>
        public static void Drag(float dx, float dy)
        {
            mouseDown = true;
            mouseX = dx;
            mouseY = dy;
        }

        internal static void EndFrame()
        {
            keyDown = null;
            mouseDown = false;
            mouseX = mouseY = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// LogError only writes a line with an Error: prefix to standard output.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// OpenURL only prints the link; no browser opens.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Host.quit = true;
    }

    public class WWW
    {
        /// <summary>
        /// Uri.EscapeDataString turns a space into %20, whereas Unity's EscapeURL gives a plus
        /// sign.
        /// </summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>For the host: registers an asset; a GameObject becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
                Host.MarkPrefab(go);
            asset.name = asset.name ?? path;
            assets[path] = asset;
        }

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>Kept in memory; read from and written to the file that PLAYERPREFS names, when set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Prefs persist only when this variable names a file and Save is called, as Program does
        /// at the end; Unity also writes them on quit by itself.
        /// </summary>
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS");

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>Lines of "int Key=1", "float Key=1.5" or "string Key=text".</summary>
        public static void Save()
        {
            if (File != null)
                System.IO.File.WriteAllLines(File, values.Select(p => TypeName(p.Value) + " " + p.Key + "=" + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        static string TypeName(object v) => v is int ? "int" : v is float ? "float" : "string";

        /// <summary>For the host: reads the PLAYERPREFS file, if there is one.</summary>
        public static void Load()
        {
            if (File == null || !System.IO.File.Exists(File))
                return;
            foreach (string line in System.IO.File.ReadAllLines(File))
            {
                int space = line.IndexOf(' '), eq = line.IndexOf('=', space + 1);
                if (space < 0 || eq < 0)
                    continue;
                string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), text = line.Substring(eq + 1);
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                values[key] = type == "int" ? int.Parse(text, inv) : type == "float" ? float.Parse(text, inv) : (object)text;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = Host.SceneIndex(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                Host.RequestLoad(index);
        }

        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.RequestLoadAsync(sceneBuildIndex);
        public static Scene GetActiveScene() => Host.activeScene;
    }
}

namespace UnityEngine
{
    /// <summary>progress rises to 0.9 over the frames before the load; isDone once the scene is loaded.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
