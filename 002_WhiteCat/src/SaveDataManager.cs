/*
 * Stores the game's player state as named entries in Unity's PlayerPrefs and exposes each entry as
 * a static property or a pair of static get/set methods, so any code can read or write it without
 * an instance. Every getter reads from PlayerPrefs and passes a default that is used when the key
 * is absent. Every setter writes back at once, so there is no cached copy and no load step to call
 * first. Data kept per ID, such as role levels, pet levels and pet slots, is stored under a base
 * key with the numeric ID appended. A few members do more than store: the CoinCount and
 * DiamondCount setters also update their Had counterparts when the amount rises, and
 * SaveRecentGameScores maintains a rolling list of at most five scores through the
 * RecentGameScores property.
 */
using System.Text;
using UnityEngine;
using GameCommon;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state: every member is a constant, a static field or a static property or
/// method, so the class is used without creating an object.
/// </summary>
public class SaveDataManager
{
    /// <summary>
    /// Each constant's string value, not its field name, is the PlayerPrefs key. Renaming a field
    /// is harmless, but changing a string makes the game stop finding data saved under the old
    /// text. For example, Key_Game_RecentScores actually stores under "Key_Arena_RecentScores".
    /// </summary>
    private const string Key_HadCoinCount = "Key_HadCoinCount";
    private const string Key_HadDiamondCount = "Key_HadDiamondCount";
    private const string Key_LastLoginDate = "Key_LastLoginDate";
    private const string Key_IsRefreshed = "Key_IsRefreshed";
    private const string Key_IsFirstGame = "Key_IsFirstGame";
    private const string Key_HighScore = "Key_HighScore";
    private const string Key_StarCount = "Key_StarCount";
    private const string Key_LuckyCoinCount = "Key_LuckyCoinCount";
    private const string Key_CoinCount = "Key_CoinCount";
    private const string Key_MaxDistance = "Key_MaxDistance";
    private const string Key_QualityLevel = "Key_QualityLevel";
    private const string Key_PlayGameTimes = "Key_PlayGameTimes";

    private const string Key_AchieveProgress = "Key_AchieveProgress";

    //主线进度
    private const string Key_GlobalMain = "Key_GlobalMain";
    //临时参数
    private const string Key_TmpPara = "Key_TmpPara";
    //进阶线
    private const string Key_GlobalAdvance = "Key_GlobalAdvance";
    //记录每日任务进度
    private const string Key_CurrentLevel = "Key_CurrentLevel";
    //记录玩家当前角色ID 信号点
    private const string Key_CurrentRoleID = "Key_CurrentRoleID";
    //记录玩家上一次角色ID信号点  
    private const string Key_LastRoleID = "Key_LastRoleID";

    private const string Key_RelayRoleID = "Key_RelayRoleID";

    /// <summary>
    /// Used as prefixes rather than whole keys: the role ID is appended, so role 2's interval lives
    /// under "Key_RoleIDInterval2" and its duration under "Key_RoleIDDuration2".
    /// </summary>
    private const string Key_RoleIDInterval = "Key_RoleIDInterval";
    private const string Key_RoleIDDuration = "Key_RoleIDDuration";

    private const string Key_ContinuousLogin = "Key_ContinuousLogin";
    private const string Key_UnLockPet = "Key_UnLockPet";

    private const string Key_FinishDailyCount = "Key_FinishDailyCount";
    private const string Key_FinishTimeCount = "Key_FinishTimeCount";

    private const string Key_GlobalFinishMain = "Key_GlobalFinishMain";
    private const string Key_GlobalFinishAdvance = "Key_GlobalFinishAdvance";
    private const string Key_OpenNewArea = "Key_OpenNewArea";
    private const string Key_ExtractPet = "Key_ExtractPet";

    private const string Key_DeathTimes = "Key_DeathTimes";
    private const string Key_ReviveTimes = "Key_ReviveTimes";

    private const string Key_JumpTimes = "Key_JumpTimes";
    private const string Key_DoubleJumpTimes = "Key_DoubleJumpTimes";
    private const string Key_SlumpTimes = "Key_SlumpTimes";


    private const string Key_IntoSuperMode = "Key_IntoSuperMode";
    private const string Key_IntoTravelMode = "Key_IntoTravelMode";

    private const string Key_FirstTimeRecharge = "Key_FirstTimeRecharge";
    private const string Key_Recharge = "Key_Recharge";



    //记录玩家当前坐骑ID 信号点
    private const string Key_CurrentRideID = "Key_CurrentRideID";
    private const string Key_RideUnlock = "Key_RideUnlock";

    private const string Key_FitRobotRivive = "Key_FitRobotRivive";
    
    //记录玩家现有钻石
    private const string Key_DiamondCount = "Key_DiamondCount";
    //记录玩家现有血瓶
    private const string Key_BloodCount = "Key_BloodCount";

    private const string Key_ExpendBoold = "Key_ExpendBoold";
    
    //记录已经解锁角色++等级
    private const string Key_RoleLevel = "Key_RoleLevel";
    //记录老虎最后的位置
    private const string Key_CurrentPos = "Key_CurrentPos";
    //记录解锁的地图进程
    private const string Key_MapProgress = "Key_MapProgress";
    //记录外显服装
    private const string Key_RoleClothers = "Key_RoleClothers";
    //判断玩家是否拥有罪恶装备
    private const string Key_IshasGraceClo = "Key_IshasGraceClo";
    //判断玩家是否拥有小丑装备
    private const string Key_IshasJoeClo = "Key_IshasJoeClo";
    //记录玩家订阅推送的日期
    private const string Key_LastLogtime = "Key_LastLogtime";
    //记录玩家订阅推送后，日奖励领取情况：0（未领取）1（已领取）
    private const string Key_RewarDays = "Key_RewarDays";
    //每日奖励闪烁按钮
    private const string Key_EverydayLogBtn = "Key_EverydayLogBtn";
    //日奖励领取情况：0（未领取）1（已领取
    private const string Key_IsRecReward = "Key_IsRecReward";
    //记录玩家宠物羁绊等级初始化情况
    private const string Key_PetLevelInit = "Key_PetLevelInit";
    //记录玩家神格等级
    private const string Key_PetLevel = "Key_PetLevel";
    //记录搭载宠物ID
    private const string Key_PetChosenID = "Key_PetChosenID";
    //记录搭载宠物位置
    private const string Key_PetChosenButton = "Key_PetChosenButton";
    //记录神格盒子入口ID
    private const string Key_PetBoxEntranceID = "Key_PetBoxEntranceID";

    //记录最近宠物抽取EggID
    private const string Key_PetDraw_EggID = "Key_PetDraw_EggID";
    //记录最近宠物抽取PetID
    private const string Key_PetDraw_PetID = "Key_PetDraw_PetID";


    //记录进入游戏次数
    private const string Key_FirstEnterGame = "Key_FirstEnterGame";
    //记录新手指引总流程
    private const string Key_FirsGuide = "Key_FirsGuide";
    //记录虎重溟（class_id:10015）对话GO按钮 点击 次数
    private const string Key_ClickGoTimes = "Key_ClickGoTimes";
    //记录虎重溟（class_id:10015）触控
    private const string Key_Guide_TouchFinish = "Key_Guide_TouchFinish";
    //记录虎重溟（class_id:10019）教学任务 推酒瓶
    private const string Key_Guide_TaskProgress = "Key_Guide_TaskProgress";
    //记录新手引导进度
    private const string Key_GuideProgress = "Key_GuideProgress";
    //记录引导对话环节
    private const string Key_ShowConversation = "Key_ShowConversation";
    private const string Key_Conversation_Finished = "Key_Conversation_Finished";
    //记录引导按键移动环节
    private const string Key_KeyMoveFinish = "Key_KeyMoveFinish";
    //记录老虎静动移动的方向
    private const string Key_TigerMoveType = "Key_TigerMoveType";
    private const string Key_TigerMoveForwardFinish = "Key_TigerMoveForwardFinish";
    private const string Key_TigerMoveBackFinish = "Key_TigerMoveBackFinish";
    private const string Key_TigerPurifyFinish = "Key_TigerPurifyFinish";

    //记录新手指引静动中 各环节：滑动 分心 技能 技能(点触) 跳跃1-2 菜单任务
    private const string Key_FingerGuid_Slide = "Key_FingerGuid_Slide";
    private const string Key_FingerGuid_Skill = "Key_FingerGuid_Skill";
    private const string Key_FingerGuid_SkillClick = "Key_FingerGuid_SkillClick";
    private const string Key_FingerGuid_Jump1 = "Key_FingerGuid_Jump1";
    private const string Key_FingerGuid_Jump2 = "Key_FingerGuid_Jump2";
    private const string Key_FingerGuid_MenuTask = "Key_FingerGuid_MenuTask";

    //记录弹出礼包状况 0未弹出 1已弹出
    private const string Key_Gift_Beginner_PushStatus = "Key_Gift_Beginner_PushStatus";
    //记录购买礼包状况 0未弹出 1已弹出（0未购买或购买并领取 1已购买且未领取）
    private const string Key_Gift_Beginner_Status = "Key_Gift_Beginner_Status";
    private const string Key_Gift_Experience_Status = "Key_Gift_Experience_Status";
    private const string Key_Gift_Fit_Status = "Key_Gift_Fit_Status";
    private const string Key_Gift_Super_Status = "Key_Gift_Super_Status";
    //记录特殊超级鬼火周卡 0已游戏一次成功购买未领取 1已领取
    private const string Key_Gift_SuperValue_Status = "Key_Gift_SuperValue_Status";
    private const string Key_Gift_Revive_Status = "Key_Gift_Revive_Status"; 



    //记录怪物挖宝场景的入口ID
    private const string Key_ArenaType = "Key_ArenaType";
    private const string Key_ArenaEntranceID = "Key_ArenaEntranceID";
    //竞技场游戏开始标记 0代表未开始 1代表游戏开始
    private const string Key_GameArenaTag = "Key_GameArenaTag";
    //记录怪物挖宝场景玩家Revive的次数
    private const string Key_ArenaReviveTimes = "Key_ArenaReviveTimes";

    private const string Key_ArenaPlyer_Name = "Key_ArenaPlyer_Name";
    private const string Key_ArenaPlyer_RoleID = "Key_ArenaPlyer_RoleID";
    private const string Key_ArenaPlyer_Score = "Key_ArenaPlyer_Score";
    private const string Key_ArenaFirstPlay = "Key_ArenaFirstPlay";
    private const string Key_ArenaResult = "Key_ArenaResult";

    //新出现的记录 必须是string类型的
    private const string Key_Game_RecentScores = "Key_Arena_RecentScores";
    //记录怪物挖宝死亡第一次死亡的记录
    private const string Key_FirstDead = "Key_FirstDead";

    //[将所有记录命名为“玩家结束年 * 10 ^ 8 + 月 * 10 ^ 6 + 日 * 10 ^ 4 + 时 * 10 ^ 2 + 分”的游戏生存时间作为竞技场排名用]
    private const string Key_RunOverMeter = "Key_RunOverMeter";

    //使用无敌次数
    private const string Key_ProtectionProCount = "Key_ProtectionProCount";
    //使用吸铁石次数
    private const string Key_MagentProoCount = "Key_MagentProoCount";
    //使用起步加速次数
    private const string Key_StartAddSpeedProCount = "Key_StartAddSpeedProCount";
    //使用接力道具次数
    private const string Key_RolerelayProCount = "Key_RolerelayProCount";
    //使用鬼火药片次数
    private const string Key_GhostDrugProCount = "Key_GhostDrugProCount";
    //记录随机获得的道具
    private const string Key_RandomProp = "Key_RandomProp";

    //收集起步加速任务
    private const string Key_UseStartSprint = "Key_UseStartSprint";
    //收集接力道具任务
    private const string Key_UseRelayProp = "Key_UseRelayProp";
    //收集鬼火药片任务
    private const string Key_UseGhostDrug = "Key_UseGhostDrug";

    //收集无敌道具
    private const string Key_CollectUnbeatableProps = "Key_CollectUnbeatableProps";
    //收集换币道具
    private const string Key_CollectChangeCoinProps = "Key_CollectChangeCoinProps";
    //收集飞行道具
    private const string Key_CollectFlyProps = "Key_CollectFlyProps";
    //收集大力水手道具
    private const string Key_CollectRobotProps = "Key_CollectRobotProps";
    //收集磁铁道具
    private const string Key_CollectMagneticProps = "Key_CollectMagneticProps";
    //收集铜币
    private const string Key_CollectCopperCoin = "Key_CollectCopperCoin";
    //收集银币
    private const string Key_CollectSilverCoin = "Key_CollectSilverCoin";
    //收集金币
    private const string Key_CollectGoldCoin = "Key_CollectGoldCoin";
    //收集皮碎片
    private const string Key_CollectPetchip = "Key_CollectPetchip";
    //收集小砖块
    private const string Key_WipeBricks = "Key_WipeBricks";
    //收集螃蟹
    private const string Key_WipeCrab = "Key_WipeCrab";
    //收集蜜蜂蜂窝
    private const string Key_WipeFlybomb = "Key_WipeFlybomb";
    //收集绿色毛虫
    private const string Key_WipeSmallMonster = "Key_WipeSmallMonster";

    /// <summary>
    /// Plain static fields not backed by PlayerPrefs, so their values last only for the running
    /// session and start at 0 on each launch.
    /// </summary>
    public static int RoleLevel;
    public static int PetLevel;
    public static int PetIDInPos;



    /// <summary>
    /// Public, unlike the other keys here, so code outside the class can name it directly; DateDay
    /// reads and writes a float under it.
    /// </summary>
    public const string Key_Date = "Key_Date"; //备用id

    #region 添加属性
    //记录历史最高排名的记录
    private const string Key_HistoryHighestRank = "Key_HistoryHighestRank";

    //记录怪物挖宝角色名称
    private const string Key_EndlessMode_PlayerName = "Key_EndlessMode_PlayerName";

    /// <summary>
    /// 兑换码
    /// </summary>
    private const string Key_Exchange_Code = "Key_Exchange_Code";

    /// <summary>
    /// 兑换码兑换次数
    /// </summary>
    private const string Key_IsExchanged = "Key_IsExchanged";


    /// <summary>
    /// Has no setter here. With nothing stored under the key, the getter returns its built-in
    /// comma-separated list, so reads work on a fresh install.
    /// </summary>
    public static string Exchange_Code
    {
        get { return PlayerPrefs.GetString(Key_Exchange_Code, "111222,222333,111333,333444,555fff"); }
    }

    /// <summary>
    /// IsExchanged, IsRefreshed and IsRecReward are int flags that read as 0 until written; the int
    /// type accepts any value, so which values are meaningful is left to the callers.
    /// </summary>
    public static int IsExchanged
    {
        get { return PlayerPrefs.GetInt(Key_IsExchanged, 0); }
        set { PlayerPrefs.SetInt(Key_IsExchanged, value); }
    }
    public static int IsRefreshed
    {
        get { return PlayerPrefs.GetInt(Key_IsRefreshed, 0); }
        set { PlayerPrefs.SetInt(Key_IsRefreshed, value); }
    }

    public static int IsRecReward
    {
        get { return PlayerPrefs.GetInt(Key_IsRecReward, 0); }
        set { PlayerPrefs.SetInt(Key_IsRecReward, value); }
    }

    public static string EverydayLogBtn
    {
        get { return PlayerPrefs.GetString(Key_EverydayLogBtn, null); }
        set { PlayerPrefs.SetString(Key_EverydayLogBtn, value); }
    }
    /// <summary>
    /// The date is kept as free text that this class neither formats nor compares, so whatever
    /// writes it and whatever reads it must agree on one format.
    /// </summary>
    public static string LastLoginDate
    {
        get { return PlayerPrefs.GetString(Key_LastLoginDate, null); }
        set { PlayerPrefs.SetString(Key_LastLoginDate, value); }
    }
    

    public static int IsFirstGame
    {
        get
        {
            return PlayerPrefs.GetInt(Key_IsFirstGame, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_IsFirstGame, value);
        }
    }

    /// <summary>
    /// Defaults to 1, not 0, so a fresh install reads quality level 1 until something is stored.
    /// </summary>
    public static int QualityLevel
    {
        get
        {
            return PlayerPrefs.GetInt(Key_QualityLevel, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_QualityLevel, value);
        }
    }

    /// <summary>
    /// The setter stores whatever it is given without comparing it with the old value, so only the
    /// caller can keep this a true maximum; HighScoreInEndless and MaxDistance behave the same way.
    /// </summary>
    public static int HighScore
    {
        get
        {
            return PlayerPrefs.GetInt(Key_HighScore, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_HighScore, value);
        }
    }
    /// <summary>
    /// Uses a literal key string instead of a constant, so the getter and setter texts must stay
    /// identical or reads will miss the written score.
    /// </summary>
    public static int HighScoreInEndless
    {
        get
        {
            return PlayerPrefs.GetInt("Key_HighScoreInEndless", 0);
        }

        set
        {
            PlayerPrefs.SetInt("Key_HighScoreInEndless", value);
        }
    }

    public static int StarCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_StarCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_StarCount, value);
        }
    }
    

    public static int CoinCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CoinCount, 0);
        }

        set
        {
            // Compares against the stored amount before writing. Only an increase copies the new
            // amount into HadCoinCount; an equal or lower value leaves it alone. Example: stored
            // 100, set 150 makes HadCoinCount 150; set 120 leaves it at 150; set 130, which
            // exceeds the stored 120, makes it 130. HadCoinCount is therefore the amount right
            // after the latest increase, not a lifetime total.
            if (value <= CoinCount)
            {
                PlayerPrefs.SetInt(Key_CoinCount, value);
            }
            else
            {
                PlayerPrefs.SetInt(Key_CoinCount, value);
                // Reads CoinCount back from PlayerPrefs, which now returns the value written just
                // above, so the write has to come first.
                HadCoinCount = CoinCount;
            }
        }
    }

    /// <summary>
    /// Written by the CoinCount setter on each increase. It can also be set directly, but the next
    /// increase of CoinCount will overwrite that value.
    /// </summary>
    public static int HadCoinCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_HadCoinCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_HadCoinCount, value);
        }
    }

    /// <summary>
    /// Follows the same rule as HadCoinCount: the DiamondCount setter refreshes it only when
    /// diamonds go up.
    /// </summary>
    public static int HadDiamondCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_HadDiamondCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_HadDiamondCount, value);
        }
    }

    public static int LuckyCoinCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_LuckyCoinCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_LuckyCoinCount, value);
        }
    }

    public static int MaxDistance
    {
        get
        {
            return PlayerPrefs.GetInt(Key_MaxDistance, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_MaxDistance, value);
        }
    }

    public static string AchieveProgress
    {
        get
        {
            return PlayerPrefs.GetString(Key_AchieveProgress, string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(Key_AchieveProgress, value);
        }
    }

    public static int GlobalMain
    {
        get
        {
            return PlayerPrefs.GetInt(Key_GlobalMain, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_GlobalMain, value);
        }
    }

    public static int TmpPara
    {
        get
        {
            return PlayerPrefs.GetInt(Key_TmpPara, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_TmpPara, value);
        }
    }

    public static int GlobalAdvance
    {
        get
        {
            return PlayerPrefs.GetInt(Key_GlobalAdvance, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_GlobalAdvance, value);
        }
    }

    /// <summary>
    /// Defaults to 1, so an unwritten save reports level 1 rather than 0.
    /// </summary>
    public static int CurrentLevel
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CurrentLevel, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CurrentLevel, value);
        }
    }

    /// <summary>
    /// CurrentRoleID and LastRoleID both fall back to role 1 when nothing is stored, so a new
    /// player begins as role 1 in both slots.
    /// </summary>
    public static int CurrentRoleID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CurrentRoleID, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CurrentRoleID, value);
        }
    }
     
    public static int LastRoleID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_LastRoleID, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_LastRoleID, value);
        }
    } 
    
    /// <summary>
    /// Defaults to 0, unlike CurrentRoleID and LastRoleID, which default to 1, so an unset relay
    /// role reads as 0.
    /// </summary>
    public static int RelayRoleID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RelayRoleID, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_RelayRoleID, value);
        }
    }

    /// <summary>
    /// Accepts any int ID and writes under the interval key with that ID appended; role 3, for
    /// example, writes "Key_RoleIDInterval3". GetRoleIDInterval, however, only works for IDs 1 to
    /// 3.
    /// </summary>
    public static void SetRoleIDInterval(int RoleID, float IntervalTime)
    {
        PlayerPrefs.SetFloat(Key_RoleIDInterval + RoleID.ToString(), IntervalTime);
    }

    public static float GetRoleIDInterval(int RoleID)
    {
        // The fallback table is indexed by RoleID - 1 and is read before PlayerPrefs is consulted,
        // so RoleID must be 1, 2 or 3 even when a value has been stored; any other ID throws
        // IndexOutOfRangeException. Role 2 with nothing stored returns 110.
        float[] intervallist = { 120f, 110f, 105f };
        return PlayerPrefs.GetFloat(Key_RoleIDInterval + RoleID.ToString(), intervallist[RoleID-1]);
    }

    public static void SetRoleIDDuration(int RoleID, float DurationTime)
    {
        PlayerPrefs.SetFloat(Key_RoleIDDuration + RoleID.ToString(), DurationTime);
    }

    public static float GetRoleIDDuration(int RoleID)
    {
        // Uses the same scheme as GetRoleIDInterval: with nothing stored, role 1 returns 10, role
        // 2 returns 15 and role 3 returns 20. IDs outside 1 to 3 throw before the stored value is
        // read.
        float[] durationList = { 10f, 15f, 20f };
        return PlayerPrefs.GetFloat(Key_RoleIDDuration + RoleID.ToString(), durationList[RoleID - 1]);
    }
    
    /// <summary>
    /// Each role's level is stored under Key_RoleLevel with the role ID appended, and a role never
    /// given a level reads as 0 through getRoleLevel.
    /// </summary>
    public static void setRoleLevel(int RoleID, int Level)
    {
        PlayerPrefs.SetInt(Key_RoleLevel + RoleID.ToString(), Level);
    }

    public static int getRoleLevel(int RoleID)
    {
        return PlayerPrefs.GetInt(Key_RoleLevel + RoleID.ToString(), 0);
    }

    public static int RoleClothers
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RoleClothers, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_RoleClothers, value);
        }
    }

    public static int IshasGraceClo
    {
        get
        {
            return PlayerPrefs.GetInt(Key_IshasGraceClo, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_IshasGraceClo, value);
        }
    }

    public static int IshasJoeClo
    {
        get
        {
            return PlayerPrefs.GetInt(Key_IshasJoeClo, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_IshasJoeClo, value);
        }
    }
     
    /// <summary>
    /// Returns the raw text with no parsing. With nothing saved, that text is three comma-separated
    /// numbers, so anything written here must keep the format its readers expect.
    /// </summary>
    public static string CurrentPos
    {
        get
        {
            return PlayerPrefs.GetString(Key_CurrentPos, "-160,-131,0");
        }

        set
        {
            PlayerPrefs.SetString(Key_CurrentPos, value);
        }
    }

    public static int DiamondCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_DiamondCount, 0);
        }

        set
        {
            // Follows the same rule as CoinCount: HadDiamondCount is refreshed only when the new
            // value exceeds the stored one. Going from 20 to 25 sets it to 25, while a later drop
            // to 10 leaves it at 25.
            if (value <= DiamondCount)
            {
                PlayerPrefs.SetInt(Key_DiamondCount, value);
            }
            else
            {
                PlayerPrefs.SetInt(Key_DiamondCount, value);
                HadDiamondCount = DiamondCount;
            }
        }
    }
    /// <summary>
    /// A fresh save starts with 5 in BloodCount rather than 0, and deleting the key restores that
    /// 5.
    /// </summary>
    public static int BloodCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_BloodCount, 5);
        }

        set
        {
            PlayerPrefs.SetInt(Key_BloodCount, value);
        }
    }

    public static int FirstTimeRecharge
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FirstTimeRecharge, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FirstTimeRecharge, value);
        }
    }
    public static int Recharge
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Recharge, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_Recharge, value);
        }
    }


    /// <summary>
    /// Defaults to ride 1, so a player who has never chosen a ride reads ride 1.
    /// </summary>
    public static int CurrentRideID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CurrentRideID, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CurrentRideID, value);
        }
    } 
    /// <summary>
    /// Raw comma-separated text with a default of "1,0"; this class neither parses nor checks it,
    /// so its layout is fixed only by the code that reads it.
    /// </summary>
    public static string RideUnlock
    {
        get
        {
            return PlayerPrefs.GetString(Key_RideUnlock, "1,0");
        }

        set
        {
            PlayerPrefs.SetString(Key_RideUnlock, value);
        }
    }
        

    public static int FitRobotRivive
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FitRobotRivive, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FitRobotRivive, value);
        }
    }

    public static int PetLevelInit
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PetLevelInit, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PetLevelInit, value);
        }
    }

    /// <summary>
    /// Pet levels are keyed by Key_PetLevel plus the pet ID, so pet 7 uses "Key_PetLevel7", and a
    /// pet never written reads as 0.
    /// </summary>
    public static void setPetLevel(int PetID, int Level)
    {
        PlayerPrefs.SetInt(Key_PetLevel + PetID.ToString(), Level);
    }

    public static int getPetLevel(int PetID)
    {
        return PlayerPrefs.GetInt(Key_PetLevel + PetID.ToString(), 0);
    }

    /// <summary>
    /// Maps a slot number to a pet ID under Key_PetChosenID with the slot number appended; a slot
    /// never written reads as 0.
    /// </summary>
    public static void setPetIDInPos(int positionID, int petID)
    {
        PlayerPrefs.SetInt(Key_PetChosenID + positionID.ToString(), petID);
    }

    public static int getPetIDInPos(int positionID)
    {
        return PlayerPrefs.GetInt(Key_PetChosenID + positionID.ToString(), 0);
    }


    /// <summary>
    /// Stored under Key_PetChosenButton as a single value, separate from the per-slot keys that
    /// setPetIDInPos writes.
    /// </summary>
    public static int CurrentChoseButton
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PetChosenButton, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PetChosenButton, value);
        }
    }


    public static int PetBoxEntranceID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PetBoxEntranceID, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PetBoxEntranceID, value);
        }
    }

    public static int PetDrawEggID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PetDraw_EggID, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PetDraw_EggID, value);
        }
    }

    public static int PetDrawPetID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PetDraw_PetID, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PetDraw_PetID, value);
        }
    }
    
    public static int FirstEnterGame
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FirstEnterGame, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FirstEnterGame, value);
        }
    }
 
    public static int FirsGuide
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FirsGuide, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FirsGuide, value);
        }
    }
    /// <summary>
    /// Starts at 1, not 0, when nothing is stored, so a count kept here begins at one.
    /// </summary>
    public static int ClickGoTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ClickGoTimes, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ClickGoTimes, value);
        }
    }

    /// <summary>
    /// These guide step values default to 0 until written, so deleting one of their keys returns
    /// that step to its unset reading of 0.
    /// </summary>
    public static int Guide_TouchFinish
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Guide_TouchFinish, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_Guide_TouchFinish, value);
        }
    }

    public static int Guide_TaskProgress
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Guide_TaskProgress, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_Guide_TaskProgress, value);
        }
    }

    public static int GuideProgress
    {
        get
        {
            return PlayerPrefs.GetInt(Key_GuideProgress, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_GuideProgress, value);
        }
    }

    //是否执行引导模式
    public static string ShowConversation
    {
        // Kept as a string rather than an int, with "1" as the default when absent, so callers
        // must compare it against the string form.
        get
        {
            return PlayerPrefs.GetString(Key_ShowConversation, "1");
        }

        set
        {
            PlayerPrefs.SetString(Key_ShowConversation, value);
        }
    }

    //记录是否执行引导模式
    public static int ConversationFinished
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Conversation_Finished, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_Conversation_Finished, value);
        }
    }

    public static int KeyMoveFinish
    {
        get
        {
            return PlayerPrefs.GetInt(Key_KeyMoveFinish, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_KeyMoveFinish, value);
        }
    }
    
    //记录静动时的移动方向
    public static int TigerMoveType
    {
        get
        {
            return PlayerPrefs.GetInt(Key_TigerMoveType, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_TigerMoveType, value);
        }
    }

    public static int TigerMoveForwardFinish
    {
        get
        {
            return PlayerPrefs.GetInt(Key_TigerMoveForwardFinish, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_TigerMoveForwardFinish, value);
        }
    }
    public static int TigerMoveBackFinish
    {
        get
        {
            return PlayerPrefs.GetInt(Key_TigerMoveBackFinish, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_TigerMoveBackFinish, value);
        }
    }
    public static int TigerPurifyFinish
    {
        get
        {
            return PlayerPrefs.GetInt(Key_TigerPurifyFinish, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_TigerPurifyFinish, value);
        }
    }

    #region new Guide management
    //静动
    public static int FingerGuide_SlideStatus
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_Slide, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_Slide, value);
        }
    }
    public static int FingerGuide_SkillStatus
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_Skill, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_Skill, value);
        }
    }

    public static int FingerGuide_SkillClickStatus
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_SkillClick, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_SkillClick, value);
        }
    }
    public static int FingerGuide_Jump1Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_Jump1, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_Jump1, value);
        }
    }
    public static int FingerGuide_Jump2Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_Jump2, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_Jump2, value);
        }
    }
    public static int FingerGuide_Task
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FingerGuid_MenuTask, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_FingerGuid_MenuTask, value);
        }
    }

    //弹出礼包状况 0未弹出 1已弹出
    public static int Gift_Beginner_PushStatus
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Beginner_PushStatus, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Beginner_PushStatus, value);
        }
    }

    //购买礼包状况 0未弹出 1已弹出（0未购买或购买并领取 1已购买且未领取）
    public static int Gift_Beginner_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Beginner_Status, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Beginner_Status, value);
        }
    }

    /// <summary>
    /// Gift_Experience_Status, Gift_Fit_Status, Gift_Super_Status, Gift_SuperValue_Status and
    /// Gift_Revive_Status follow one pattern: a single int per gift that reads as 0 until written.
    /// </summary>
    public static int Gift_Experience_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Experience_Status,0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Experience_Status,value);
        }
    }

    public static int Gift_Fit_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Fit_Status,0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Fit_Status,value);
        }
    }

    public static int Gift_Super_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Super_Status,0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Super_Status,value);
        }
    }

    public static int Gift_SuperValue_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_SuperValue_Status,0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_SuperValue_Status,value);
        }
    }

    public static int Gift_Revive_Status
    {
        get
        {
            return PlayerPrefs.GetInt(Key_Gift_Revive_Status, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_Gift_Revive_Status, value);
        }
    }

   #endregion

    public static int LastLogtime
    {
        get
        {
            return PlayerPrefs.GetInt(Key_LastLogtime, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_LastLogtime, value);
        }
    }

    public static string EndLessModePlayerName
    {
        get
        {
            string escapedName = PlayerPrefs.GetString(Key_EndlessMode_PlayerName, null);
            return WWW.UnEscapeURL(escapedName);
        }
        set
        {
            PlayerPrefs.SetString(Key_EndlessMode_PlayerName, WWW.EscapeURL(value));
        }
    }

    public static int HistoryHighestRank
    {
        get
        {
            // Loads the whole Rank table from DataFileManager on every read, but only to build the
            // default. That default is one more than the table's row count: with 50 rows and
            // nothing stored, the result is 51.
            List<Rank> rankList =
                 DataFileManager.Instance.GetData<Rank>("Rank");
            return PlayerPrefs.GetInt(Key_HistoryHighestRank, rankList.Count + 1);
        }
        set
        {
            PlayerPrefs.SetInt(Key_HistoryHighestRank, value);
        }
    }

    public static int RewarDays
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RewarDays, 1);
        }
        set
        {
            PlayerPrefs.SetInt(Key_RewarDays, value);
        }
    }

    public static int ReviveTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ReviveTimes, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_ReviveTimes, value);
        }
    }

    public static float DateDay
    {
        get
        {
            // With nothing stored, the fallback is today's day of the month from the local clock
            // (1 to 31), so two reads on different days can differ until a value is saved. It is
            // stored as a float even though the day is a whole number.
            int timeInt = System.DateTime.Now.Day;
            return PlayerPrefs.GetFloat(Key_Date, timeInt);
        }

        set
        {
            PlayerPrefs.SetFloat(Key_Date, value);
        }
    }

    #endregion
    #region 新功能
    /// <summary>
    /// Lets callers test any raw key, including one built with an ID suffix, because the typed
    /// getters hide a missing key behind their defaults.
    /// </summary>
    public static bool IsExistKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    /// <summary>
    /// No fallback is passed, so a missing key returns PlayerPrefs' own string default.
    /// </summary>
    public static string GetData(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    /// <summary>
    /// Adds to the int under the key rather than replacing it: it reads the current value through
    /// GetSavaData (0 if absent) and writes the sum. For example, with 3 stored, a call with 2
    /// leaves 5. A negative count subtracts, and calling it twice adds twice. The addition is
    /// unchecked, so sums past int.MaxValue wrap around.
    /// </summary>
    public static void SetSaveData(string key, int count)
    {
        PlayerPrefs.SetInt(key, count + GetSavaData(key));
    }
    /// <summary>
    /// Replaces the string under the key; GetData reads it back. The string helpers and the int
    /// helpers SetSaveData and GetSavaData should be given different keys.
    /// </summary>
    public static void SaveData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public static int GetSavaData(string key)
    {
         return PlayerPrefs.GetInt(key,0);
    }
    
    /// <summary>
    /// After deletion, the typed getter for that key returns its own default again; deleting
    /// BloodCount's key, for example, brings it back to 5.
    /// </summary>
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    #endregion

    #region 新的游戏统计
    //游戏玩的轮数记录（给客户端看的)
    public static int PlayGameTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_PlayGameTimes, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_PlayGameTimes, value);
        }
    }

    public static int DeathTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_DeathTimes, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_DeathTimes, value);
        }
    }

    public static int OpenNewArea
    {
        get
        {
            return PlayerPrefs.GetInt(Key_OpenNewArea, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_OpenNewArea, value);
        }
    }
    public static int ExtractPet
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ExtractPet, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ExtractPet, value);
        }
    }

    public static int JumpTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_JumpTimes, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_JumpTimes, value);
        }
    }

    public static int SlumpTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_SlumpTimes, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_SlumpTimes, value);
        }
    }

    public static int IntoSuperMode
    {
        get { return PlayerPrefs.GetInt(Key_IntoSuperMode, 0); }
        set { PlayerPrefs.SetInt(Key_IntoSuperMode, value); }
    }

    public static int IntoTravelMode
    {
        get { return PlayerPrefs.GetInt(Key_IntoTravelMode, 0); }
        set { PlayerPrefs.SetInt(Key_IntoTravelMode, value); }
    }

    public static int DoubleJumpTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_DoubleJumpTimes, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_DoubleJumpTimes, value);
        }
    }

    public static int ExpendBoold
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ExpendBoold, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_ExpendBoold, value);
        }
    }


    public static int ContinuousLogin
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ContinuousLogin, 0);
        }
        set
        {
            PlayerPrefs.SetInt(Key_ContinuousLogin, value);
        }
    }

    /// <summary>
    /// Stored as a float, unlike the int progress values GlobalMain and GlobalAdvance, so
    /// fractional progress is kept; GlobalFinishAdvance is stored the same way.
    /// </summary>
    public static float GlobalFinishMain
    {
        get
        {
            return PlayerPrefs.GetFloat(Key_GlobalFinishMain, 0);
        }

        set
        {
            PlayerPrefs.SetFloat(Key_GlobalFinishMain, value);
        }
    }

    public static float GlobalFinishAdvance
    {
        get
        {
            return PlayerPrefs.GetFloat(Key_GlobalFinishAdvance, 0);
        }

        set
        {
            PlayerPrefs.SetFloat(Key_GlobalFinishAdvance, value);
        }
    }
    public static int FinishDailyCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FinishDailyCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FinishDailyCount, value);
        }
    }
    public static int FinishTimeCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FinishTimeCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FinishTimeCount, value);
        }
    }

    public static int UnLockPet
    {
        get
        {
            return PlayerPrefs.GetInt(Key_UnLockPet, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_UnLockPet, value);
        }
    }

    /// <summary>
    /// This and the following Collect and Wipe counters are int tallies that start at 0. Their
    /// setters replace the value, so adding one means reading, adding and writing back, for example
    /// CollectGoldCoin = CollectGoldCoin + 1.
    /// </summary>
    public static int CollectUnbeatableProps
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectUnbeatableProps, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectUnbeatableProps, value);
        }
    }

    public static int CollectChangeCoinProps
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectChangeCoinProps, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectChangeCoinProps, value);
        }
    }

    public static int CollectFlyProps
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectFlyProps, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectFlyProps, value);
        }
    }

    public static int CollectRobotProps
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectRobotProps, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectRobotProps, value);
        }
    }

    public static int CollectMagneticProps
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectMagneticProps, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectMagneticProps, value);
        }
    }

    public static int CollectCopperCoin
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectCopperCoin, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectCopperCoin, value);
        }
    }

    public static int CollectSilverCoin
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectSilverCoin, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectSilverCoin, value);
        }
    }

    public static int CollectGoldCoin
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectGoldCoin, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectGoldCoin, value);
        }
    }

    public static int CollectPetchip
    {
        get
        {
            return PlayerPrefs.GetInt(Key_CollectPetchip, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_CollectPetchip, value);
        }
    }

    public static int RunOverMeter
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RunOverMeter, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_RunOverMeter, value);
        }
    }

    public static int WipeBricks
    {
        get
        {
            return PlayerPrefs.GetInt(Key_WipeBricks, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_WipeBricks, value);
        }
    }

    public static int WipeCrab
    {
        get
        {
            return PlayerPrefs.GetInt(Key_WipeCrab, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_WipeCrab, value);
        }
    }

    public static int WipeFlybomb
    {
        get
        {
            return PlayerPrefs.GetInt(Key_WipeFlybomb, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_WipeFlybomb, value);
        }
    }

    public static int WipeSmallMonster
    {
        get
        {
            return PlayerPrefs.GetInt(Key_WipeSmallMonster, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_WipeSmallMonster, value);
        }
    }

    public static int MapProgress
    {
        get
        {
            return PlayerPrefs.GetInt(Key_MapProgress, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_MapProgress, value);
        }
    }

    public static int FirstDead
    {
        get
        {
            return PlayerPrefs.GetInt(Key_FirstDead, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_FirstDead, value);
        }
    }
    
    /// <summary>
    /// The prop-use counters here follow the same read, add and write-back pattern, each under its
    /// own key with a default of 0.
    /// </summary>
    public static int ProtectionProCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ProtectionProCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ProtectionProCount, value);
        }
    }

    public static int StartAddSpeedProCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_StartAddSpeedProCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_StartAddSpeedProCount, value);
        }
    }

    public static int MagentProoCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_MagentProoCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_MagentProoCount, value);
        }
    }

    public static int RolerelayProCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RolerelayProCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_RolerelayProCount, value);
        }
    }

    public static int GhostDrugProCount
    {
        get
        {
            return PlayerPrefs.GetInt(Key_GhostDrugProCount, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_GhostDrugProCount, value);
        }
    }
    /// <summary>
    /// Holds a single int, so only one randomly obtained prop is remembered at a time, and each
    /// write replaces the previous one.
    /// </summary>
    public static int RandomProp
    {
        get
        {
            return PlayerPrefs.GetInt(Key_RandomProp, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_RandomProp, value);
        }
    }
    public static int UseStartSprint
    {
        get
        {
            return PlayerPrefs.GetInt(Key_UseStartSprint, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_UseStartSprint, value);
        }
    }
    public static int UseRelayProp
    {
        get
        {
            return PlayerPrefs.GetInt(Key_UseRelayProp, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_UseRelayProp, value);
        }
    }
    public static int UseGhostDrug
    {
        get
        {
            return PlayerPrefs.GetInt(Key_UseGhostDrug, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_UseGhostDrug, value);
        }
    }

    #endregion

    #region 竞技场属性

    public static string ArenaType
    {
        get
        {
            // String-typed, defaulting to ArenaConstant.ArenaType_Coin from GameCommon, so an
            // arena type that was never set reads as that value.
            return PlayerPrefs.GetString(Key_ArenaType, ArenaConstant.ArenaType_Coin);
        }

        set
        {
            PlayerPrefs.SetString(Key_ArenaType, value);
        }
    }

    public static int ArenaEntranceID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaEntranceID, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaEntranceID, value);
        }
    }

    /// <summary>
    /// Because this flag lives in PlayerPrefs, a value left by one match survives quitting the app
    /// and stays until it is written again.
    /// </summary>
    public static int GameArenaTag
    {
        get
        {
            return PlayerPrefs.GetInt(Key_GameArenaTag, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_GameArenaTag, value);
        }
    }

    /// <summary>
    /// Counted apart from ReviveTimes; each has its own key, so updating one never changes the
    /// other.
    /// </summary>
    public static int ArenaReviveTimes
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaReviveTimes, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaReviveTimes, value);
        }
    }
                                              
    /// <summary>
    /// Stored as plain text, unlike EndLessModePlayerName, which goes through URL escaping.
    /// </summary>
    public static string ArenaPlayerName
    {
        get
        {
            return PlayerPrefs.GetString(Key_ArenaPlyer_Name, string.Empty);
        }

        set
        {
            PlayerPrefs.SetString(Key_ArenaPlyer_Name, value);
        }
    }

    /// <summary>
    /// Defaults to role 1, matching the default of CurrentRoleID.
    /// </summary>
    public static int ArenaPlyerRoleID
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaPlyer_RoleID, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaPlyer_RoleID, value);
        }
    }

    public static int ArenaPlyerScore
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaPlyer_Score, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaPlyer_Score, value);
        }
    }

    public static int ArenaFirstPlay
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaFirstPlay, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaFirstPlay, value);
        }
    }

    public static int ArenaResult
    {
        get
        {
            return PlayerPrefs.GetInt(Key_ArenaResult, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key_ArenaResult, value);
        }
    }
    //最近的5场比分
    public static string[] RecentGameScores
    {
        get
        {
            // Scores are kept as one string with '-' between entries. With nothing stored, the
            // default "260" yields a one-element array. A score that itself contains '-' would be
            // split into two entries, so stored values must not contain the separator.
            string recentScores = PlayerPrefs.GetString(Key_Game_RecentScores, "260");
            if (recentScores == null)
                return new string[] { "260" };
            else
                return recentScores.Split('-');
        }

        set
        {
            // Joins the array with '-' between elements and none at the end, so {"260","300"}
            // becomes "260-300". An empty array is saved as an empty string, which the getter
            // later splits into a single empty element.
            StringBuilder recentbuild = new StringBuilder();
            int count = value.Length;
            for (int i = 0; i < count; i++)
            {
                if (i < count - 1)
                    recentbuild.Append(value[i]).Append("-");
                else
                    recentbuild.Append(value[i]);
            }
            PlayerPrefs.SetString(Key_Game_RecentScores, recentbuild.ToString());
        }
    }
    /// <summary>
    /// Appends one score to a window of at most five and drops the oldest when the window is full.
    /// It reads the list once, edits the local copy and writes it back through the setter. On a
    /// fresh save the default "260" counts as one entry, so the first call gives {"260", score}.
    /// </summary>
    public static void SaveRecentGameScores(string gameScore)
    {
        string[] scores = RecentGameScores;
        int count = scores.Length;
        // With four entries, Array.Resize grows the copy to five and the new score fills the last
        // index. The limit only stops growth: a list longer than five, written directly through
        // RecentGameScores, keeps its length and still shifts by one.
        if (count < 5)
        {
            Array.Resize(ref scores, count + 1);
            scores[count] = gameScore;
        }
        else//该数组的值是动态变化的
        {
            // Example: {a,b,c,d,e} plus f becomes {b,c,d,e,f}. Copying runs front to back, so each
            // slot takes its right neighbour's value before that neighbour is overwritten.
            for (int i = 0; i < count; i++)
            {
                if (i == count - 1)
                {
                    scores[i] = gameScore;
                }
                else
                {
                    scores[i] = scores[i + 1];
                }

            }
        }

        // Writing back through the property is what persists the change; until then only the local
        // array has been modified.
        RecentGameScores = scores;
    }
    #endregion
}
