/*
 * Turns reward table rows and end-of-run results into saved currency and item counts, and formats
 * reward text. Start loads the "RewardList" table, which DrawReward and RewardInfo index by id -
 * 1, so both need Start to have run and ids to be 1-based. At the end of a run, GetBalanceData
 * ties the rest together. It derives the run score from GameFlow's settlement data, scales it by
 * role, pet and item bonuses, and converts it to coins. It then updates the high score and
 * distance records and credits the totals to SaveDataManager.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
public class RewardAssetManager:MonoBehaviour
{
    List<RewardData> AllRewardList = new List<RewardData>();

    public static RewardAssetManager Instance = null;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 初始化抽奖数据
    /// </summary>
    void Start()
    {
        AllRewardList = DataFileManager.Instance.GetData<RewardData>("RewardList");
    }
    /// <summary>
    /// 奖励数据
    /// </summary>
    /// <param name="id"></param>
    public void DrawReward(int id)
    {
        RewardData Currentreward = AllRewardList[id - 1];
        // Every currency field is added without a check; zero fields simply add nothing.
        SaveDataManager.CoinCount += Currentreward.GoldCount;
        SaveDataManager.DiamondCount += Currentreward.DiamondCount;
        SaveDataManager.BloodCount += Currentreward.Peach;
        SaveDataManager.CollectPetchip += Currentreward.Petchip;


        // Item ids 2 to 6 each map to one saved item counter; any other ItemID grants no item.
        if (Currentreward.ItemID == 2)
        {
            SaveDataManager.ProtectionProCount += Currentreward.Count;
        }
        if (Currentreward.ItemID == 3)
        {
            SaveDataManager.StartAddSpeedProCount += Currentreward.Count;
        }
        if (Currentreward.ItemID == 4)
        {
            SaveDataManager.MagentProoCount += Currentreward.Count;
        }
        if (Currentreward.ItemID == 5)
        {
            SaveDataManager.RolerelayProCount += Currentreward.Count;
        }
        if (Currentreward.ItemID == 6)
        {
            SaveDataManager.GhostDrugProCount += Currentreward.Count;
        }

        // Tells the UI to refresh its currency display after the counts change.
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, string.Empty);
    }

    public string RewardInfo(int id)
    {
        RewardData Currentreward = AllRewardList[id - 1];
        string DrawInfo = string.Empty;
        // Parts are appended with no separator, in the order diamonds, gold, pet chips, peaches,
        // item. A row with all amounts zero gives an empty string.
        if (Currentreward.DiamondCount!=0)
        {
            DrawInfo += "凤凰石x" + Currentreward.DiamondCount.ToString();
        }
        if (Currentreward.GoldCount!=0)
        {
            DrawInfo += "萌萌贝x" + Currentreward.GoldCount.ToString();
        }
        if (Currentreward.Petchip!=0)
        {
            DrawInfo += "宠物碎片x" + Currentreward.Petchip.ToString();
        }
        if (Currentreward.Peach!=0)
        {
            DrawInfo += "桃心x" + Currentreward.Peach.ToString();
        }
        //道具奖励
        if (Currentreward.ItemID != 0)
        {
            if (Currentreward.ItemID == 2)
            {
                DrawInfo += "护盾x" + Currentreward.Count.ToString();
            }
            if (Currentreward.ItemID == 3)
            {
                DrawInfo += "开局加速x" + Currentreward.Count.ToString();
            }
            if (Currentreward.ItemID == 4)
            {
                DrawInfo += "吸铁石x" + Currentreward.Count.ToString();
            }
            if (Currentreward.ItemID == 5)
            {
                DrawInfo += "角色接力x" + Currentreward.Count.ToString();
            }
            if (Currentreward.ItemID == 6)
            {
                DrawInfo += "幽灵药剂x" + Currentreward.Count.ToString();
            }
        }

        return DrawInfo;
    }

    public int FinalScore()
    {
        float FinalScorePre;

        float bonus = 0;

        // Bonuses are fractions, so 0.05 means +5%.
        bonus = bonus + (float)getRoleAddData(SaveDataManager.CurrentRoleID);//1.获取角色的当前技能等级的加成数值

        int CurPetID = SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton);
        // A pet id of 0 in the chosen slot means no pet, so no pet bonus is added.
        if (CurPetID != 0)
            bonus = bonus + (float)getPetAddData(CurPetID);//获取宠物当前技能等级的加成数值

        int CurrentScorePre = CurrentScore();//获取当前的得分

        // Role and pet bonuses add together before multiplying, and the item bonus then compounds
        // on top. For example, score 1000 with role 1 and pet 1 both at level 1 gives a bonus of
        // 0.10 and 1100; an Integralbonus of 0.2 then makes 1320.
        FinalScorePre = CurrentScorePre + (CurrentScorePre * bonus);

        FinalScorePre = FinalScorePre + FinalScorePre * ItemsAssetManageer.Integralbonus;


        return (int)FinalScorePre;
    }

    /// <summary>
    /// 获取当前得分
    /// </summary>
    /// <returns></returns>
    public int CurrentScore()
    {
        SettlementData OneTurnData = GameFlow.Instance.OneTurnData;

        int coins = OneTurnData.coins;
        int copperCoins = OneTurnData.copperCoins;
        int silverCoins = OneTurnData.silverCoins;
        int meters = OneTurnData.meters;
        int monsters = OneTurnData.monsters;
        // Copper converts to silver, and silver to coins, at about one third, truncated. The
        // factor is slightly below 1/3, so 9 copper yields 2 silver, not 3.
        silverCoins += (int)(copperCoins * 0.33333f);
        coins += (int)(silverCoins * 0.33333f);

        float score;

        // Distance counts for more the longer the run, and each coin is worth more at greater
        // distance. For 100 meters, 20 coins and 2 monsters: (5 + 3.76) * 100 = 876, plus 20 * (5
        // + 0.4329) ≈ 108.66, plus 300, which truncates to 1284.
        score = (int)((5 + 5 * meters * 0.00752f) * meters + coins * (5 + 1.30 * meters * 0.00333f) + monsters * 150);
        return (int)score;
    }

    /// <summary>
    /// 获取游客金币
    /// </summary>
    /// <returns></returns>
    public int GameGetGoldCoin(int finalScore)
    {
        float TouristGoldCoin;
        // For example, a final score of 1700 gives 20 coins before bonuses.
        TouristGoldCoin = finalScore / 85f;

        float bonus = 0;
        bonus = bonus + (float)getRoleAddData(SaveDataManager.CurrentRoleID);
        int CurPetID = SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton);
        if (CurPetID != 0)
            bonus = bonus + (float)getPetAddData(CurPetID);

        // The same role and pet bonus as in FinalScore is applied here as well, on top of the
        // already scaled score. With a bonus of 0.10, the 20 coins become 22.
        TouristGoldCoin = TouristGoldCoin + TouristGoldCoin * bonus;


        int roleID = SaveDataManager.CurrentRoleID;
        // Pet 2 together with role 1 doubles the coins before the item coin bonus, so 22 becomes
        // 44.
        if (CurPetID == 2 && roleID == 1)
        {
            TouristGoldCoin *= 2;
        }

        TouristGoldCoin = TouristGoldCoin + TouristGoldCoin * ItemsAssetManageer.Coinbonus;

        return (int)TouristGoldCoin;
    }

    /// <summary>
    /// 获取角色的当前技能等级的加成数值
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public double getRoleAddData(int roleId)
    {
        double percent = 0;
        int roleLevel = SaveDataManager.getRoleLevel(roleId);
        switch (roleId)
        {
            case 1:
                // Uses the raw saved level: role 1 at level 3 gives 7%, and a saved level of 0 for
                // role 2 gives 8.5%. Role 101 is a flat 100%, and unlisted ids give 0.
                percent = 5 + (roleLevel - 1) * 1;
                break;
            case 2:
                percent = 10 + (roleLevel - 1) * 1.5;
                break;
            case 3:
                percent = 15 + (roleLevel - 1) * 2;
                break;
            case 101:
                percent = 100;
                break;
            default:
                break;
        }
        // Converts the percentage to a fraction, so 7 becomes 0.07.
        return percent * 0.01;
    }
    /// <summary>
    /// 获取宠物当前技能等级的加成数值
    /// </summary>
    /// <param name="petId"></param>
    /// <returns></returns>
    public double getPetAddData(int petId)
    {
        double percent = 0;
        int petLevel = SaveDataManager.getPetLevel(petId);
        switch (petId)
        {
            case 1:
                // Same shape as the role bonus, a base percentage plus a per-level step: pet 3 at
                // level 5 gives 10 + 4 * 1.5 = 16%. Unlisted ids give 0.
                percent = 5 + (petLevel - 1) * 1;
                break;
            case 2:
                percent = 5 + (petLevel - 1) * 1.5;
                break;
            case 3:
                percent = 10 + (petLevel - 1) * 1.5;
                break;
            case 4:
                percent = 10 + (petLevel - 1) * 2;
                break;
            default:
                break;
        }
        return percent * 0.01;
    }
    /// <summary>
    /// 获取最高历史记录
    /// </summary>
    /// <returns></returns>
    public int GetHighScore()
    {
        return SaveDataManager.HighScore;
    }

    /// <summary>
    /// 获取最大距离
    /// </summary>
    /// <returns></returns>
    public int GetMaxDistance()
    {
        return SaveDataManager.MaxDistance;
    }

    /// <summary>
    /// 判断是否需要更新最大距离
    /// </summary>
    /// <param name="finalDistance"></param>
    public int RefreshMaxDistance(int finalDistance)
    {
        // Only a strictly greater value replaces the record; the 1 or 0 result serves as a flag in
        // the balance data.
        if (finalDistance > SaveDataManager.MaxDistance)
        {
            SaveDataManager.MaxDistance = finalDistance;
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 判断是否需要更新最高记录
    /// </summary>
    /// <param name="finalScore"></param>
    public int RefreshHighScore(int finalScore)
    {
        if (finalScore > SaveDataManager.HighScore)
        {
            SaveDataManager.HighScore = finalScore;
            return 1;
        }
        return 0;
    }
    public void SumOfData(int finalCoin, int petChip, int luckyCoin)
    {
        SaveDataManager.CoinCount += finalCoin;
        SaveDataManager.CollectPetchip += petChip;
        SaveDataManager.LuckyCoinCount += luckyCoin;
    }
    /// <summary>
    /// 获取结算时的数据
    /// </summary>
    public Dictionary<string, int> GetBalanceData()
    {
        SettlementData OneTurnData = GameFlow.Instance.OneTurnData;
        Dictionary<string, int> data = new Dictionary<string, int>();

        int finalScore = FinalScore();//最终得分
        // Reports the final score to the task system before any saved totals change.
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.SettlementPoint, finalScore);
        int goldCoin = GameGetGoldCoin(finalScore);//获取金币
        // highScore and maxDistance are read before the refresh calls below. The returned values
        // are therefore the previous records, while the two flags show whether this run set new
        // ones.
        int highScore = GetHighScore();//历史记录
        int maxDistance = GetMaxDistance();//最大距离
        int isRefreshHighScore = RefreshHighScore(finalScore);//判断是否需要更新最高记录
        int isRefreshMaxDistance = RefreshMaxDistance(OneTurnData.meters);//判断是否需要更新最大距离
        int finalMeter = OneTurnData.meters;//最终距离
        int luckyCoin = OneTurnData.luckyCoins;//获取幸运币
        int petChip = OneTurnData.petDebris;//获取宠物碎片


        data.Add("finalScore", finalScore);
        data.Add("goldCoin", goldCoin);
        data.Add("highScore", highScore);
        data.Add("maxDistance", maxDistance);
        data.Add("isRefreshHighScore", isRefreshHighScore);
        data.Add("isRefreshMaxDistance", isRefreshMaxDistance);
        data.Add("finalMeter", finalMeter);
        data.Add("luckyCoin", luckyCoin);
        data.Add("petChip", petChip);
        // Each call credits coins, pet chips and lucky coins to the saved totals and records the
        // score, so calling it twice for one run credits twice.
        SumOfData(goldCoin, petChip, luckyCoin);
        SaveDataManager.SaveRecentGameScores(finalScore.ToString());
        return data;
    }
}
