// Stand-in for the Unity player loop: scenes, the life cycle of behaviours, coroutines, Instantiate and Destroy. The host's calls are the public members of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time one frame lasts at timeScale 1.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static bool building, paused;
        static string pendingLoad;
        internal static int frame;
        internal static double time, realtime;
        internal static float timeScale = 1;

        /// <summary>Exceptions the scripts threw, and other errors Unity would log.</summary>
        public static int Errors { get; private set; }

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        public static void AddScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>Starts a new run on the data folder: everything from the last run goes, prefs load, the scene builds.</summary>
        public static void Start(string dataFolder, string scene = null)
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingLoad = null;
            frame = 0;
            time = realtime = 0;
            timeScale = 1;
            paused = false;
            Errors = 0;
            Input.Reset();
            Application.dataPath = System.IO.Path.GetFullPath(dataFolder);
            System.IO.Directory.CreateDirectory(Application.dataPath);
            PlayerPrefs.Load();
            LoadScene(scene ?? sceneOrder[0]);
        }

        /// <summary>Marks a built object as a prefab: outside the scene, only Instantiate brings copies in.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            roots.Remove(go);
            return go;
        }

        /// <summary>The mouse of the next frame; it stays so until changed.</summary>
        public static void Mouse(float x, float y, bool held) { Input.next = new Vector3(x, y, 0); Input.nextHeld = held; }

        /// <summary>A key pressed in the next frame.</summary>
        public static void Key(KeyCode key) { Input.nextKeys.Add(key); }

        /// <summary>
        /// Sends a message such as OnApplicationPause or OnApplicationQuit to every behaviour. As in Unity,
        /// OnApplicationPause hears in turn that the app leaves the foreground (true) and that it comes back (false).
        /// </summary>
        public static void Send(string message)
        {
            if (message == "OnApplicationPause") paused = !paused;
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken && !b.destroyed) b.Call(message, paused);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            if (frame > 0)
            {
                // Every frame lasts exactly FrameTime (0.02 s of real time, times timeScale for
                // game time), where Unity's deltaTime follows how long each frame really took.
                time += FrameTime * timeScale;
                realtime += FrameTime;
            }
            Input.Advance();
            List<MonoBehaviour> all = Behaviours();
            // As in Unity, a behaviour hears it is not paused as it starts.
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.live && !b.started) { b.started = true; b.Call("OnApplicationPause", false); b.Call("Start"); }
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.live && b.started) b.Call("Update");
            RunCoroutines(false);
            // OnGUI runs once per frame here, where Unity calls it once per GUI event, so at least
            // twice a frame (layout, then repaint) plus once per input event.
            foreach (MonoBehaviour b in Behaviours())
                if (!b.destroyed && b.live) b.Call("OnGUI");
            // As in Unity, physics stands still while time is frozen.
            if (timeScale > 0) Physics.Step();
            RunCoroutines(true);
            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].Value > time + 1e-6) continue;
                DestroyNow(destroys[i].Key);
                destroys.RemoveAt(i--);
            }
            frame++;
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        internal static void RequestLoad(string name)
        {
            if (scenes.ContainsKey(name)) pendingLoad = name;
            else Error("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray()) if (!root.keep) DestroyNow(root);
            Application.loadedLevelName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in all) Enable(b);
        }

        internal static List<Component> SceneComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, list);
            return list;
        }

        static void Collect(Transform t, List<Component> list)
        {
            if (t.gameObject.destroyed || t.gameObject.prefab) return;
            list.AddRange(t.gameObject.components);
            foreach (Transform c in t.children.ToArray()) Collect(c, list);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) list.AddRange(BehavioursBelow(root.transform));
            return list;
        }

        static List<MonoBehaviour> BehavioursBelow(Transform t)
        {
            List<Component> list = new List<Component>();
            Collect(t, list);
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (Component c in list) if (c is MonoBehaviour) result.Add((MonoBehaviour)c);
            return result;
        }

        static void Enable(MonoBehaviour b)
        {
            if (b.awoken && !b.live && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                b.Call("OnEnable");
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.live) return;
            b.live = false;
            b.Call("OnDisable");
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !building && go.activeInHierarchy)
            {
                b.awoken = true;
                b.Call("Awake");
                Enable(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (building || was == now) return;
            foreach (MonoBehaviour b in BehavioursBelow(go.transform))
            {
                if (now)
                {
                    if (!b.gameObject.activeInHierarchy) continue;
                    if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                    Enable(b);
                }
                else
                {
                    Disable(b);
                    StopCoroutines(b);
                }
            }
            if (!now)
            {
                List<Component> below = new List<Component>();
                Collect(go.transform, below);
                foreach (Component c in below) if (c is AudioSource) ((AudioSource)c).playing = false;
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b != null && !building && b.awoken)
            {
                if (b.enabled) Enable(b);
                else Disable(b);
            }
            behaviour.OnEnabledChanged();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Logs an error as Unity's console would, and counts it.</summary>
        public static void Error(object message)
        {
            Errors++;
            Console.WriteLine("Error: " + message);
        }

        // ---- Instantiate: a deep copy whose inner references point into the copy.

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            GameObject root = Copy(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (Component c in copies) Remap(c, map);
            // Brought into the scene as if activated: Awake and OnEnable run at once outside a build.
            ActiveChanged(root, false);
            return root;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.active = src.active;
            Transform t = go.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent != null)
            {
                roots.Remove(go);
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            map[src] = go;
            map[src.transform] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.CloneShallow();
                copy.owner = go;
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null) b.awoken = b.started = b.live = false;
                go.components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in src.transform.children) Copy(child.gameObject, t, map, copies);
            return go;
        }

        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    Object o = value as Object;
                    Object mapped;
                    if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(copy, mapped);
                    // Only plain fields and arrays of Objects are remapped into the copy; Unity's
                    // Instantiate also remaps references held in List fields and in nested
                    // serializable classes.
                    Array array = value as Array;
                    if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array fresh = (Array)array.Clone();
                        for (int i = 0; i < fresh.Length; i++)
                        {
                            Object e = fresh.GetValue(i) as Object;
                            if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) fresh.SetValue(mapped, i);
                        }
                        f.SetValue(copy, fresh);
                    }
                }
            }
            copy.OnCloned();
        }

        // ---- Destroy

        internal static void DestroyLater(Object obj, float seconds)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + seconds));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Component> below = new List<Component>();
                Collect(go.transform, below);
                foreach (Component c in below) if (c is MonoBehaviour) Disable((MonoBehaviour)c);
                foreach (Component c in below) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) ((MonoBehaviour)c).Call("OnDestroy");
                foreach (Component c in below) { c.destroyed = true; c.owner.destroyed = true; }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                else roots.Remove(go);
                return;
            }
            MonoBehaviour b = obj as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                if (b.awoken) b.Call("OnDestroy");
            }
            obj.destroyed = true;
            Component component = obj as Component;
            if (component != null) component.owner.components.Remove(component);
        }

        // ---- Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                Error(e);
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            c.resumeFrame = frame + 1;
            // Any other yielded value, a nested Coroutine included, resumes on the next frame
            // here, whereas Unity waits for that coroutine to finish.
            c.endOfFrame = current is WaitForEndOfFrame;
            c.resumeAt = current is WaitForSeconds ? time + ((WaitForSeconds)current).seconds : -1;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (frame < c.resumeFrame || c.resumeAt > time + 1e-6)) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
