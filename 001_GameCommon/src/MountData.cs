/*
 * Reads one mount definition from JSON: ID, name, details, star count, two skill slots, an unlock
 * type with its count, and a model name. Each key is optional; a missing key keeps the field
 * initializer, while a present but empty value takes the fallback passed to the Utility
 * parser, which can differ from the initializer.
 */
using System;
using System.Collections;


namespace GameCommon
{
    [Serializable]
    public class MountData : IDataCell
    {
        public enum eMountSkillType
        {
            FlyTakeCoin = 0,//飞行吸金币
            All = 255
        }

        public enum eMountUnlockType
        {
            Petchip = 0,//碎片数量解锁
            Coin = 1,//金币解锁
            Diamond = 2,//钻石解锁
            All = 255
        }
        /// <summary>
        /// ID starts at 1 when the key is absent, but a present, empty ID becomes 0.
        /// </summary>
        public int ID = 1;
        public string Name = string.Empty;
        public string Details = string.Empty;
        public int StarCount = 0;
        /// <summary>
        /// The two skill slots start with different defaults, All and FlyTakeCoin, yet both fall
        /// back to FlyTakeCoin when a present value is empty, so an empty MountSkillOne does
        /// not keep All.
        /// </summary>
        public eMountSkillType MountSkillOne = eMountSkillType.All;
        public eMountSkillType MountSkillTwo = eMountSkillType.FlyTakeCoin;
        /// <summary>
        /// MountUnlock falls back to Petchip whether its key is missing or empty, and
        /// UnlockCount is read as a separate key with 0 as fallback.
        /// </summary>
        public eMountUnlockType MountUnlock = eMountUnlockType.Petchip;
        public int UnlockCount = 0;
        public string Model = string.Empty;
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("ID"))
            {
                ID = Utility.StringToInt32(jsonData["ID"].ToString(), 0);
            }
            if (jsonData.ContainsKey("Name"))
            {
                Name = Utility.StringToString(jsonData["Name"].ToString(), "");
            }
            if (jsonData.ContainsKey("Details"))
            {
                Details = Utility.StringToString(jsonData["Details"].ToString(), "");
            }
            if (jsonData.ContainsKey("StarCount"))
            {
                StarCount = Utility.StringToInt32(jsonData["StarCount"].ToString(), 0);
            }
            if (jsonData.ContainsKey("MountSkillOne"))
            {
                MountSkillOne = Utility.StringToEnum<eMountSkillType>(jsonData["MountSkillOne"].ToString(),eMountSkillType.FlyTakeCoin);
            }
            if (jsonData.ContainsKey("MountSkillTwo"))
            {
                MountSkillTwo = Utility.StringToEnum<eMountSkillType>(jsonData["MountSkillTwo"].ToString(),eMountSkillType.FlyTakeCoin);
            }
            if (jsonData.ContainsKey("MountUnlock"))
            {
                MountUnlock = Utility.StringToEnum<eMountUnlockType>(jsonData["MountUnlock"].ToString(),eMountUnlockType.Petchip);
            }
            if (jsonData.ContainsKey("UnlockCount"))
            {
                UnlockCount = Utility.StringToInt32(jsonData["UnlockCount"].ToString(), 0);
            }
            if (jsonData.ContainsKey("Model"))
            {
                Model = Utility.StringToString(jsonData["Model"].ToString(), "");
            }
            return this;
        }
    }

   
}
