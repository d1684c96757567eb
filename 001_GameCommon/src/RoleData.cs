/*
 * Holds one character-table row: display texts, the prefab name used to load the model, and a sex
 * value parsed from table text into SelSex.
 */
using System.Collections;
using System;

namespace GameCommon
{
    [System.Serializable]
    //人物表
    public class RoleData : IDataCell
    {
        public int ID = 1;				//表id
        public string Name = string.Empty;			//角色名字
        public SelSex Sex = SelSex.Boy;					//性别
        public string Skill = string.Empty;			//技能描述
        public string Message = string.Empty;		//详细信息
        public string Model = string.Empty;		//角色prefab名字

        //根据表解析数据 ！！ 实现[string]到[bool，int，string 等] 类型的转换 
        protected override IDataCell Deserialize(string json)
        {
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("ID")) ID = Utility.StringToInt32(jsonEntity["ID"].ToString());
            if (jsonEntity.ContainsKey("Name")) Name = Utility.StringToString(jsonEntity["Name"].ToString());
            // StringToEnum ignores case and accepts a name or a number, so "girl" or "2" both give
            // SelSex.Girl. An empty cell gives Boy, like the field initializer.
            if (jsonEntity.ContainsKey("Sex")) Sex = Utility.StringToEnum(jsonEntity["Sex"].ToString(), SelSex.Boy);
            if (jsonEntity.ContainsKey("Skill")) Skill = Utility.StringToString(jsonEntity["Skill"].ToString());
            if (jsonEntity.ContainsKey("Message")) Message = Utility.StringToString(jsonEntity["Message"].ToString());
            if (jsonEntity.ContainsKey("Model")) Model = Utility.StringToString(jsonEntity["Model"].ToString());
            return this;
        }
    }
}
