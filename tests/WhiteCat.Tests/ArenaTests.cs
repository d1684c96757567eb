// The arena (issue 21): the entry fee or the top-up prompt, the match screen that starts the run, and the
// result screen that pays the prize of a won entry.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class ArenaTests
    {
        /// <summary>
        /// Every test starts from here, so each begins with the arena screen showing. The assertion
        /// fails at once if the menu click did not open it.
        /// </summary>
        static void OpenArena()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Arena");
            Assert.True(Game.Showing("UI_Arena"));
        }

        /// <summary>
        /// Builds the score dictionary the result screen is opened with: the given score as both
        /// the final and the high score, a meter of 100 and no gold coins.
        /// </summary>
        internal static Dictionary<string, int> Balance(int score)
        {
            return new Dictionary<string, int> { { "finalScore", score }, { "finalMeter", 100 }, { "highScore", score }, { "goldCoin", 0 } };
        }

        [Fact]
        public void CoinEntryTakesTheFeeAndStartsTheArenaRunAfterTheMatchScreen()
        {
            OpenArena();
            // Coin entry 2 takes 1000 of these 1500 coins, leaving the 500 checked below, and
            // opens the match screen in place of the arena.
            SaveDataManager.CoinCount = 1500;
            Game.Do("click UI_Arena_Entrance_Coin2");
            Assert.Equal(500, SaveDataManager.CoinCount);
            Assert.False(Game.Showing("UI_Arena"));
            Assert.True(Game.Showing("UI_ArenaVS"));
            Assert.Equal("Coin", SaveDataManager.ArenaType);
            Assert.Equal(2, SaveDataManager.ArenaEntranceID);
            Assert.Equal("1600萌萌贝", Game.Screen<UI_ArenaVS>()._PrizeContentLabel.text);
            // The opponent named on the match screen must be one of the players listed in the
            // ArenaPlayerList data.
            Assert.Contains(GameCommon.DataFileManager.Instance.GetData<GameCommon.ArenaPlayer>("ArenaPlayerList"), p => p.PlayerName == SaveDataManager.ArenaPlayerName);
            Assert.Equal(SaveDataManager.ArenaPlayerName, Game.Screen<UI_ArenaVS>()._RightUserLabel.text);
            // every command runs half a second more: 2.5 s after the click, then 3.5 s
            Game.Do("wait 1.5");
            // The run has not begun at this check but has by the next one, which pins the
            // hand-over between those two times.
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Game.Do("wait 0.5");
            // RunReady builds the run and hands on to the endless mode at once
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            Assert.Equal((long)GameState.RunReady, GameFlow.Instance.GetLastState());
            Assert.False(Game.Showing("UI_ArenaVS"));
            // A started run sets the arena tag to 1 and clears the revive count. The failed entry
            // test below expects the tag to stay 0.
            Assert.Equal(1, SaveDataManager.GameArenaTag);
            Assert.Equal(0, SaveDataManager.ArenaReviveTimes);
        }

        [Fact]
        public void EntryWithTooFewCoinsOrDiamondsOpensThePromptAndTakesNothing()
        {
            OpenArena();
            // Both amounts fall short of the fees of coin entry 3 and diamond entry 2, so each
            // click opens the top-up prompt.
            SaveDataManager.CoinCount = 2999;
            SaveDataManager.DiamondCount = 49;
            Game.Do("click UI_Arena_Entrance_Coin3");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            // The prompt is closed first, so the next assertion sees a prompt opened by the
            // diamond click.
            Game.Do("click UI_BuyPrompt_ReturnBtn");
            Game.Do("click UI_Arena_Entrance_Diamond2");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(2999, SaveDataManager.CoinCount);
            Assert.Equal(49, SaveDataManager.DiamondCount);
            Assert.False(Game.Showing("UI_ArenaVS"));
            Assert.Equal(0, SaveDataManager.GameArenaTag);
        }

        [Fact]
        public void DiamondEntryTakesItsFee()
        {
            OpenArena();
            // Diamond entry 3 takes 100 of the 120 diamonds, leaving 20, and shows a prize of 150.
            SaveDataManager.DiamondCount = 120;
            Game.Do("click UI_Arena_Entrance_Diamond3");
            Assert.Equal(20, SaveDataManager.DiamondCount);
            Assert.Equal("Diamond", SaveDataManager.ArenaType);
            Assert.Equal("150凤凰石", Game.Screen<UI_ArenaVS>()._PrizeContentLabel.text);
        }

        [Fact]
        public void WonEntryTwoPaysItsPrizeOnceAtTheRunsEndAndGoesBackToTheMenu()
        {
            OpenArena();
            // This is exactly the 1000-coin fee of entry 2, so the balance drops to 0 and ends at
            // the 1600 prize alone.
            SaveDataManager.CoinCount = 1000;
            Game.Do("click UI_Arena_Entrance_Coin2");
            // The win is set before the run ends, so the result screen opened at the end reports a
            // win.
            SaveDataManager.ArenaResult = 1;
            // With the half second added to each command, this lands 4 s after the click, past the
            // 3.5 s hand-over seen in the first test.
            Game.Do("wait 3");
            // the run ends as a death without revive ends it
            ((G_RunEndState)GameFlow.Instance.GetState((long)GameState.RunEnd)).showReward = true;
            GameFlow.Instance.SetState((long)GameState.RunEnd);
            Game.Do("wait 0.5");
            Assert.True(Game.Showing("UI_ArenaResult"));
            UI_ArenaResult result = Game.Screen<UI_ArenaResult>();
            Assert.True(result._WinResult.gameObject.activeSelf);
            Assert.False(result._LoseResult.gameObject.activeSelf);
            Assert.Equal("1600", result._PrizeNum.text);
            // The prize has been paid by the time the result screen shows. The same balance after
            // the Yes click below proves it is not paid again.
            Assert.Equal(1600, SaveDataManager.CoinCount);
            Game.Do("click UI_ArenaResult_YesBtn");
            Assert.False(Game.Showing("UI_ArenaResult"));
            Assert.True(Game.Showing("UI_Menu"));
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Assert.Equal(1600, SaveDataManager.CoinCount);
        }

        [Fact]
        public void ArenaRevivesCostTwentyThenFortyDiamonds()
        {
            OpenArena();
            SaveDataManager.FirstDead = 1;
            SaveDataManager.CoinCount = 100;
            SaveDataManager.DiamondCount = 70;
            // The 100 coins cover entry 1, so the run starts and the diamonds stay at 70 for the
            // revives.
            Game.Do("click UI_Arena_Entrance_Coin1");
            Game.Do("wait 3");
            PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
            // Each death opens the revive prompt within 2 s. Its text must carry this price with
            // the diamond currency label, and Yes must return the player to running within 2.5 s.
            foreach (int price in new[] { 20, 40 })
            {
                pb.Dead();
                EngineHost.Run(2f);
                Assert.Contains(price + "凤凰石", Game.Screen<UI_TipFrame>().Content.text);
                RunTests.ClickIn<UI_TipFrame>("UI_TipFrame_BtnYes");
                EngineHost.Run(2.5f);
                Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
            }
            // 70 less 20 and 40 leaves 10, and both revives were counted.
            Assert.Equal(10, SaveDataManager.DiamondCount);
            Assert.Equal(2, SaveDataManager.ArenaReviveTimes);
        }

        [Fact]
        public void LostEntryPaysNothing()
        {
            OpenArena();
            // The arena result is set directly, without a run, so only the result screen's payout
            // is tested.
            SaveDataManager.ArenaType = "Diamond";
            SaveDataManager.ArenaEntranceID = 3;
            SaveDataManager.ArenaResult = 0;
            int diamonds = SaveDataManager.DiamondCount;
            UIManager.Instance.ShowUI("UI_ArenaResult", Balance(300));
            Assert.True(Game.Screen<UI_ArenaResult>()._LoseResult.gameObject.activeSelf);
            Assert.Equal("0", Game.Screen<UI_ArenaResult>()._PrizeNum.text);
            // The diamond balance read before the screen opened must be unchanged.
            Assert.Equal(diamonds, SaveDataManager.DiamondCount);
        }

        [Fact]
        public void RuleScreenOpensAndClosesAndReturnClosesTheArena()
        {
            OpenArena();
            // The rule screen opens over the arena and its own return button closes it. Then the
            // arena's return button closes the arena.
            Game.Do("click UI_Arena_RuleButton");
            Assert.True(Game.Showing("UI_ArenaRule"));
            Game.Do("click UI_ArenaRule_ReturnButton");
            Assert.False(Game.Showing("UI_ArenaRule"));
            Game.Do("click UI_Arena_ReturnButton");
            Assert.False(Game.Showing("UI_Arena"));
        }
    }
}
