// Stand-in for Unity's player loop: the scene's objects, their lifecycle, end-of-frame destruction and
// level loads, run frame by frame with simulated time (messages, Invoke and coroutines: Messages.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static bool levelLoadPending;

        // ---- the frame ----

        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToArray())
                if ((object)go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            startQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            levelLoadPending = false;
            Input.Clear();
            Time.Reset();
            // Seeded with 0 on every reset, so runs repeat exactly; Unity seeds its generator
            // differently at each start.
            Random.InitState(0);
            Resources.ClearCache();
            Application.ResetState(persistentDataPath);
            PlayerPrefs.Load();
            QuitRequested = false;
        }

        public static void Step()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();

            RunStarts();
            while (Time.NextFixedStep())
            {
                CallAll("FixedUpdate");
                ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
            }
            CallAll("Update");
            ResumeCoroutines(Ready);
            RunInvokes();
            RunStarts();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame && c.waitFrame <= Time.frameCount);

            RunDestroys();
            if (levelLoadPending)
                UnloadLevel();
            Input.EndFrame();
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Updatable(mb))
                    CallMessage(mb, message);
        }

        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds - FrameStep * 0.5f;
            do
                Step();
            while (Time.realtimeSinceStartup < end && !QuitRequested);
        }

        static bool Updatable(MonoBehaviour mb)
        {
            return mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            bool progress = true;
            while (progress && startQueue.Count > 0)
            {
                progress = false;
                foreach (MonoBehaviour mb in startQueue.ToArray())
                {
                    if (mb.destroyed)
                    {
                        RemoveRef(startQueue, mb);
                        continue;
                    }
                    if (!mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy)
                        continue;
                    RemoveRef(startQueue, mb);
                    mb.started = true;
                    progress = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        // ---- objects and components ----

        // Lists of engine objects are searched by reference: a destroyed object equals null and any other destroyed one.
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
                list.RemoveAt(i);
        }

        static bool Add(List<Object> list, Object item)
        {
            list.Add(item);
            return true;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            return new List<GameObject>(objects);
        }

        internal static Component AddComponent(GameObject go, Type type, bool live)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null)
                        AddComponent(go, t, live);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (live)
                Attach(c);
            return c;
        }

        // A component of a scene object joins the loop: Awake and OnEnable when its object is active.
        internal static void Attach(Component c)
        {
            AttachQuiet(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.gameObject.activeInHierarchy)
                Wake(mb);
        }

        // Joins the loop without messages; the caller wakes the tree afterwards.
        internal static void AttachQuiet(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
                return;
            behaviours.Add(mb);
            startQueue.Add(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                CallMessage(mb, "OnDisable");
            }
        }

        internal static void BehaviourEnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject == null || mb.gameObject.isAsset || !mb.awoken || mb.destroyed)
                return;
            if (mb.enabled)
                Wake(mb);
            else
                Sleep(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset)
                return;
            if (nowActive)
                WakeTree(go);
            else
                SleepTree(go, true);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && go.activeInHierarchy)
                    Wake(mb);
            }
            foreach (Transform child in go.transform)
                WakeTree(child.gameObject);
        }

        static void SleepTree(GameObject go, bool root)
        {
            if (!root && !go.activeSelf)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                    continue;
                Sleep(mb);
                StopCoroutines(mb, co => true);
            }
            foreach (Transform child in go.transform)
                SleepTree(child.gameObject, false);
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found))
                return found;
            found = SearchType(name);
            if (found != null)
                typeCache[name] = found;
            return found;
        }

        static Type SearchType(string name)
        {
            Type found = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.Name != name || !typeof(Object).IsAssignableFrom(t))
                        continue;
                    if (t.Namespace == null)
                        return t;
                    if (found == null || t.Namespace == "UnityEngine")
                        found = t;
                }
            }
            return found;
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeExact + t));
        }

        static void RunDestroys()
        {
            List<Object> due = new List<Object>();
            destroyQueue.RemoveAll(entry => entry.Value <= Time.timeExact + 1e-6 && Add(due, entry.Key));
            foreach (Object obj in due)
                DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    SleepTree(go, true);
                DestroyTree(go);
                go.transform.DetachQuiet();
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                    Sleep(mb);
                Remove(c);
                if (c.gameObject != null)
                    RemoveRef(c.gameObject.components, c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
                Remove(c);
            go.destroyed = true;
            RemoveRef(objects, go);
        }

        static void Remove(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.awoken && !mb.destroyed)
                    CallMessage(mb, "OnDestroy");
                RemoveRef(behaviours, mb);
                RemoveRef(startQueue, mb);
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        // ---- levels ----

        internal static void LoadLevel(bool additive)
        {
            // An additive load does nothing here, while Unity adds that level's objects to the
            // scene.
            if (!additive)
                levelLoadPending = true;
        }

        /// <summary>
        /// No new level content is created. Roots not kept with DontDestroyOnLoad are destroyed,
        /// and the surviving active objects get OnLevelWasLoaded. In Unity the new level's objects
        /// are also loaded.
        /// </summary>
        static void UnloadLevel()
        {
            levelLoadPending = false;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.parent == null && !go.dontDestroyOnLoad)
                    DestroyNow(go);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    SendMessage(go, "OnLevelWasLoaded", Application.loadedLevel);
        }
    }
}
