/*
 * Answers questions about playable roles: model names, saved levels and per-level skill values for
 * the current role. Instance is set in Awake, and Start loads the "Role" table, which GetRoleModel
 * reloads before searching. Levels come from SaveDataManager. GetRoleLevel reports a saved 0 as 1
 * for every role except role 1, and the skill-value methods scale that level by a per-role rate.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
using System;

public class RoleAssetmanager : MonoBehaviour
{
    List<RoleData> RoleMsg = new List<RoleData>();

    Dictionary<string, float> SelrolePro = new Dictionary<string, float>();

    public static RoleAssetmanager Instance = null;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 初始化角色信息
    /// </summary>
    private void Start()
    {
        RoleMsg = DataFileManager.Instance.GetData<RoleData>("Role");
        Debuger.Log(RoleMsg.Count);
    }

    /// <summary>
    /// 可解锁获得角色的个数
    /// </summary>
    /// <returns>玩家可获得角色的个数</returns>
    public int UnlockRoleCount()
    {
        // Role 1 always counts, and each of roles 2 to 4 whose saved level is 0 adds one. With
        // none of them leveled, the result is 4.
        int Count = 1;

        for (int i = 2; i <= 4; i++)
        {
            if(SaveDataManager.getRoleLevel(i) == 0)
            {
                Count++;
            }
        }
        return Count;
    }

    /// <summary>
    /// 获取角色模型
    /// </summary>
    /// <param name="RoleID"></param>
    /// <returns></returns>
    public string GetRoleModel(int RoleID)
    {
        string model = string.Empty;
        RoleMsg = DataFileManager.Instance.GetData<RoleData>("Role");
        // Matches by the ID field rather than by position; an unknown id gives an empty string.
        for (int i = 0; i < RoleMsg.Count; i++)
        {
            if (RoleMsg[i].ID == RoleID)
            {
                model =RoleMsg[i].Model;
                break;
            }
        }
        return model;
    }

    public int GetLevelUpper(int RoleID)//获取当前等级的上限
    {
        int Level; 
        // Both branches give 30, so every role shares the same cap.
        if (RoleID == 1 || RoleID == 2)
        {
            Level = 30;
        }
        else
        {
            Level = 30;
        }
        return Level;
    }

    public int GetRoleLevel(int RoleID)//获取角色当前等级
    {
        if (RoleID == 1)
        {
            return SaveDataManager.getRoleLevel(1);
        }
        else
        {
            int roleLevel = SaveDataManager.getRoleLevel(RoleID);
            // A saved level of 0 is reported as 1 for these roles, while role 1's saved value is
            // returned as it is.
            return roleLevel == 0 ? (roleLevel + 1) : roleLevel;
        }
    }

    public void LevelUp(int RoleID)//升级
    {
        // Adds one to the raw saved level; GetLevelUpper is not consulted here.
        SaveDataManager.setRoleLevel(RoleID, (SaveDataManager.getRoleLevel(RoleID) + 1));
    }

	/// <summary>
    /// 根据角色等级和角色的Id来获得角色的加成
	/// </summary>
	/// <returns></returns>
    public float RoleCoinAddition()
    {
        float addition = 0;
        if (SaveDataManager.CurrentRoleID == 1)
        {
            // Only role 1 gets this addition: level 10 gives 10 * 0.1 / 100 = 0.01.
            addition = ((float)(SaveDataManager.getRoleLevel(1) * 0.1)) / 100;
        }
        return addition;
    }

    /// <summary>
    /// 根据角色等级和角色的Id来获得角色的加成
    /// </summary>
    /// <returns></returns>
    public float RoleScoreAddition()
    {
        float addition = 0;
        if (SaveDataManager.CurrentRoleID == 3)
        {
            // Only role 3 gets this addition, using the same formula as the coin addition.
            addition = ((float)(SaveDataManager.getRoleLevel(3) * 0.1)) / 100;
        }
        return addition;
    }

    /// <summary>
    /// 获取技能的数据
    /// </summary>
    /// <returns></returns>
    public float GetTouchCoinPro()//点击概率
    {
        int roleLevel = GetRoleLevel(SaveDataManager.CurrentRoleID);

        float getRoleLevelPro = 0 ;
        // Roles 1 and 3 scale at 0.2 per level and others at 0.1, so level 5 gives 1.0 or 0.5.
        if (SaveDataManager.CurrentRoleID == 1 || SaveDataManager.CurrentRoleID == 3)        
           getRoleLevelPro = roleLevel * 0.2f;
        
        else
            getRoleLevelPro = roleLevel * 0.1f;

        return getRoleLevelPro;
    }

    public float GetMagneticPro()//磁吸
    {
        int roleLevel = GetRoleLevel(SaveDataManager.CurrentRoleID);

        float getRoleLevelPro = 0;
        // Role 2 gets the doubled 0.2 rate here.
        if (SaveDataManager.CurrentRoleID == 2)        
            getRoleLevelPro = roleLevel * 0.2f;        
        else        
            getRoleLevelPro= roleLevel * 0.1f;        

        return getRoleLevelPro;
    }
    public float GetGhostDrugPro()//幽灵药剂加成
    {
        int roleLevel = GetRoleLevel(SaveDataManager.CurrentRoleID);

        float getRoleLevelPro = 0;
        // Roles 3 and 4 get the doubled rate here.
        if (SaveDataManager.CurrentRoleID == 3 || SaveDataManager.CurrentRoleID == 4)        
             getRoleLevelPro = roleLevel * 0.2f;
        else
            getRoleLevelPro = roleLevel * 0.1f;

        
        return getRoleLevelPro;
    }
    public float GetProtectionPro()//护盾加成
    {
        int roleLevel = GetRoleLevel(SaveDataManager.CurrentRoleID);

        float getRoleLevelPro = 0;
        // Every role uses the same 0.1 rate.
        getRoleLevelPro = roleLevel * 0.1f;

        return getRoleLevelPro;
    }


    private void Update()
    {
    }
}
