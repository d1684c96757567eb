/*
 * Holds the item definitions read from the ItemsData file, maps item types between names and
 * numbers, and counts purchases. The instance is registered in Awake, but the list is filled only
 * in Start. AddItemsCount increments the saved counter for a type and reports an event through
 * JavaCommunication; the static bonus values are reset by Clearbonus.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public class ItemsAssetManageer : MonoBehaviour
{
    /// <summary>
    /// Empty until Start runs, so lookups before then return 0 or an empty string.
    /// </summary>
    List<ItemsData> Itemsdata =new List<ItemsData>();
    public static ItemsAssetManageer Instance = null;
    public static float Coinbonus = 0.0f;
    public static float Integralbonus = 0.0f;
    void Awake()

    {
        Instance = this;
    }

    public List<ItemsData> GetItems()
    {
        return Itemsdata;
    }

    public int GetItemsID(string type)
    {
        // Returns 0 when no item matches, which cannot be told apart from a type whose value is 0.
        int id = 0;
        for (int i = 0; i < Itemsdata.Count; i++)
        {
            if (Itemsdata[i].Protype.ToString() == type)
            {
                id = (int)Itemsdata[i].Protype;
                break;
            }
        }


        return id;

    }

    public string GetItemsIDName(int type)
    {
        // Returns an empty string when no item has that value.
        string typeName = string.Empty;
        for (int i = 0; i < Itemsdata.Count; i++)
        {
            if ((int)Itemsdata[i].Protype == type)
            {
                typeName = Itemsdata[i].Protype.ToString();
                break;
            }
        }
        return typeName;
    }

    public int GetItemsCount()
    {
        return Itemsdata.Count;
    }
    /// <summary>
    /// "RadomPro" and any unlisted type change nothing; each other type increments its own saved
    /// counter and reports one event.
    /// </summary>
    public void AddItemsCount(string type)
    {
        if(type == "RadomPro")
        {
        }

        else if(type == "ProtectionPro")
        {
            SaveDataManager.ProtectionProCount++;
            JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "护盾购买次数");
        }
        else if (type == "StartAddSpeedPro")
        {
            SaveDataManager.StartAddSpeedProCount++;
            JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "开局加速购买次数");
        }
        else if (type == "MagentPro")
        {
            SaveDataManager.MagentProoCount++;
            JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "吸铁石购买次数");
        }
        else  if (type == "RolerelayPro")
        {
            SaveDataManager.RolerelayProCount++;
            JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "角色接力购买次数");
        }
        else if (type == "GhostDrugPro")
        {
            SaveDataManager.GhostDrugProCount++;
            JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "幽灵药剂购买次数");
        }
    }

	void Start()
	{
        // Loaded in Start rather than Awake, so DataFileManager is read only after every Awake has
        // run.
        Itemsdata = DataFileManager.Instance.GetData<ItemsData>("ItemsData");
        Debuger.Log(Itemsdata.Count);

    }

    public void Clearbonus()
    {
        Coinbonus = 0.0f;
        Integralbonus = 0.0f;
    }
}
