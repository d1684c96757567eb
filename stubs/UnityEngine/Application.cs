// Stand-in for Unity's Application: paths, level loads (no scenes are written: a load only unloads), quit, URLs, log callback.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_LogCallback;
        static string s_PersistentDataPath;

        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        public static int loadedLevel;
        public static string loadedLevelName = "";

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                return s_PersistentDataPath;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        // The game runs here as in the editor's play mode, with its debug output shown.
        public static bool isEditor
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            // Fixed at LinuxPlayer in this stub, unlike Unity, which reports the platform the
            // player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        internal static void ResetState(string path)
        {
            s_PersistentDataPath = path;
            if (path != null)
                Directory.CreateDirectory(path);
            s_LogCallback = null;
            loadedLevel = 0;
            loadedLevelName = "";
            targetFrameRate = -1;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallback = handler;
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only prints the address here, unlike Unity, which opens it in the browser.
            Console.WriteLine("OpenURL: " + url);
        }

        // ---- levels: scenes are not written, so a load only keeps Unity's unload rule ----

        public static void LoadLevel(string name)
        {
            Load(name, -1, false);
        }

        public static void LoadLevel(int index)
        {
            Load(null, index, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            Load(name, -1, true);
        }

        public static void LoadLevelAdditive(int index)
        {
            Load(null, index, true);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Load(name, -1, false);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Load(null, index, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return Load(name, -1, true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            return Load(null, index, true);
        }

        static AsyncOperation Load(string name, int index, bool additive)
        {
            Debug.Log((additive ? "LoadLevelAdditive: " : "LoadLevel: ") + (name ?? index.ToString()) + " (no scene files: nothing is loaded)");
            if (!additive)
            {
                loadedLevelName = name ?? "";
                loadedLevel = index < 0 ? 0 : index;
            }
            EngineHost.LoadLevel(additive);
            // Done at once, the async loads included, unlike Unity, where isDone turns true only
            // after the level has loaded over later frames.
            AsyncOperation op = new AsyncOperation();
            op.m_Done = true;
            return op;
        }
    }
}
