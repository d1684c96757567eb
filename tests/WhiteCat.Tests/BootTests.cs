/*
 * Drives a first start through the Game helpers. Boot starts the intro cartoon, taps move it on,
 * the loading screen fills, and a last tap reaches the gate. BeginBehindGate then sets up the
 * menu. Each test begins from its own empty save. Simulated time moves through EngineHost.Run, so
 * every wait is a count of seconds passed to it. A loop bound turns a screen that never changes
 * into a failed assert instead of a hang.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class BootTests
    {
        [Fact]
        public void FreshSaveShowsTheCartoonThenTheLoadingAndStopsAtTheGate()
        {
            Game.Boot();
            List<string> log = new List<string>();
            // The callback is registered before the first Run so that lines logged during loading
            // and at the gate are kept. The last assert depends on that log.
            Application.RegisterLogCallback((condition, stack, type) => log.Add(condition));
            EngineHost.Run(1f);
            Assert.True(Game.Showing("UI_Cartoon"));

            // Quick taps with no time between them must still close the cartoon within 30 tries.
            for (int i = 0; i < 30 && Game.Showing("UI_Cartoon"); i++)
                Game.Do("tap");
            Assert.False(Game.Showing("UI_Cartoon"));
            // A fresh save counts as a first game once the cartoon has closed.
            Assert.Equal(1, SaveDataManager.IsFirstGame);

            UI_LoadingStart loading = null;
            // The loop polls up to 60 simulated seconds. The loading screen may not exist yet, so
            // loading stays null until Screen finds it. The loop stops as soon as the bar reads 1.
            for (int i = 0; i < 60 && (loading == null || loading.LoadingBar.value < 1f); i++)
            {
                EngineHost.Run(1f);
                loading = Game.Screen<UI_LoadingStart>();
            }
            Assert.True(loading.IsShowing);
            Assert.Equal(1f, loading.LoadingBar.value);
            // The start prompt is checked only once the bar is full.
            Assert.True(loading.TouchStart.activeSelf);

            Game.Do("tap");
            Assert.False(Game.Showing("UI_LoadingStart"));
            // The gate refuses, so no menu is ever created, and the log has to contain "Illegal
            // Signature".
            Assert.Null(Game.Screen<UI_Menu>());
            Assert.Contains(log, l => l.Contains("Illegal Signature"));
        }

        [Fact]
        public void SlowTapsAlsoFinishTheCartoon()
        {
            Game.Boot();
            EngineHost.Run(1f);
            Game.Do("tap");
            // Five idle seconds let the first picture play out before the second tap.
            EngineHost.Run(5f);
            Game.Do("tap");
            // the first picture played out, so this tap fades the second in rather than showing it at once
            Assert.InRange(Game.Screen<UI_Cartoon>().Cartoons[0].transform.GetChild(1).GetComponent<UISprite>().alpha, 0.1f, 0.9f);
            // Each tap is followed by five seconds, so every picture plays out before the next
            // tap. The slow path must also reach the loading screen.
            for (int i = 0; i < 30 && Game.Showing("UI_Cartoon"); i++)
            {
                Game.Do("tap");
                EngineHost.Run(5f);
            }
            Assert.False(Game.Showing("UI_Cartoon"));
            Assert.True(Game.Showing("UI_LoadingStart"));
        }

        [Fact]
        public void BehindTheGateTheMenuShowsWithRoleOneAndTheDailyLogin()
        {
            // BeginBehindGate opens the menu together with the daily login and the set panel. The
            // coin label has to show the saved coin count.
            Game.BeginBehindGate();
            Assert.True(Game.Showing("UI_Menu"));
            Assert.Equal(1, SaveDataManager.getRoleLevel(1));
            Assert.True(Game.Showing("UI_DailyLogIn"));
            Assert.True(Game.Showing("UI_Set"));
            Assert.Equal(SaveDataManager.CoinCount.ToString(), Game.Screen<UI_Coin>().CoinCount.text);
        }

        [Fact]
        public void TipFrameAnswersItsCallbackOrClosesItself()
        {
            Game.BeginBehindGate();
            bool? answer = null;
            // With a callback, the No button answers false through it.
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败", b => answer = b);
            Assert.Equal("充值失败", Game.Screen<UI_TipFrame_Alone>().Content.text);
            Game.Do("click UI_TipFrame_BtnNo");
            Assert.False(answer);

            // Without a callback, Yes only closes the frame.
            UI_TipFrame_Alone.ShowTip("充值提示", "购买成功 !");
            Game.Do("click UI_TipFrame_BtnYes");
            Assert.False(Game.Showing("UI_TipFrame_Alone"));

            // without a callback the tip frame is unloaded, so its button is back on the next show
            UI_TipFrame.ShowTip("温馨提示", "解锁成功");
            Game.Do("click UI_TipFrame_BtnYes");
            Assert.Null(Game.Screen<UI_TipFrame>());
            UI_TipFrame.ShowTip("温馨提示", "解锁成功");
            Assert.True(GameObject.Find("UI_TipFrame_BtnYes").activeInHierarchy);
        }
    }
}
