/*
 * Holds one scene-table row: an id, a display name, a resource name, a group number and a type
 * bitmask parsed from text.
 */
using System.Collections;
using System;

namespace GameCommon
{
    [System.Serializable]
    //场景表
    public class SceneData : IDataCell
    {
        /// <summary>
        /// Each member is a distinct bit, so a scene can have several types at once; for example
        /// Normal | Boss is 9. All is 0xff, which sets every low bit, including the five named
        /// ones.
        /// </summary>
        [Flags]
        public enum SceneType
        {
            Errer       = 0,
            Normal      = 1,
            Travel      = 2,
            Reward      = 4,
            Boss        = 8,
            Background  = 16,
            All = 0xff
        }

        public int id = 0;
        public SceneType type = SceneType.Normal;
        public string name = string.Empty;
        public string resName = string.Empty;
        public int group = 0;

        protected override IDataCell Deserialize(string json)
        {
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("id")) id = Utility.StringToInt32(jsonEntity["id"].ToString());
            if (jsonEntity.ContainsKey("name")) name = Utility.StringToString(jsonEntity["name"].ToString());
            if (jsonEntity.ContainsKey("resName")) resName = Utility.StringToString(jsonEntity["resName"].ToString());
            if (jsonEntity.ContainsKey("group")) group = Utility.StringToInt32(jsonEntity["group"].ToString());
            // Enum.Parse accepts comma-separated names for a flags enum, so "Normal, Boss" yields
            // 9. An empty cell yields 0, meaning no type at all.
            if (jsonEntity.ContainsKey("type")) type = Utility.StringToEnum(jsonEntity["type"].ToString(), default(SceneType));

            return this;
        }
    }
}
