/*
 * Holds one mission-table row: the mission kind, its texts, a reward reference and a map from
 * condition type to target amount. Deserialize reads the plain columns directly. It builds the map
 * from two parallel list columns, ConditionID and ConditionParam, pairing their entries by
 * position. RelateRoleLevel and FailTime are kept as unparsed text.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [System.Serializable]
    //任务表
    public class TaskData : IDataCell
    {
        /// <summary>
        /// Values are explicit and contiguous from 0 to 52. Table condition IDs are parsed by name
        /// or by these numbers, so changing a number changes which condition a row refers to.
        /// </summary>
        public enum eTaskConditionType
        {
            RunOverMeter = 0,                               //跑超过多少米
            GetCoin = 1,                                    //获取金币
            LevelUp = 2,                                    //升级宠物
            ContinuousLogin = 3,                            //连续登录天数
            GotoWithPet = 4,                                //带宠物出战
            UnLockPet = 5,                                  //解锁新宠物
            StampMonster = 6,                               //践踏大怪
            IntoTravelMode = 7,                             //进入穿越模式
            IntoSuperMode = 8,                              //进入变身模式
            GetPoints = 9,                                  //获取分数
            RunInning = 10,                                 //跑指定局
            JumpTimes = 11,                                 //跳指定次数（包含二段跳，还有三段跳）
            PickItem = 12,                                  //捡取道具
            DoubleJumpTimes = 13,                           //二段跳N次
            SlumpTimes = 14,                                //俯冲击飞
            SurpassSelf = 15,                               //突破自己（打破自己之前的最高纪录）
            CollectMagneticProps = 16,                      //收集磁铁道具
            SettlementPoint = 17,                           //结算分
            AttainGrade = 18,                               //达到x星级
            GameOneShot = 19,                               //游戏一次
            CollectFlyProps = 20,                           //收集飞行道具
            Revive = 21,                                    //复活
            UseRole = 22,                                   //使用指定角色
            CollectUnbeatableProps = 23,                    //收集无敌道具
            CollectChangeCoinProps = 24,                    //收集金币转变道具
            WipeFlybomb = 25,                               //击碎飞弹
            WipeCrab = 26,                                  //击碎螃蟹
            WipeSmallMonster = 27,                          //击碎小怪
            WipeBricks = 28,                                //打碎砖块
            FinishDailyTask = 29,                           //完成日常
            PlayGameTimes = 30,                             //游戏次数
            IntoScene = 31,                                 //进入指定场景
            GamePlayTime = 32,                              //游戏时间
            GlideTime = 33,                                 //滑翔时间
            GetDiamond = 34,                                //获得钻石
            RunToEnd = 35,                                  //跑到终点
            UsePet = 36,                                    //使用指定宠物
            UseStartSprint = 37,                            //使用起跑加速
            UseRelay = 38,                                  //使用接力棒
            BuyRandomItem = 39,                             //购买随机道具
            CollectPetChip = 40,                            //收集宠物碎片
            CollectRobotProps = 41,                         //收集变身为robo的道具
            GetCombineRobot = 42,                           //获得组合机器人
            MainTask = 43,                                  //完成主线剧情
            TimeTaskTarget = 44,                            //限时任务目标
            BlockTanHuang = 45,                             //踩弹簧
            KillByMonsterTrap = 46,                         //被陷阱杀死
            SpiderCocoon = 47,                              //蜘蛛网
            PassRelayRace = 48,                             //经过接力点
            UseCardOneNight = 49,                           //一晚使用卡片
            FinishCrisisModel = 50,                         //完成危机模式
            KillBossCount = 51,                             //击败Boss次数
            OneHitSilver = 52,                              //一击银币
        }

        /// <summary>
        /// All is 255, kept well apart from the 0 to 4 range of the concrete kinds.
        /// </summary>
        public enum eTaskType
        {
            Main = 0,
            Daily = 1,
            Time = 2,
            Advance = 3, //前进任务
            Achieve = 4, //成就任务
            All = 0xff, // 全部
        }

        public int ID = 0;
        public eTaskType TaskType = eTaskType.Main;
        public string Name = string.Empty;
        public string Details = string.Empty;
        /// <summary>
        /// Keyed by condition type, so each type appears at most once per task. The dictionary is
        /// created with the object and filled by Deserialize.
        /// </summary>
        public Dictionary<eTaskConditionType, int> Condition = new Dictionary<eTaskConditionType,int>();
        public int RewardID = 0;
        public string RelateRoleLevel = string.Empty;
        public string FailTime = string.Empty;

        protected override IDataCell Deserialize(string json)
        {
            var jsonEntity = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonEntity.ContainsKey("ID"))
            {
                ID = Utility.StringToInt32(jsonEntity["ID"].ToString());
            }
            if (jsonEntity.ContainsKey("TaskType"))
            {
                // No default is passed, so an empty cell yields default(eTaskType), which is Main
                // (0), the same as the initializer.
                TaskType = Utility.StringToEnum<eTaskType>(jsonEntity["TaskType"].ToString());
            }
            if (jsonEntity.ContainsKey("Name"))
            {
                Name = Utility.StringToString(jsonEntity["Name"].ToString());
            }
            if (jsonEntity.ContainsKey("Details"))
            {
                Details = Utility.StringToString(jsonEntity["Details"].ToString());
            }
            // Both columns must be present for any condition to be read. Substring(1, length - 2)
            // drops the first and last character of each, so "[0,9]" becomes "0,9".
            if (jsonEntity.ContainsKey("ConditionID") && jsonEntity.ContainsKey("ConditionParam"))
            {
                var idLength = Utility.StringToString(jsonEntity["ConditionID"].ToString()).Length;
                var paramLength = Utility.StringToString(jsonEntity["ConditionParam"].ToString()).Length;
                // A comma in ConditionID selects the multi-condition path. ConditionParam is split
                // the same way and read at the same index, so it needs at least as many entries as
                // ConditionID.
                if (Utility.StringToString(jsonEntity["ConditionID"].ToString()).Contains(","))
                {
                    string[] conditionIDs = Utility.StringToString(jsonEntity["ConditionID"].ToString()).Substring(1, idLength - 2).Split(',');
                    string[] conditionParams = Utility.StringToString(jsonEntity["ConditionParam"].ToString()).Substring(1, paramLength - 2).Split(',');
                    for (int i = 0; i < conditionIDs.Length; i++)
                    {
                        // An empty entry maps to RunOverMeter. For example, IDs "[0,9]" with
                        // params "[500,2000]" give {RunOverMeter: 500, GetPoints: 2000}.
                        eTaskConditionType conditionID = Utility.StringToEnum<eTaskConditionType>(conditionIDs[i],eTaskConditionType.RunOverMeter);
                        // int.Parse has no fallback, so an empty or non-numeric parameter throws
                        // here. Add also throws if one condition type is listed twice in the row.
                        int conditionParam = int.Parse(conditionParams[i]);
                        Condition.Add(conditionID,conditionParam);
                    }
                }
                else
                {
                    // In the single-entry form, "[3]" with "[7]" strips to "3" and "7", giving
                    // {ContinuousLogin: 7}. An empty inner parameter gives 0 through
                    // StringToInt32.
                    eTaskConditionType conditionID = Utility.StringToEnum<eTaskConditionType>(Utility.StringToString(jsonEntity["ConditionID"].ToString()).Substring(1, idLength - 2),eTaskConditionType.RunOverMeter);
                    int conditionParam = Utility.StringToInt32(Utility.StringToString(jsonEntity["ConditionParam"].ToString()).Substring(1, paramLength - 2));
                    Condition.Add(conditionID,conditionParam);
                }
            }
            if (jsonEntity.ContainsKey("RewardID"))
            {
                RewardID = Utility.StringToInt32(jsonEntity["RewardID"].ToString());
            }
            if (jsonEntity.ContainsKey("RelateRoleLevel"))
            {
                RelateRoleLevel = Utility.StringToString(jsonEntity["RelateRoleLevel"].ToString());
            }
            if (jsonEntity.ContainsKey("FailTime"))
            {
                FailTime = Utility.StringToString(jsonEntity["FailTime"].ToString());
            }
            return this;
        }
    }
}
