/*
 * Reads one row of a pet level table from JSON: the pet ID from key PetID, the level from key
 * PetLevel, the skill value for that row, and the LevelUpType and LevelUpNum values. A missing key
 * keeps the initializer value.
 */
using System;
using System.Collections;


namespace GameCommon
{
    [Serializable]
    public class PetLevelProData : IDataCell
    {
        public int ID = 0;
        /// <summary>
        /// Level starts at 1, but a present, empty PetLevel becomes 0.
        /// </summary>
        public int Level = 1;
        public float SkillData = 0f;
        public LevelUpType LevelUpType = LevelUpType.Coin;
        public int LevelUpNum = 0;
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("PetID"))
            {
                ID = Utility.StringToInt32(jsonData["PetID"].ToString(), 0);
            }
            if (jsonData.ContainsKey("PetLevel"))
            {
                Level = Utility.StringToInt32(jsonData["PetLevel"].ToString(), 0);
            }
            if (jsonData.ContainsKey("SkillData"))
            {
                SkillData = Utility.StringToGeneral<float>(jsonData["SkillData"].ToString(), 0f);
            }
            if (jsonData.ContainsKey("LevelUpType"))
            {
                // LevelUpType falls back to Coin whether the key is missing or empty.
                LevelUpType = Utility.StringToEnum<LevelUpType>(jsonData["LevelUpType"].ToString(), LevelUpType.Coin);
            }
            if (jsonData.ContainsKey("LevelUpNum"))
            {
                LevelUpNum = Utility.StringToInt32(jsonData["LevelUpNum"].ToString(), 0);
            }
            return this;
        }
    }
}
