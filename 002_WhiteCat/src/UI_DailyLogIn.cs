/*
 * Runs the seven-day login reward. OnShow marks the days before RewarDays as received, the current
 * day as claimable and the later days as hidden. The reward button grants that day's item once,
 * shows it through UI_BuySuccess, then advances RewarDays, wrapping after day 7.
 */
using UnityEngine;

public class UI_DailyLogIn : UIBase {
    public UISprite RewardBtn;
    public UISprite[] Curdays;
    /// <summary>
    /// The three arrays are indexed by day minus one, so each needs at least seven entries.
    /// </summary>
    public UISprite[] Recdays;
    public UISprite[] Days;

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "UI_EveryDayLogin_RewardBtn")
        {
            // RewarDays runs from 1 to 7, so day 1 uses index 0.
            Curdays[SaveDataManager.RewarDays - 1].active = false;
            Recdays[SaveDataManager.RewarDays - 1].active = true;

            // The reward is granted only while IsRecReward is 0. With 1, the day still advances
            // and the UI closes without a reward.
            if (SaveDataManager.IsRecReward == 0)
            {
                SaveDataManager.ContinuousLogin++;
                if (SaveDataManager.RewarDays == 1)
                {
                    SaveDataManager.DiamondCount += 20;
                    // UI_BuySuccess splits this "spriteName,count" string, and the UI_BuyScu
                    // prefix makes it use its own atlas.
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Diamond,20");
                }
                else if (SaveDataManager.RewarDays == 2)
                {
                    GlobalEvent.NotifySpecial(GameCommon.TaskData.eTaskConditionType.ContinuousLogin,2);
                    SaveDataManager.CoinCount += 3000;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Coin,3000");
                }
                else if (SaveDataManager.RewarDays == 3)
                {
                    SaveDataManager.ProtectionProCount += 5;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_PetChilp,5");
                }
                else if (SaveDataManager.RewarDays == 4)
                {
                    // Day 4 adds to DiamondCount while showing the LuckyCoin sprite.
                    SaveDataManager.DiamondCount += 10;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_LuckyCoin,10");
                }
                else if (SaveDataManager.RewarDays == 5)
                {
                    SaveDataManager.GhostDrugProCount += 5;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_GhostDug,5");
                }
                else if (SaveDataManager.RewarDays == 6)
                {
                    SaveDataManager.CoinCount += 10000;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_MoreCoin,10000");
                }
                else if (SaveDataManager.RewarDays == 7)
                {
                    SaveDataManager.DiamondCount += 30;
                    UIManager.Instance.ShowUI("UI_BuySuccess", "UI_BuyScu_Diamond,30");
                }
                JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续领取"+SaveDataManager.RewarDays +"次登录奖励");
            }
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            // Example: claiming on day 7 makes RewarDays 8, which wraps to 1 and logs the
            // seven-day event.
            SaveDataManager.RewarDays++;
            if (SaveDataManager.RewarDays > 7)
            {
                SaveDataManager.RewarDays = 1;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续7天以上登录");
            }
            SaveDataManager.IsRecReward = 1;
            UIManager.Instance.CloseUI("UI_DailyLogIn", true);
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Sends 0 to AudioRolePauseBtn and UIChangeRotate while open; claiming sends 1 to both as
        // the UI closes.
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
        // The button's object name is set to EverydayLogBtn as well as its sprite.
        RewardBtn.transform.name = SaveDataManager.EverydayLogBtn;
        if (SaveDataManager.EverydayLogBtn != null)
        {
            RewardBtn.spriteName = SaveDataManager.EverydayLogBtn;
        }
        // Example with RewarDays 3: days 1 and 2 show as received, day 3 as current, and days 4 to
        // 7 are hidden. The loop also logs which day is current.
        for (int i = 1; i < 8; i++)
        {
            if (SaveDataManager.RewarDays == i)
            {
                Days[i - 1].active = true;
                Curdays[i - 1].active = true;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "留存情况", "连续登录" + i + "天");
            }
            else if (i < SaveDataManager.RewarDays)
            {
                Recdays[i - 1].active = true;
                Days[i - 1].active = true;
            }
            else if (i > SaveDataManager.RewarDays)
            {
                Days[i - 1].active = false;
                Recdays[i - 1].active = false;
                Curdays[i - 1].active = false;
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
