/*
 * Loads named data tables on demand and keeps them in memory. GetData asks the caller-supplied
 * LoadFileFunc for a table's JSON text, has IDataCell.DeserializeList build one object per array
 * element, and caches the result under the name. LoadFileFunc must be assigned before the first
 * request for a name; after that, requests are served from the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    public class DataFileManager
    {
        /// <summary>
        /// The private constructor and the lazy Instance getter give one shared manager, created on
        /// first access.
        /// </summary>
        private DataFileManager() { }
        private static DataFileManager _instance = null;
        public static DataFileManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DataFileManager();
                return _instance;
            }
        }
        public Func<string, string> LoadFileFunc = null;
        public Action<string, string> SaveFileFunc = null;

        /// <summary>
        /// The cache is keyed by table name alone, so asking for a cached name with a different T
        /// makes each "o as T" yield null.
        /// </summary>
        private Dictionary<string, List<IDataCell>> dataCache = new Dictionary<string, List<IDataCell>>();
        private Dictionary<string, List<InteractItem>> iiDataCache = new Dictionary<string, List<InteractItem>>();

        public List<T> GetData<T>(string name) where T : IDataCell, new()
        {
            if (dataCache.ContainsKey(name)) //有数据没
            {
                List<T> list = new List<T>();
                // Each hit builds a new list, but the list holds the same item objects, so a
                // change to an item is seen by every later caller.
                dataCache[name].ForEach((o) => { list.Add(o as T); });
                return list;
            }
            else //有加载没
            {
                if (LoadFileFunc != null)
                {
                    List<T> list = IDataCell.DeserializeList<T>(LoadFileFunc(name));
                    List<IDataCell> saveList = new List<IDataCell>();
                    list.ForEach((o) => { saveList.Add(o); });
                    dataCache[name] = saveList;
                    return list;
                }
            }
            // This is reached only when LoadFileFunc is unset; nothing is cached, so a later call
            // made after assignment still loads.
            return null;
        }
    }

    public class IDataCell
    {
        /// <summary>
        /// The base version returns null, so a type without an override deserializes to null.
        /// </summary>
        protected virtual IDataCell Deserialize(string json)
        {
            return null;
        }
        // 反序列化每一项
        public static T Deserialize<T>(string json) where T : IDataCell, new()
        {
            T t = new T();
            return t.Deserialize(json) as T;
        }
        // 反序列化列表的每一项
        public static List<T> DeserializeList<T>(string json) where T : IDataCell, new()
        {
            List<T> list = new List<T>();
           // Anything other than a JSON array gives an empty list; each element is re-encoded to
           // JSON text so every subclass parses through Deserialize(string).
           ArrayList arrList = MiniJSON.JsonDecode(json) as ArrayList;
            if (arrList != null)
            {
                foreach (var obj in arrList)
                {
                    list.Add(Deserialize<T>(MiniJSON.JsonEncode(obj)));
                }
            }
            return list;
        }
    }

   
}
