/*
 * Reads one arena entry's role ID and player name from a JSON object; a missing key leaves RoleID
 * at 0 and PlayerName null rather than empty.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
    public class ArenaPlayer : IDataCell
    {
        public int RoleID = 0;
        public string PlayerName = null;

        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("RoleID"))
                RoleID = Utility.StringToInt32(jsonData["RoleID"].ToString(), 0);
            if (jsonData.ContainsKey("PlayerName"))
                PlayerName = Utility.StringToString(jsonData["PlayerName"].ToString(), "");
            return this;
        }
    }
}
