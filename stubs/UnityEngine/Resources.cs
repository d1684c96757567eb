// Stand-in for Unity's Resources: text assets from files, GameObjects from .prefab view files, and for any
// other missing asset a blank placeholder of the asked type named after the asset. Under EngineHost.ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null)
                return cached;
            Object result = LoadFile(path, type);
            if (result != null)
                s_Cache[key] = result;
            return result;
        }

        static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(EngineHost.ResourcesPath, path);
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            bool any = type == typeof(Object);
            bool hasPrefab = File.Exists(full + ".prefab");
            if (type == typeof(TextAsset) || any)
            {
                foreach (string ext in TextExtensions)
                {
                    if (!File.Exists(full + ext) || any && hasPrefab)
                        continue;
                    TextAsset text = new TextAsset();
                    text.name = assetName;
                    text.m_Bytes = File.ReadAllBytes(full + ext);
                    return text;
                }
                if (!any)
                    return null;
            }
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = hasPrefab ? PrefabLoader.Load(full + ".prefab", assetName) : null;
                if (go == null)
                {
                    // A missing prefab still yields a new object named after the asset, where
                    // Unity's Resources.Load returns null.
                    go = new GameObject(assetName, true);
                }
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = assetName;
            return placeholder;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return GameObject.Cast<T>(LoadAll(path, typeof(T)));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            if (Directory.Exists(dir))
            {
                List<string> files = new List<string>(Directory.GetFiles(dir));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    string ext = Path.GetExtension(file);
                    bool prefab = ext == ".prefab";
                    bool text = Array.IndexOf(TextExtensions, ext) >= 0;
                    if (!prefab && !text)
                        continue;
                    if (prefab && systemTypeInstance == typeof(TextAsset) || text && systemTypeInstance == typeof(GameObject))
                        continue;
                    string asset = path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(file);
                    Object o = Load(asset, prefab && systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
                    if (o != null && systemTypeInstance.IsInstanceOfType(o))
                        found.Add(o);
                }
            }
            return (Object[])Object.TypedArray(found, systemTypeInstance);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Returns an operation already marked done and unloads nothing, whereas Unity unloads
            // assets that are no longer referenced.
            AsyncOperation op = new AsyncOperation();
            op.m_Done = true;
            return op;
        }
    }
}
