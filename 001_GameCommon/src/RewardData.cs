/*
 * Holds one reward-table row: the item and currency amounts a reward grants, decoded from a JSON
 * object into plain integer fields. Each column is read on its own, so a row may carry any subset
 * of them.
 */
using System.Collections;
using System;

namespace GameCommon
{
    [System.Serializable]
    //奖励表
    public class RewardData : IDataCell
    {
        /// <summary>
        /// ID and ItemID start at 1, not 0, so a row that omits them still points at entry 1 and
        /// item 1.
        /// </summary>
        public int ID = 1;				//表id
        public int ItemID = 1;			//道具Id
        public int Count = 0;			//数量
        public int GoldCount = 0;        //金币
        public int DiamondCount = 0;        //钻石
        public int Petchip = 0;				//宠物碎片 
        public int Peach = 0;       //桃子

        //根据表解析数据 ！！ 实现[string]到[bool，int，string 等] 类型的转换 
        protected override IDataCell Deserialize(string json)
        {
            // MiniJSON turns the row into a Hashtable. Each value is turned back into text with
            // ToString and parsed by Utility.StringToInt32, so an empty string yields 0 while
            // non-numeric text throws a FormatException.
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("ID"))
            {
                ID = Utility.StringToInt32(jsonEntity["ID"].ToString());
            }
            if (jsonEntity.ContainsKey("ItemID"))
            {
                ItemID = Utility.StringToInt32(jsonEntity["ItemID"].ToString());
            }
            if (jsonEntity.ContainsKey("Count"))
            {
                Count = Utility.StringToInt32(jsonEntity["Count"].ToString());
            }
            if (jsonEntity.ContainsKey("GoldCount"))
            {
                GoldCount = Utility.StringToInt32(jsonEntity["GoldCount"].ToString());
            }
            if (jsonEntity.ContainsKey("DiamondCount"))
            {
                DiamondCount = Utility.StringToInt32(jsonEntity["DiamondCount"].ToString());
            }
            if (jsonEntity.ContainsKey("Petchip"))
            {
                Petchip = Utility.StringToInt32(jsonEntity["Petchip"].ToString());
            }
            if (jsonEntity.ContainsKey("Peach"))
            {
                Peach = Utility.StringToInt32(jsonEntity["Peach"].ToString());
            }
            // Returns the instance it filled rather than a new object.
            return this;
        }
    }
}
