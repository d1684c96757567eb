/*
 * Reads one shop item row from JSON: a prop type, a name, a message, a payment type and a price.
 */
using System;
using System.Collections;


namespace GameCommon
{
    [Serializable]
    public class ItemsData : IDataCell
    {
       
        /// <summary>
        /// Protype stays RadomPro when the key is absent or empty.
        /// </summary>
        public ProType Protype = ProType.RadomPro;
        public string Name = string.Empty;
        public string Message = string.Empty;
        public int PayType = 1;//1==金币，2==钻石，3==时间币
        public int PayNum = 0;
      
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("Protype"))
            {
                Protype = Utility.StringToEnum<ProType>(jsonData["Protype"].ToString(),ProType.RadomPro);
            }
            if (jsonData.ContainsKey("Name"))
            {
                Name = Utility.StringToString(jsonData["Name"].ToString(), "");
            }
            if (jsonData.ContainsKey("Message"))
            {
                Message = Utility.StringToString(jsonData["Message"].ToString(), "");
            }
            if (jsonData.ContainsKey("PayType"))
            {
                // The field starts at 1, but a present, empty PayType becomes 0, which is
                // none of the listed payment codes; only a missing key keeps 1.
                PayType = Utility.StringToInt32(jsonData["PayType"].ToString(), 0);
            }
            if (jsonData.ContainsKey("PayNum"))
            {
                PayNum = Utility.StringToInt32(jsonData["PayNum"].ToString(), 0);
            }
          
            return this;
        }
    }
}
