/*
 * Loads achievement rows, groups them into copper, silver and gold tiers, and tracks each
 * achievement's tier and completion in one comma-separated save string. GetList runs in Start and
 * fills the tier lists. Every later lookup goes through GetAchieveProgress, whose value for an
 * achievement chooses the tier through GetData. IsCompleteOrNot compares saved statistics with the
 * current tier's conditions and returns a progress text. When every condition holds, it moves an
 * even progress value to the next odd one and sends an analytics event. ReturnTmpDataByID gathers
 * these results into a string dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;


public class AchieveAssetManager : MonoBehaviour
{
    public enum eAchieveType
    {
        Copper=1,
        Sliver=2,
        Gold=3,
        All=255,

    }

    /// <summary>
    /// Every loaded row in file order, with IDs shifted down by one. GetList splits it into the
    /// three tier lists below, and GetCondition indexes it directly.
    /// </summary>
    List<GameCommon.AchieveData> AllAchieveList=new List<GameCommon.AchieveData>();
    /// <summary>
    /// Tier lists with one entry per achievement. Entry n of each list is the copper, silver or
    /// gold version of the same achievement, so all three share an index.
    /// </summary>
    List<GameCommon.AchieveData> CopperType=new List<GameCommon.AchieveData>();
    List<GameCommon.AchieveData> SliverType=new List<GameCommon.AchieveData>();
    List<GameCommon.AchieveData> GoldType=new List<GameCommon.AchieveData>();

    /// <summary>
    /// Set to the most recently woken component in Awake and never cleared. Lookups made through it
    /// before Start has run see empty tier lists.
    /// </summary>
    public static AchieveAssetManager Instance = null;


	/// <summary>
	/// Loading happens in Start, after Awake has set Instance, so any call that reaches the tier
	/// lists earlier finds them empty.
	/// </summary>
	void Start ()
    {
	    GetList();
	}
    void Awake()
    {
        Instance = this;
    }
 
    /// <summary>
    /// Builds a new AchieveData per loaded row carrying ID, name, details, condition and reward ID.
    /// The Condition dictionary is the same object as in the loaded row.
    /// </summary>
    void GetList()
    {
        List<AchieveData> data = DataFileManager.Instance.GetData<AchieveData>("AchieveList");
        foreach (AchieveData row in data)
        {
            AchieveData achieve = new AchieveData();
            // Stored IDs are one less than the table's, so a table ID of 1 becomes 0.
            achieve.ID = row.ID - 1;
            achieve.Name = row.Name;
            achieve.Details = row.Details;
            achieve.Condition = row.Condition;
            achieve.RewardID = row.RewardID;
            AllAchieveList.Add(achieve);
        }

        // Rows must come in copper, silver, gold triples. With 9 rows, indices 0, 3 and 6 go to
        // copper, 1, 4 and 7 to silver, and 2, 5 and 8 to gold, so row 4 becomes SliverType[1]. A
        // row count not divisible by three leaves the later tiers shorter.
        for (int i = 0; i < AllAchieveList.Count; i += 3)
        {
            CopperType.Add(AllAchieveList[i]);
        }
        for (int i = 1; i < AllAchieveList.Count; i += 3)
        {
            SliverType.Add(AllAchieveList[i]);
        }
        for (int i = 2; i < AllAchieveList.Count; i += 3)
        {
            GoldType.Add(AllAchieveList[i]);
        }
    }

    /// <summary>
    /// 获取成就列表长度
    /// </summary>
    /// <returns></returns>
    public int GetListCount()
    {
        // Counts achievements, not rows, since each achievement has exactly one copper entry: 9
        // rows give 3. This count also fixes the number of entries written to the progress save
        // string.
        return CopperType.Count;
    }

    /// <summary>
    /// 获取成就标题
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetName(int id)
    {
        // Name, details and reward ID all come from the tier chosen by the achievement's current
        // progress, so the same id shows different text after a tier change.
        return GetData(id).Name;
    }

    /// <summary>
    /// 获取成就提示
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetDetails( int id)
    {
        return GetData(id).Details;
    }

    /// <summary>
    /// 获取成就条件
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Dictionary<AchieveData.eAchieveConditionType, int> GetCondition(int id )
    {
        // Reads the flat row list instead of going through GetData, so here id is a row position
        // across all tiers. With triples, the copper row of achievement n sits at 3n.
        return AllAchieveList[id].Condition;
    }

    /// <summary>
    /// 获取成就奖励Id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetRewardID(int id)
    {
        return GetData(id).RewardID;
    }

    /// <summary>
    /// 获取奖励描述
    /// </summary>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public string GetRewardInfo(int rewardId)
    {
        // Reward text and claiming are handled by RewardAssetManager; this class only passes the
        // reward ID through.
        return RewardAssetManager.Instance.RewardInfo(rewardId);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="rewardId"></param>
    public void DrawReward( int rewardId)
    {
        RewardAssetManager.Instance.DrawReward(rewardId);
    }

    /// <summary>
    /// Builds the string dictionary one achievement's display needs. Order matters: isComplete runs
    /// IsCompleteOrNot, which may advance progress. Name, details and reward therefore come from
    /// the tier before that step, while hasDraw, type and cup reflect the advanced value.
    /// </summary>
    public Dictionary<string,string> ReturnTmpDataByID(int id)
    {
        var dic=new Dictionary<string, string>();
        dic.Add("id",id.ToString());
        dic.Add("name",Instance.GetName(id));
        dic.Add("details",Instance.GetDetails(id));
        dic.Add("reward",Instance.GetRewardInfo(Instance.GetRewardID(id)));
        dic.Add("isComplete",Instance.IsCompleteOrNot(id));
        dic.Add("hasDraw",Instance.GetAchieveProgress(id));
        dic.Add("type",Instance.GetAchieveType(id));
        dic.Add("cup",Instance.GetAchieveCup(id));

        return dic;
    }

    /// <summary>
    /// 判断是否完成成就
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string IsCompleteOrNot(int id)
    {
        // Works on the conditions of the current tier. For each condition it adds the required
        // value to allTotal and the matching saved statistic to nowTotal. It counts the condition
        // in completeCount when the statistic reaches the requirement.
        var condition = GetData(id).Condition;
        int conditionCount = condition.Count;
        int completeCount = 0;
        int allTotal = 0;
        int nowTotal = 0;

        foreach (var pair in condition)
        {
            switch (pair.Key)
            {
                case AchieveData.eAchieveConditionType.BuyRandomProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.RandomProp;

                    // Most conditions are met when the saved count is at least the required value.
                    // For example, a requirement of 50 is met once RandomProp is 50 or more.
                    if (pair.Value <= SaveDataManager.RandomProp)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetCoin:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.HadCoinCount;
                    if (pair.Value <= SaveDataManager.HadCoinCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.BuyGhostProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.UseGhostDrug;
                    if (pair.Value <= SaveDataManager.UseGhostDrug)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.BuyMagentProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.MagentProoCount;
                    if (pair.Value <= SaveDataManager.MagentProoCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.BuyProtectionProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.ProtectionProCount;
                    if (pair.Value <= SaveDataManager.ProtectionProCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.BuyRolerelayProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.UseRelayProp;
                    if (pair.Value <= SaveDataManager.UseRelayProp)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.BuyStartSpeedProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.UseStartSprint;
                    if (pair.Value <= SaveDataManager.UseStartSprint)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.Death:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.DeathTimes;
                    if (pair.Value <= SaveDataManager.DeathTimes)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.DoubleJumpTimes:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.DoubleJumpTimes;
                    if (pair.Value <= SaveDataManager.DoubleJumpTimes)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.ExpendBlood:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.ExpendBoold;
                    if (pair.Value <= SaveDataManager.ExpendBoold)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.ExtractPet:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.ExtractPet;
                    if (pair.Value <= SaveDataManager.ExtractPet)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.FinishAdvanceCount:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.GlobalAdvance;
                    if (pair.Value <= SaveDataManager.GlobalAdvance)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.FinishDailyCount:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.FinishDailyCount;
                    if (pair.Value <= SaveDataManager.FinishDailyCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.FinishMainCount:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.GlobalMain;
                    if (pair.Value <= SaveDataManager.GlobalMain)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.FinishTimeCount:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.FinishTimeCount;
                    if (pair.Value <= SaveDataManager.FinishTimeCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.FirstTimeRecharge:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.FirstTimeRecharge;
                    // This condition alone needs an exact match with FirstTimeRecharge instead of
                    // "at least".
                    if (pair.Value == SaveDataManager.FirstTimeRecharge)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetChangeCoinProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectChangeCoinProps;
                    if (pair.Value <= SaveDataManager.CollectChangeCoinProps)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetCopperCoin:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectCopperCoin;
                    if (pair.Value <= SaveDataManager.CollectCopperCoin)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetDiamond:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.HadDiamondCount;
                    if (pair.Value <= SaveDataManager.HadDiamondCount)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetFlyProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectFlyProps;
                    if (pair.Value <= SaveDataManager.CollectFlyProps)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetGoldCoin:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectGoldCoin;
                    if (pair.Value <= SaveDataManager.CollectGoldCoin)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetMagneticProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectMagneticProps;
                    if (pair.Value <= SaveDataManager.CollectMagneticProps)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetPetchip:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectPetchip;
                    if (pair.Value <= SaveDataManager.CollectPetchip)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetSilverCoin:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectSilverCoin;
                    if (pair.Value <= SaveDataManager.CollectSilverCoin)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetSuitCount:
                    allTotal += pair.Value;
                    // Both stored flags are added to nowTotal, and the check counts the two flags.
                    nowTotal += SaveDataManager.IshasGraceClo;
                    nowTotal += SaveDataManager.IshasJoeClo;
                    if (pair.Value <= SaveDataManager.IshasGraceClo + SaveDataManager.IshasJoeClo)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.GetUnbeatableProp:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.CollectUnbeatableProps;
                    if (pair.Value <= SaveDataManager.CollectUnbeatableProps)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.SlumpTimes:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.SlumpTimes;
                    if (pair.Value <= SaveDataManager.SlumpTimes)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.IntoSuperMode:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.IntoSuperMode;
                    if (pair.Value <= SaveDataManager.IntoSuperMode)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.IntoTravelMode:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.IntoTravelMode;
                    if (pair.Value <= SaveDataManager.IntoTravelMode)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.JumpTimes:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.JumpTimes;
                    if (pair.Value <= SaveDataManager.JumpTimes)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.LoginDays:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.ContinuousLogin;
                    if (pair.Value <= SaveDataManager.ContinuousLogin)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.OpenNewArea:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.OpenNewArea;
                    if (pair.Value <= SaveDataManager.OpenNewArea)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.PetLevelcapCount:
                    allTotal += pair.Value;
                    // Progress for this condition comes from UI_SelPet rather than from the save
                    // data.
                    nowTotal += UI_SelPet.GetPetsLvMaxNum();
                    if (pair.Value <= UI_SelPet.GetPetsLvMaxNum())
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.Revive:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.ReviveTimes;
                    if (pair.Value <= SaveDataManager.ReviveTimes)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.RoleLevelcapCount:
                    allTotal += pair.Value;
                    // Counts how many of roles 1 to 4 have reached level 30 or more. With levels
                    // 35, 30, 12 and 0 the count is 2.
                    int cappedRoles = 0;
                    for (int i = 1; i <= 4; i++)
                    {
                        if (SaveDataManager.getRoleLevel(i) >= 30)
                        {
                            cappedRoles++;
                        }
                    }
                    nowTotal += cappedRoles;
                    if (pair.Value <= cappedRoles)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.RunOverMeter:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.RunOverMeter;
                    if (pair.Value <= SaveDataManager.RunOverMeter)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.UnLockPet:
                    allTotal += pair.Value;
                    nowTotal += UI_SelPet.GetPetsUnLockNum();
                    int unlockedPets = UI_SelPet.GetPetsUnLockNum();
                    if (pair.Value <= unlockedPets)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.UnLockRide:

                    allTotal += pair.Value;
                    int unlockedRides = 0;
                    // RideUnlock holds one flag per ride, separated by commas. Each entry equal to
                    // "1" counts as unlocked, so "1,0,1" gives 2.
                    string[] rideFlags = SaveDataManager.RideUnlock.Split(',');
                    for (int i = 0; i < rideFlags.Length; i++)
                    {
                        if (rideFlags[i] == "1")
                        {
                            unlockedRides++;
                        }

                    }
                    nowTotal += unlockedRides;

                    if (pair.Value <= unlockedRides)
                        completeCount++;


                    break;
                case AchieveData.eAchieveConditionType.UnLockRole:
                    allTotal += pair.Value;
                    // Counts each of roles 1 to 4 with a level above zero.
                    int roles = 0;
                    for (int i = 1; i <= 4; i++)
                    {
                        if (SaveDataManager.getRoleLevel(i) > 0)
                            roles++;
                    }
                    nowTotal += roles;

                    if (pair.Value <= roles)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.WipeBricks:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.WipeBricks;
                    if (pair.Value <= SaveDataManager.WipeBricks)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.WipeMonsterCount:
                    allTotal += pair.Value;
                    // The monster count is crabs, flying bombs and small monsters added together.
                    nowTotal += SaveDataManager.WipeCrab + SaveDataManager.WipeFlybomb + SaveDataManager.WipeSmallMonster;
                    if (pair.Value <= SaveDataManager.WipeCrab + SaveDataManager.WipeFlybomb + SaveDataManager.WipeSmallMonster)
                        completeCount++;
                    break;
                case AchieveData.eAchieveConditionType.Recharge:
                    allTotal += pair.Value;
                    nowTotal += SaveDataManager.Recharge;
                    if (pair.Value <= SaveDataManager.Recharge)
                        completeCount++;
                    break;

                default:
                    break;
            }
        }
        // A progress value of 6 means all three tiers are done, and the caller gets the text
        // "null" before any further check.
        if (int.Parse(GetAchieveProgress(id))==6)
        {
            return "null";
        }

        // Integer division reaches 1 only when every condition is met, because completeCount never
        // exceeds conditionCount. The condition set must not be empty here.
        if (completeCount/conditionCount>=1)
        {
            //TDGA
            if (int.Parse(GetAchieveProgress(id)) % 2 == 0)
            {
                // Only even values (0, 2 or 4, a tier still open) trigger the analytics event and
                // the step to the next odd value, so a completed tier is reported once. An odd
                // value just returns the empty string again.
                JavaCommunication.Instance.OnTDEvent("任务与成就", "成就完成情况", ""+GetData(id).Name+"完成次数");
                ChangeAchieveProgress(id);
            }
            return "";
        }
        // Otherwise returns the summed progress. With Jump 100 and Run_Distance 5000 required, 40
        // jumps and 6000 metres give "6040/5100", although only one of the two conditions is met.
        return nowTotal + "/" + allTotal;

    }

    /// <summary>
    /// 获取成就类型及是否已领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetAchieveProgress(int id)
    {
        
        // AchieveProgress holds one number per achievement, each followed by a comma, for example
        // "1,0,4," for three achievements. Values 0 to 5 choose a tier and whether it is
        // completed, and 6 marks all tiers done.
        string[] progress=SaveDataManager.AchieveProgress.Split(',');
        // A string without commas, such as an empty save, yields one element. It is replaced by
        // "0," once per achievement and 0 is returned. If CopperType is still empty, the rewritten
        // string is empty too.
        if (progress.Length == 1)
        {
            string blank = "";
            for (int i = 0; i < CopperType.Count; i++)
            {
                blank += "0,";
            }
            SaveDataManager.AchieveProgress = blank;
            return "0";
        }
        // The trailing comma makes Split return one extra empty element, so valid ids run from 0
        // to the achievement count minus one.
        return progress[id];
    }

    /// <summary>
    /// 更换成就类型
    /// </summary>
    /// <param name="id"></param>
    public void ChangeAchieveProgress(int id)
    {
        // Calls GetAchieveProgress first, so a blank save is initialised before the string is
        // split again. For example, "1,0,0," with id 0 becomes "2,0,0,".
        string next = (int.Parse(GetAchieveProgress(id))+1).ToString();
        int count = CopperType.Count;
        string[] progress = SaveDataManager.AchieveProgress.Split(',');
        progress[id] = next;
        string targetString = "";
        // Rebuilding from the first CopperType.Count entries drops the empty element left by the
        // trailing comma and keeps one comma after each entry.
        for (int i = 0; i < count; i++)
        {
            targetString = targetString + progress[i] + ",";
        }
        SaveDataManager.AchieveProgress = targetString;  
    }

    /// <summary>
    /// 获取成就类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetAchieveType(int id)
    {
        // Each tier covers two progress values, open and completed: 0 and 1 are copper, 2 and 3
        // silver, 4 and 5 gold. A 6 or any other value falls through to gold.
        if (GetAchieveProgress(id) == "0" || GetAchieveProgress(id) == "1")
        {
           return "copper";
        }
        if (GetAchieveProgress(id) == "2" || GetAchieveProgress(id) == "3")
        {
            return "sliver";
        }
        if (GetAchieveProgress(id) == "4" || GetAchieveProgress(id) == "5")
        {
            return "gold";
        }
        return "gold";

    }

    /// <summary>
    /// 获取成就杯子
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetAchieveCup(int id)
    {
        // Uses the same two-values-per-tier mapping as GetAchieveType and returns the cup name for
        // that tier.
        if (GetAchieveProgress(id) == "0" || GetAchieveProgress(id) == "1")
        {
            return "copperCup";
        }
        if (GetAchieveProgress(id) == "2" || GetAchieveProgress(id) == "3")
        {
            return "sliverCup";
        }
        if (GetAchieveProgress(id) == "4" || GetAchieveProgress(id) == "5")
        {
            return "goldCup";
        }
        return "goldCup";
    }

    AchieveData GetData(int id)
    {
        // Takes this achievement's row from the tier list that matches its progress value, using
        // the same mapping. Progress 3 for id 2 returns SliverType[2], and values outside 0 to 5
        // use GoldType.
        if (GetAchieveProgress(id) == "0" || GetAchieveProgress(id) == "1")
        {
            return CopperType[id];
        }
        if (GetAchieveProgress(id) == "2" || GetAchieveProgress(id) == "3")
        {
            return SliverType[id];
        }
        if (GetAchieveProgress(id) == "4" || GetAchieveProgress(id) == "5")
        {
            return GoldType[id];
        }
        return GoldType[id];
    }

    
}
