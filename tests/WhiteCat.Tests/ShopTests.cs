// The shop, the top-up prompt and paying with coins or diamonds (issues 7 and 12). The billing stand-in
// answers every purchase "not paid"; a test that wants it paid plays the Java side before that answer.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    /// <summary>
    /// Covers the shop screen, the top-up prompt and GameFlow.Pay, checking balances, the Recharge
    /// total, the tip text and events registered through UIManager. A plain click on a pay button
    /// is answered as not paid; Game.ClickAnsweredPaid makes that same click come back paid.
    /// GameFlow.Pay either deducts the price at once or, when the balance is short, returns false
    /// and opens UI_BuyPrompt after the engine runs. A paid top-up on that prompt then finishes the
    /// pending payment.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// Reads the text of the single-button tip frame, so a tip must be showing when it is
        /// called.
        /// </summary>
        static string TipContent()
        {
            return Game.Screen<UI_TipFrame_Alone>().Content.text;
        }

        [Fact]
        public void ShopPackAnsweredNotPaidGrantsNothingAndShowsFailureTip()
        {
            Game.BeginBehindGate();
            int coins = SaveDataManager.CoinCount, recharge = SaveDataManager.Recharge;
            // The plus button next to the coin count opens the shop on its coin tab.
            Game.Do("click UI_Menu_CoinBtn+");
            Assert.True(Game.Showing("UI_Shop"));
            Game.Do("click UI_Shop_CoinBtn1");
            // A purchase answered as not paid leaves both coins and Recharge unchanged; only the
            // failure tip appears.
            Assert.Equal(coins, SaveDataManager.CoinCount);
            Assert.Equal(recharge, SaveDataManager.Recharge);
            Assert.True(Game.Showing("UI_TipFrame_Alone"));
            Assert.Contains("充值失败", TipContent());
        }

        [Fact]
        public void ShopPackAnsweredPaidAddsThePackOfItsTab()
        {
            Game.BeginBehindGate();
            int diamonds = SaveDataManager.DiamondCount, coins = SaveDataManager.CoinCount;
            Game.Do("click UI_Menu_CoinBtn+");
            // Switching to the diamond tab removes the coin packs, which is why CoinBtn4 is no
            // longer found.
            Game.Do("click UI_Shop_Diamond_UnSelect");
            Assert.Null(GameObject.Find("UI_Shop_CoinBtn4"));
            Game.ClickAnsweredPaid("UI_Shop_DiamondBtn4");
            Assert.Equal(diamonds + 580, SaveDataManager.DiamondCount);
            Assert.Equal(coins, SaveDataManager.CoinCount);
            // Recharge is compared to an absolute 29, so this pack must be the only top-up since
            // BeginBehindGate.
            Assert.Equal(29, SaveDataManager.Recharge);
            Assert.Contains("购买成功", TipContent());
            Game.Do("click UI_Shop_Return");
            Assert.False(Game.Showing("UI_Shop"));
        }

        [Fact]
        public void PayWithEnoughCoinsDeductsThemAndRaisesTheEvent()
        {
            Game.BeginBehindGate();
            SaveDataManager.CoinCount = 1000;
            int raised = 0;
            UIManager.RegisterUIEventHander(UIEventType.UpdataCoinData, (t, p) => raised++);
            // Currency 1 is coins here (currency 2 is diamonds in the last test). With 1000 coins
            // and a price of 300, Pay returns true and leaves 700.
            Assert.True(GameFlow.Pay(1, 300, 2));
            Assert.Equal(700, SaveDataManager.CoinCount);
            // UpdataCoinData is raised exactly once per successful payment.
            Assert.Equal(1, raised);
            Assert.False(Game.Showing("UI_BuyPrompt"));
        }

        [Fact]
        public void PayShortOpensBuyPromptWhoseTopUpCompletesThePayment()
        {
            Game.BeginBehindGate();
            SaveDataManager.CoinCount = 100;
            int bought = 0;
            UIManager.RegisterUIEventHander(UIEventType.BuyResult, (t, p) => bought++);
            // 100 is less than 300, so Pay returns false without touching coins. The prompt
            // appears only after the engine has run for a short time.
            Assert.False(GameFlow.Pay(1, 300, 2));
            EngineHost.Run(0.5f);
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(100, SaveDataManager.CoinCount);

            // not paid: nothing is granted, the prompt stays for another try
            Game.Do("click UI_BuyPrompt_BuyBtn");
            Assert.Equal(100, SaveDataManager.CoinCount);
            Assert.Contains("充值失败", TipContent());
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(0, bought);

            Game.ClickAnsweredPaid("UI_BuyPrompt_BuyBtn");
            // The paid top-up adds 120000 and then settles the pending 300: 100 + 120000 - 300 =
            // 119800. BuyResult fires once.
            Assert.Equal(100 + 120000 - 300, SaveDataManager.CoinCount);
            Assert.Equal(1, bought);
            Assert.False(Game.Showing("UI_BuyPrompt"));
        }

        [Fact]
        public void BuyPromptReturnClosesWithoutPaying()
        {
            Game.BeginBehindGate();
            SaveDataManager.DiamondCount = 10;
            // 10 diamonds cannot cover 50, so the prompt opens with the diamond artwork instead of
            // the coin one.
            Assert.False(GameFlow.Pay(2, 50, 0));
            EngineHost.Run(0.5f);
            Assert.Equal("UIAtlas_BuyPrompt_Diamond", Game.Screen<UI_BuyPrompt>().promptContent.spriteName);
            Game.Do("click UI_BuyPrompt_ReturnBtn");
            Assert.False(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(10, SaveDataManager.DiamondCount);
        }
    }
}
