// Mounts (issue 16): from the menu's UI_Menu_Zuoji, previewing the balloon and the dragon, unlocking the
// dragon with the currency MountList gives it (100 diamonds) and riding the chosen mount.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class MountTests
    {
        /// <summary>
        /// Shared start for every mount test: it begins the game with Game.BeginBehindGate, opens
        /// the rides screen from the menu's mount button and asserts the screen is up, so each test
        /// starts on that screen.
        /// </summary>
        static void OpenRides()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Zuoji");
            Assert.True(Game.Showing("UI_Rides"));
        }

        [Fact]
        public void UnlockDragonDeductsItsDiamondsAndUseRidesItAcrossARestart()
        {
            OpenRides();
            // The balance is set after the screen opens but before the dragon is clicked, and the
            // progress label then reads held over price: 150 held against a price of 100 gives
            // "150/100".
            SaveDataManager.DiamondCount = 150;
            Game.Do("click Dragon");
            Assert.Equal("150/100", Game.Screen<UI_Rides>().UnlockProgress.text);
            Game.Do("click UnLockButton");
            // 150 - 100 leaves 50 diamonds. Mount ID 2 is the dragon, and the screen marks it
            // through the second entry of RideButtons, index 1, once it is used.
            Assert.Equal(50, SaveDataManager.DiamondCount);
            Assert.True(MountAssetManager.Instance.IsUnlocked(2));
            Assert.Equal("已解锁", Game.Screen<UI_Rides>().IsUnlock.text);
            Assert.True(Game.Showing("UI_TipFrame"));
            Game.Do("click UseButton");
            Assert.Equal(2, SaveDataManager.CurrentRideID);
            Assert.True(Game.Screen<UI_Rides>().RideButtons[1].transform.Find("CurrentSel").gameObject.activeSelf);
            Game.Do("click ReturnButton");
            Assert.False(Game.Showing("UI_Rides"));
            Assert.True(Game.Showing("UI_Menu"));

            // The engine is rebuilt over the same persistent data path and runs for a second. The
            // unlock, the current ride and the balance must then come back from what was saved,
            // not from objects still in memory.
            EngineHost.Reset(Application.persistentDataPath);
            Program.BuildScene();
            EngineHost.Run(1f);
            Assert.True(MountAssetManager.Instance.IsUnlocked(2));
            Assert.Equal(2, SaveDataManager.CurrentRideID);
            Assert.Equal(50, SaveDataManager.DiamondCount);
        }

        [Fact]
        public void UseALockedMountLeavesTheRideAndShowsTheTip()
        {
            OpenRides();
            Game.Do("click Dragon");
            Game.Do("click UseButton");
            // Ride ID 1 stays current because the dragon is still locked; a tip frame opens
            // instead of the ride changing.
            Assert.Equal(1, SaveDataManager.CurrentRideID);
            Assert.True(Game.Showing("UI_TipFrame"));
        }

        [Fact]
        public void UnlockShortOpensThePromptAndKeepsTheMountLocked()
        {
            OpenRides();
            // 99 diamonds is one short of the dragon's 100, so the unlock opens the buy prompt and
            // leaves both the balance and the lock as they were.
            SaveDataManager.DiamondCount = 99;
            Game.Do("click Dragon");
            Game.Do("click UnLockButton");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(99, SaveDataManager.DiamondCount);
            Assert.False(MountAssetManager.Instance.IsUnlocked(2));
        }

        [Fact]
        public void PetChipUnlockNeedsTheChipsCollected()
        {
            OpenRides();
            // Row 1 of the shared MountList data is the dragon, and its unlock type is switched to
            // pet chips in place. The finally block must restore Diamond, or later tests that read
            // the same loaded data would find a chip unlock.
            GameCommon.MountData dragon = GameCommon.DataFileManager.Instance.GetData<GameCommon.MountData>("MountList")[1];
            dragon.MountUnlock = GameCommon.MountData.eMountUnlockType.Petchip;
            try
            {
                // 99 collected chips leave the dragon locked and 100 unlock it, so the test pins
                // the chip threshold at exactly 100.
                SaveDataManager.CollectPetchip = 99;
                MountAssetManager.Instance.UnlockEntry(2);
                Assert.False(MountAssetManager.Instance.IsUnlocked(2));
                SaveDataManager.CollectPetchip = 100;
                MountAssetManager.Instance.UnlockEntry(2);
                Assert.True(MountAssetManager.Instance.IsUnlocked(2));
            }
            finally
            {
                dragon.MountUnlock = GameCommon.MountData.eMountUnlockType.Diamond;
            }
        }
    }
}
