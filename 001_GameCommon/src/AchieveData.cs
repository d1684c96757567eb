/*
 * Turns one achievement row from JSON into an AchieveData holding an ID, name, details, reward ID
 * and a map from condition type to target count. Each field is read only when its key is present;
 * otherwise the initializer value stays. The conditions come from two parallel text lists,
 * ConditionID and ConditionParam, whose items are paired by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace GameCommon
{
    [Serializable]
    public class AchieveData : IDataCell
    {
        /// <summary>
        /// The condition kinds an achievement can track; Deserialize resolves each ConditionID item
        /// into one of these, and an empty item falls back to UnLockRole.
        /// </summary>
        public enum eAchieveConditionType
        {
            UnLockRole,//解锁角色
            UnLockPet,//解锁宠物
            FinishMainCount,//完成关卡N次
            FinishDailyCount,//完成每日挑战N次
            FinishTimeCount,//完成限时挑战N次
            FinishAdvanceCount,//完成深渊挑战N次
            RunOverMeter,//N米距离跑过
            Death,//造成玩家死亡N次
            Revive,//通过复活免死次数达到N次
            BuyRandomProp,//购买随机道具N个
            BuyProtectionProp,//购买护盾道具N个
            BuyStartSpeedProp,//购买起重机N个
            BuyMagentProp,//购买磁铁N个
            BuyRolerelayProp,//购买加速器N个
            BuyGhostProp,//购买幽灵道具N个
            GetUnbeatableProp,//获得无敌道具N次
            GetChangeCoinProp,//获得双倍金币道具N次
            GetMagneticProp,//获得吸金石N次
            GetFlyProp,//获得飞行道具N次
            GetDiamond,//收集N个钻石
            GetGoldCoin,//收集N枚金币
            GetSilverCoin,//收集N枚银币
            GetCopperCoin,//收集N枚黄铜币
            RoleLevelcapCount,//任意角色升级N次
            PetLevelcapCount,//任意宠物升级N次
            JumpTimes,//跳跃N次
            DoubleJumpTimes,//2段跳N次
            IntoSuperMode,//进入超神模式N次
            IntoTravelMode,//进入时空跳跃模式N次
            WipeBricks,//消灭砖块N个
            GetPetchip,//收集宠物碎片
            WipeMonsterCount,//消灭怪物N个
            LoginDays,//登陆X天
            FirstTimeRecharge,//首次充值
            OpenNewArea,//开启新区域
            ExpendBlood,//消耗生命N点
            CompleteArea,//完成区域X个
            GetSuitCount,//收集X套服装
            UnLockRide,//解锁坐骑
            ExtractPet,//召唤宠物
            GlideTimes,//滑翔N次
            GetCoin,//收集金币（宠物加成后计算）
            Recharge,//充值
            SlumpTimes = 43,//俯冲击飞N次
        }

        public int ID = 0;
        public string Name = string.Empty;
        public string Details = string.Empty;
        //成就条件
        public Dictionary<eAchieveConditionType, int> Condition = new Dictionary<eAchieveConditionType, int>();
        public int RewardID = 0;


        protected override IDataCell Deserialize(string json)
        {
            // If the text is not a JSON object, the as-cast yields null and the first ContainsKey
            // call throws.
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
            // Both keys must be present, or no conditions are read and Condition stays empty.
            if (jsonData.ContainsKey("ConditionID") && jsonData.ContainsKey("ConditionParam"))
            {
                // Each value's text is expected to carry one wrapping character on each side,
                // which Substring(1, length - 2) strips; text shorter than two characters makes
                // Substring throw.
                int idLength = Utility.StringToString(jsonData["ConditionID"].ToString(), "").Length;
                int paramLength = Utility.StringToString(jsonData["ConditionParam"].ToString(), "").Length;
                // A comma in ConditionID selects the multi-condition branch; ConditionParam is
                // split the same way and must have at least as many items, or indexing
                // conditionParams throws.
                if (Utility.StringToString(jsonData["ConditionID"].ToString(), "").Contains(","))
                {
                    // For ConditionID "[a,b]" (length 5) this takes Substring(1, 3) = "a,b" and
                    // splits it into "a" and "b"; ConditionParam "[10,20]" (length 7) gives
                    // "10,20", so the pairs become a→10 and b→20.
                    string[] conditionIDs = Utility.StringToString(jsonData["ConditionID"].ToString(), "").Substring(1, idLength - 2).Split(',');
                    string[] conditionParams = Utility.StringToString(jsonData["ConditionParam"].ToString(), "").Substring(1, paramLength - 2).Split(',');
                    for (int i = 0; i < conditionIDs.Length; ++i)
                    {
                        eAchieveConditionType conditionID = Utility.StringToEnum<eAchieveConditionType>(conditionIDs[i], eAchieveConditionType.UnLockRole);
                        // int.Parse has no fallback, so a non-integer item throws here, whereas
                        // the single-condition branch yields 0.
                        int conditionParam = int.Parse(conditionParams[i]);
                        // Dictionary.Add throws ArgumentException when two items resolve to the
                        // same condition type, including two that both fall back to UnLockRole.
                        Condition.Add(conditionID, conditionParam);
                    }
                }
                else
                {
                    // With no comma, the whole inner text is one condition; an empty type
                    // becomes UnLockRole and an empty count becomes 0.
                    eAchieveConditionType conditionID = Utility.StringToEnum<eAchieveConditionType>(Utility.StringToString(jsonData["ConditionID"].ToString(), "").Substring(1, idLength - 2), eAchieveConditionType.UnLockRole);
                    int conditionParam = Utility.StringToInt32(Utility.StringToString(jsonData["ConditionParam"].ToString(), "").Substring(1, paramLength - 2), 0);
                    Condition.Add(conditionID, conditionParam);
                }

            }
            if (jsonData.ContainsKey("RewardID"))
            {
                RewardID = Utility.StringToInt32(jsonData["RewardID"].ToString(), 0);
            }
            return this;
        }
    }
}
