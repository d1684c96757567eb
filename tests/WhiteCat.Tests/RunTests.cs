// Starting a run (issue 17) and what happens in it (issue 18): the name prompt, the ready screen with its
// props, Go, pickups and traps, pause, death and revive, the results. Scenes are not written, so a run
// stops at its first scene load; the tests then take the run on as the game's own re-entry does.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class RunTests
    {
        [Fact]
        public void NoNameAsksForOneThenOpensTheReadyScreenWithOneRowPerProp()
        {
            Game.BeginBehindGate();
            SaveDataManager.EndLessModePlayerName = "";
            Game.Do("click UI_Menu_StartButton");
            Assert.True(Game.Showing("UI_Name"));
            Game.Do("type Input Tester");
            Game.Do("click ButtonOk");
            Assert.Equal("Tester", SaveDataManager.EndLessModePlayerName);
            Assert.False(Game.Showing("UI_Name"));
            Assert.True(Game.Showing("UI_Ready"));
            Assert.Equal(6, GameObject.FindGameObjectWithTag("UI_ReadyGrid").transform.childCount);
        }

        static void Buy(string prop)
        {
            Assert.True(UICamera.Click(GameObject.Find(prop).transform.Find("UI_Ready_Buy").gameObject));
            EngineHost.Run(0.5f);
        }

        [Fact]
        public void BuyingAShieldPaysItsPriceOrAsksForATopUp()
        {
            Game.BeginBehindGate();
            SaveDataManager.CoinCount = 1500;
            Game.Do("click UI_Menu_StartButton");
            Buy("ProtectionPro");
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(500, SaveDataManager.CoinCount);
            Assert.Equal("X 1", GameObject.Find("ProtectionPro/ProCount").GetComponent<UILabel>().text);
            Buy("ProtectionPro");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(500, SaveDataManager.CoinCount);
        }

        [Fact]
        public void APurchaseCompletedAfterATopUpGivesThatPropOnly()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_StartButton");
            Buy("MagentPro");
            Buy("ProtectionPro");
            Game.Do("click UI_BuyPrompt_BuyBtn");
            Game.AnswerPaid();
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(0, SaveDataManager.MagentProoCount);
            Assert.Equal(120000 - 1000, SaveDataManager.CoinCount);
        }

        [Fact]
        public void GoCreatesThePlayerWithItsPetAndStartsTheEndlessRun()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_StartButton");
            Game.Do("click UI_Ready_Go");
            GameObject player = GameFlow.Instance.LocalPlayerObj;
            Assert.NotNull(player.GetComponent("P" + SaveDataManager.CurrentRoleID + "_Behaviour"));
            PlayerBehaviour pb = player.GetComponent<PlayerBehaviour>();
            Assert.NotNull(pb.FollowPets[SaveDataManager.CurrentChoseButton - 1]);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            System.Console.WriteLine("CHOSE " + SaveDataManager.CurrentChoseButton + " pet " + SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton));
        }
    }
}
