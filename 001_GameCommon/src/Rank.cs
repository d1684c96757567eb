/*
 * Holds one rank-table row with an ID, a player name and a base score, all filled from one JSON
 * object by Deserialize.
 */
using System.Collections;

namespace GameCommon
{
    [System.Serializable]
    //段位表
    public class Rank : IDataCell
    {
        public int ID = 0;
        public string PlayerName = null;
        public int BaseScore = 0;

        /// <summary>
        /// Only keys present in the row overwrite the field initializers. An empty cell becomes 0
        /// or an empty string through Utility, and the same instance is returned.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("ID")) ID = Utility.StringToInt32(jsonEntity["ID"].ToString());
            if (jsonEntity.ContainsKey("PlayerName")) PlayerName = Utility.StringToString(jsonEntity["PlayerName"].ToString());
            if (jsonEntity.ContainsKey("BaseScore")) BaseScore = Utility.StringToInt32(jsonEntity["BaseScore"].ToString());
            return this;
        }
    }
}
