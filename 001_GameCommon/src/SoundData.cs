/*
 * Holds one sound-table row, binding a SoundID and a character ID to an audio file name. RoleID
 * stays at -1 when the row omits it.
 */
using System.Collections;

namespace GameCommon
{
    [System.Serializable]
    //声音表
    public class SoundData : IDataCell
    {
        public int RoleID = -1;				//角色ID
        public SoundID SoundID = SoundID.None;       //声音ID
        public string ResName = string.Empty;			//音效文件名字

        //根据表解析数据 ！！ 实现[string]到[bool，int，string 等] 类型的转换 
        protected override IDataCell Deserialize(string json)
        {
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("RoleID")) RoleID = Utility.StringToInt32(jsonEntity["RoleID"].ToString());
            // Parsing ignores case and takes a name or a number. An empty cell falls back to
            // SoundID.None, the same value the field starts with.
            if (jsonEntity.ContainsKey("SoundID")) this.SoundID = Utility.StringToEnum<SoundID>(jsonEntity["SoundID"].ToString(),SoundID.None);
            if (jsonEntity.ContainsKey("ResName")) ResName = Utility.StringToString(jsonEntity["ResName"].ToString());
            return this;
        }
    }
}
