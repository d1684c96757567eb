/*
 * Reads one pet definition from JSON: ID, name, quality, model, skill type, skill name and
 * description, base skill value, level cap and pet description. Three JSON keys differ from the
 * field names: PetID fills ID, PetName fills Name and PetQuality fills Quality.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
    public class PetData : IDataCell
    {
        public int ID = 0;
        public string Name = string.Empty;
        /// <summary>
        /// Quality is 1 when PetQuality is absent, but 0 when it is present and empty.
        /// </summary>
        public int Quality = 1;
        public string Model = string.Empty;
        /// <summary>
        /// SkillType falls back to CoinAddtion when the key is missing or empty, and
        /// SkillBaseData falls back to 0 through StringToGeneral&lt;float&gt;.
        /// </summary>
        public PetSkillType SkillType = PetSkillType.CoinAddtion;
        public string SkillName = string.Empty;
        public string SkillDesc = string.Empty;
        public float SkillBaseData = 0f;
        public int MaxLevel = 0;
        public string PetDesc = string.Empty;

        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("PetID"))
                ID = Utility.StringToInt32(jsonData["PetID"].ToString(), 0);
            if (jsonData.ContainsKey("PetName"))
                Name = Utility.StringToString(jsonData["PetName"].ToString(), "");
            if (jsonData.ContainsKey("PetQuality"))
                Quality = Utility.StringToInt32(jsonData["PetQuality"].ToString(), 0);
            if (jsonData.ContainsKey("Model"))
                Model = Utility.StringToString(jsonData["Model"].ToString(), "");
            if (jsonData.ContainsKey("SkillType"))
                SkillType = Utility.StringToEnum<PetSkillType>(jsonData["SkillType"].ToString(), PetSkillType.CoinAddtion);
            if (jsonData.ContainsKey("SkillName"))
                SkillName = Utility.StringToString(jsonData["SkillName"].ToString(), "");
            if (jsonData.ContainsKey("SkillDesc"))
                SkillDesc = Utility.StringToString(jsonData["SkillDesc"].ToString(), "");
            if (jsonData.ContainsKey("SkillBaseData"))
                SkillBaseData = Utility.StringToGeneral<float>(jsonData["SkillBaseData"].ToString(), 0f);
            if (jsonData.ContainsKey("MaxLevel"))
                MaxLevel = Utility.StringToInt32(jsonData["MaxLevel"].ToString(), 0);
            if (jsonData.ContainsKey("PetDesc"))
                PetDesc = Utility.StringToString(jsonData["PetDesc"].ToString(), "");
            return this;
        }
    }
}
