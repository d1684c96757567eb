/*
 * Exercises the menu that BeginBehindGate opens: the daily login reward, the beginner gift, the
 * paid experience pack and each menu button. Results are checked against SaveDataManager counters
 * and the UI_Coin labels. A later start is played by calling GameFlow.GetLogDate again, and a new
 * day is made by moving LastLoginDate back one day before that call. The paid pack grants only
 * when Game.ClickAnsweredPaid delivers the paid answer.
 */
using System;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class MenuTests
    {
        [Fact]
        public void DailyRewardIsClaimedOncePerDayAndMovesToTheNextDay()
        {
            Game.BeginBehindGate();
            int diamonds = SaveDataManager.DiamondCount;
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            // Day one's reward is 20 diamonds. RewarDays moves on to 2, and IsRecReward marks
            // today as claimed. The success screen and the diamond label show the new values.
            Assert.Equal(diamonds + 20, SaveDataManager.DiamondCount);
            Assert.Equal(2, SaveDataManager.RewarDays);
            Assert.Equal(1, SaveDataManager.IsRecReward);
            Assert.True(Game.Showing("UI_BuySuccess"));
            Assert.Equal("20", Game.Screen<UI_BuySuccess>().ThingNum.text);
            Assert.Equal(SaveDataManager.DiamondCount.ToString(), Game.Screen<UI_Coin>().DiamondCount.text);

            // a later start the same day offers no reward but pushes a pack
            GameFlow.Instance.GetLogDate();
            // A second login on the same day gives no login screen, shows the super-value pack
            // instead and leaves diamonds unchanged.
            Assert.Null(Game.Screen<UI_DailyLogIn>());
            Assert.True(Game.Screen<UI_Gift>().GiftContent_SuperValue.gameObject.activeSelf);
            Assert.Equal(diamonds + 20, SaveDataManager.DiamondCount);

            // the next day offers day 2
            SaveDataManager.LastLoginDate = DateTime.Now.Date.AddDays(-1).ToString();
            int coins = SaveDataManager.CoinCount;
            GameFlow.Instance.GetLogDate();
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            // Day two's reward is 3000 coins, and RewarDays moves on to 3.
            Assert.Equal(coins + 3000, SaveDataManager.CoinCount);
            Assert.Equal(3, SaveDataManager.RewarDays);
        }

        [Fact]
        public void DaySevenRewardWrapsToDayOne()
        {
            Game.BeginBehindGate();
            // Day seven pays 30 diamonds, and RewarDays wraps back to 1.
            SaveDataManager.RewarDays = 7;
            int diamonds = SaveDataManager.DiamondCount;
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            Assert.Equal(diamonds + 30, SaveDataManager.DiamondCount);
            Assert.Equal(1, SaveDataManager.RewarDays);
        }

        [Fact]
        public void FirstLoginGivesTheBeginnerGiftOnceThenTheMenuGuide()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            Game.Do("click UI_BuySucRightBtn");
            Assert.True(Game.Showing("UI_Gift"));
            // The beginner gift opens with its return button hidden.
            Assert.False(Game.Screen<UI_Gift>().GiftBtn_Return.gameObject.activeSelf);
            int coins = SaveDataManager.CoinCount, shields = SaveDataManager.ProtectionProCount;
            // Buying the beginner gift grants 2000 coins and one shield with no pay answer. It
            // updates the coin label, closes the gift and starts the menu finger guide at step 11.
            Game.Do("click UI_Gift_BuyBtn");
            Assert.Equal(coins + 2000, SaveDataManager.CoinCount);
            Assert.Equal(shields + 1, SaveDataManager.ProtectionProCount);
            Assert.Equal(SaveDataManager.CoinCount.ToString(), Game.Screen<UI_Coin>().CoinCount.text);
            Assert.False(Game.Showing("UI_Gift"));
            Assert.Equal(11, SaveDataManager.FingerGuide_Task);
            Assert.True(Game.Screen<UI_Guide_Finger>().MenuFinger.activeSelf);

            // the next day's reward pushes another pack, not the beginner gift again
            SaveDataManager.LastLoginDate = DateTime.Now.Date.AddDays(-1).ToString();
            GameFlow.Instance.GetLogDate();
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            coins = SaveDataManager.CoinCount;
            // The coins are read after the day-two reward, so the check only covers the pack. On
            // that day the experience pack shows, not the beginner gift, and grants nothing.
            Game.Do("click UI_BuySucRightBtn");
            Assert.True(Game.Screen<UI_Gift>().GiftContent_Experience.gameObject.activeSelf);
            Assert.False(Game.Screen<UI_Gift>().GiftContent_Beginner.gameObject.activeSelf);
            Assert.Equal(coins, SaveDataManager.CoinCount);
        }

        [Fact]
        public void PaidPackGrantsOnlyWhenThePaySdkAnswersPaid()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            Game.Do("click UI_BuySucRightBtn");
            Game.Do("click UI_Gift_BuyBtn");
            int coins = SaveDataManager.CoinCount;

            Game.Do("click UI_Set_Sale");
            Assert.True(Game.Screen<UI_Gift>().GiftContent_Experience.gameObject.activeSelf);
            // Without a pay answer, nothing is granted, the status stays 0 and the failure tip is
            // shown.
            Game.Do("click UI_Gift_BuyBtn");
            Assert.Equal(coins, SaveDataManager.CoinCount);
            Assert.Equal(0, SaveDataManager.Gift_Experience_Status);
            Assert.True(Game.Showing("UI_TipFrame_Alone"));
            Assert.Equal("充值失败，请重新尝试 !", Game.Screen<UI_TipFrame_Alone>().Content.text);
            Game.Do("click UI_TipFrame_BtnYes");
            Game.Do("click UI_Gift_ReturnBtn");
            Assert.False(Game.Showing("UI_Gift"));

            Game.Do("click UI_Set_Sale");
            // With the answer "0" sent to OnPurchaseResult, the pack grants 5000 coins, sets its
            // status to 1, closes and shows the success tip.
            Game.ClickAnsweredPaid("UI_Gift_BuyBtn");
            Assert.Equal(coins + 5000, SaveDataManager.CoinCount);
            Assert.Equal(1, SaveDataManager.Gift_Experience_Status);
            Assert.False(Game.Showing("UI_Gift"));
            Assert.Equal("购买成功 !", Game.Screen<UI_TipFrame_Alone>().Content.text);
        }

        [Theory]
        [InlineData("UI_Menu_SelRole", "UI_SelRole")]
        [InlineData("UI_Menu_Fit", "UI_SelFit")]
        [InlineData("UI_Menu_Zuoji", "UI_Rides")]
        [InlineData("UI_Menu_Pets", "UI_SelPet")]
        [InlineData("UI_Menu_Arena", "UI_Arena")]
        [InlineData("UI_Menu_Rank", "UI_Rank")]
        [InlineData("UI_Menu_Task", "UI_TaskAndAchieve")]
        [InlineData("UI_Menu_ChengJiu", "UI_TaskAndAchieve")]
        [InlineData("UI_Menu_StartButton", "UI_Ready")]
        public void MenuButtonOpensItsScreen(string button, string screen)
        {
            // Each case first clears the reward and the beginner gift. It then waits 8 s so that
            // UI_Loading is gone before the button is clicked.
            Game.BeginBehindGate();
            Game.Do("click UI_EveryDayLogin_RewardBtn");
            Game.Do("click UI_BuySucRightBtn");
            Game.Do("click UI_Gift_BuyBtn");
            EngineHost.Run(8f);
            Assert.False(Game.Showing("UI_Loading"));
            Game.Do("click " + button);
            Assert.True(Game.Showing(screen));
        }
    }
}
