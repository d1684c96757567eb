// Roles and the combined robot (issue 14): from the menu's UI_Menu_SelRole and UI_Menu_Fit, unlocking,
// levelling up, dressing and using a role, and the fit that grants role 101 once roles 1 and 2 are at 30.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class RoleTests
    {
        /// <summary>
        /// Shared start for the role tests that need no state set first: it begins the game and
        /// opens the role selection screen.
        /// </summary>
        static void OpenSelRole()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_SelRole");
            Assert.True(Game.Showing("UI_SelRole"));
        }

        [Fact]
        public void UnlockRoleTwoWithEnoughDiamondsDeductsThePriceAndSetsLevelOne()
        {
            OpenSelRole();
            // Role 2 is priced at 300 diamonds, so 500 - 300 leaves 200. The role starts at level
            // 1, and the unlock button is gone afterwards.
            SaveDataManager.DiamondCount = 500;
            Game.Do("click UI_SelRole_Role2");
            Assert.Equal("300", Game.Screen<UI_SelRole>().UnlockCoin.text);
            Game.Do("click UI_SelRole_Unlock");
            Assert.Equal(200, SaveDataManager.DiamondCount);
            Assert.Equal(1, SaveDataManager.getRoleLevel(2));
            Assert.Null(GameObject.Find("UI_SelRole_Unlock"));
        }

        [Fact]
        public void UnlockShortOpensThePromptChangesNothingAndFinishesAfterATopUp()
        {
            OpenSelRole();
            // 100 diamonds is too few for role 3, so the prompt opens and nothing changes. A paid
            // answer adds 580 diamonds and the held-back unlock then goes through at 500: 100 +
            // 580 - 500 = 180. The super value gift status becomes 1.
            SaveDataManager.DiamondCount = 100;
            Game.Do("click UI_SelRole_Role3");
            Game.Do("click UI_SelRole_Unlock");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(100, SaveDataManager.DiamondCount);
            Assert.Equal(0, SaveDataManager.getRoleLevel(3));
            Game.ClickAnsweredPaid("UI_BuyPrompt_BuyBtn");
            Assert.Equal(100 + 580 - 500, SaveDataManager.DiamondCount);
            Assert.Equal(1, SaveDataManager.getRoleLevel(3));
            Assert.Equal(1, SaveDataManager.Gift_SuperValue_Status);
        }

        [Fact]
        public void LevelUpDeductsTheCostAndAddsOneLevel()
        {
            OpenSelRole();
            // Role 1's level-up from 1 to 2 costs 200 coins, so 1000 becomes 800. The cost label
            // then shows 300 for the next level.
            SaveDataManager.CoinCount = 1000;
            Game.Do("click UI_SelRole_BtnLevel");
            Assert.Equal(800, SaveDataManager.CoinCount);
            Assert.Equal(2, SaveDataManager.getRoleLevel(1));
            Assert.Equal("2", Game.Screen<UI_SelRole>().CurrentLevel.text);
            Assert.Equal("300", Game.Screen<UI_SelRole>().LevelCoin.text);
        }

        [Fact]
        public void LevelUpCostsDiamondsFromLevelTwentyAndStopsAtThirty()
        {
            Game.BeginBehindGate();
            // From level 20 the level-up is paid in diamonds: 25 are taken, 100 becomes 75, and
            // the coins are untouched. At level 30 the level button no longer takes a click, and
            // both the level and the diamonds stay as they are.
            SaveDataManager.setRoleLevel(1, 20);
            SaveDataManager.DiamondCount = 100;
            SaveDataManager.CoinCount = 100000;
            Game.Do("click UI_Menu_SelRole");
            Game.Do("click UI_SelRole_BtnLevel");
            Assert.Equal(75, SaveDataManager.DiamondCount);
            Assert.Equal(100000, SaveDataManager.CoinCount);
            Assert.Equal(21, SaveDataManager.getRoleLevel(1));

            SaveDataManager.setRoleLevel(1, 30);
            Game.Do("click UI_SelRole_Role1");
            Assert.False(UICamera.Click(GameObject.Find("UI_SelRole_BtnLevel")));
            Assert.Equal(30, SaveDataManager.getRoleLevel(1));
            Assert.Equal(75, SaveDataManager.DiamondCount);
        }

        [Fact]
        public void UseSetsTheShownRoleAndReturnsToTheMenu()
        {
            OpenSelRole();
            // Role 2 is made owned after the screen opens. Use makes it current and closes the
            // screen to the menu.
            SaveDataManager.setRoleLevel(2, 1);
            Game.Do("click UI_SelRole_Role2");
            Game.Do("click UI_SelRole_Use");
            Assert.Equal(2, SaveDataManager.CurrentRoleID);
            Assert.False(Game.Showing("UI_SelRole"));
            Assert.True(Game.Showing("UI_Menu"));
        }

        [Fact]
        public void AnOutfitNotOwnedIsBoughtWithDiamondsOnUse()
        {
            OpenSelRole();
            // Clicking the Grace outfit sets RoleClothers to 1. Use then buys it for 50 diamonds,
            // 80 becoming 30, and marks it as owned and worn.
            SaveDataManager.DiamondCount = 80;
            Game.Do("click UI_SelRole_Grace");
            Assert.Equal(1, SaveDataManager.RoleClothers);
            Game.Do("click UI_SelRole_Use");
            Assert.Equal(30, SaveDataManager.DiamondCount);
            Assert.Equal(1, SaveDataManager.IshasGraceClo);
            Assert.Equal(1, UI_SelRole.IsUserClothers);
        }

        [Fact]
        public void FitWithRolesOneAndTwoAtThirtyGrantsRole101ThatUseMakesCurrent()
        {
            Game.BeginBehindGate();
            // Both roles are at 30. Each 8 s wait comes before a click on the fit screen. Fit
            // grants role 101 at level 1 and sets the fit gift status to 1, and Use then makes
            // role 101 current and returns to the menu.
            SaveDataManager.setRoleLevel(1, 30);
            SaveDataManager.setRoleLevel(2, 30);
            Game.Do("click UI_Menu_Fit");
            Assert.True(Game.Showing("UI_SelFit"));
            Game.Do("wait 8");
            Game.Do("click UI_SelRole_Fit");
            Assert.Equal(1, SaveDataManager.getRoleLevel(101));
            Assert.Equal(1, SaveDataManager.Gift_Fit_Status);
            Game.Do("wait 8");
            Game.Do("click UI_SelRole_Use");
            Assert.Equal(101, SaveDataManager.CurrentRoleID);
            Assert.True(Game.Showing("UI_Menu"));
        }

        [Fact]
        public void FitBelowLevelThirtyOffersTheGiftInstead()
        {
            Game.BeginBehindGate();
            // Only role 2 is at 30, so Fit grants nothing and the gift screen opens instead.
            SaveDataManager.setRoleLevel(2, 30);
            Game.Do("click UI_Menu_Fit");
            Game.Do("wait 8");
            Game.Do("click UI_SelRole_Fit");
            Assert.Equal(0, SaveDataManager.getRoleLevel(101));
            Assert.True(Game.Showing("UI_Gift"));
        }

        [Fact]
        public void TouchCoinAndGhostDrugBonusesAreDoubledForTheirRoles()
        {
            Game.BeginBehindGate();
            // Role 3 at level 10 has both bonuses at 2. Role 2 at the same level has a touch-coin
            // bonus of 1, so the doubling belongs to the role, not to the level. The third
            // argument is the number of decimal places compared.
            SaveDataManager.setRoleLevel(3, 10);
            SaveDataManager.CurrentRoleID = 3;
            Assert.Equal(2f, RoleAssetmanager.Instance.GetTouchCoinPro(), 3);
            Assert.Equal(2f, RoleAssetmanager.Instance.GetGhostDrugPro(), 3);
            SaveDataManager.setRoleLevel(2, 10);
            SaveDataManager.CurrentRoleID = 2;
            Assert.Equal(1f, RoleAssetmanager.Instance.GetTouchCoinPro(), 3);
        }
    }
}
