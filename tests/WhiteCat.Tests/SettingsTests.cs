// Settings (quality, music, effects, about), the Tmall link and the exchange code (issue 13).
using System.IO;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    /// <summary>
    /// Drives the settings screen, the About screen, the optional shop link and the exchange-code
    /// screen through scripted clicks. It checks both what the widgets show and the state behind
    /// them: quality level, PlayerPrefs, AudioController flags and SaveDataManager balances. Every
    /// test begins with Game.BeginBehindGate and opens its screen by clicking a menu button,
    /// because the widgets it reads exist only while that screen is shown. Static flags that a test
    /// changes are put back in a finally block so that later tests start from the same state.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Reads the current value of a named UIToggle. GameObject.Find only finds active objects,
        /// so the screen holding the toggle must be open, or the call throws on the null result.
        /// </summary>
        static bool ToggleOn(string name)
        {
            return GameObject.Find(name).GetComponent<UIToggle>().value;
        }

        [Fact]
        public void QualityLowThenHighSetsTheLevelAndKeepsIt()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Set");
            Assert.True(Game.Showing("UI_Quality"));
            // Normal is the checked quality before any click, which is the starting point the
            // later assertions move away from.
            Assert.True(ToggleOn("UI_Quality_Normal"));
            Game.Do("click UI_Quality_Low");
            Assert.Equal(RuntimeGlobalValue.QualityLevel.Low, RuntimeGlobalValue.QALevel);
            // The default of -1 tells "never written" apart from a stored 0, so this proves Low
            // was saved rather than left unset.
            Assert.Equal(0, PlayerPrefs.GetInt("Key_QualityLevel", -1));
            Game.Do("click UI_Quality_High");
            Assert.Equal(2, PlayerPrefs.GetInt("Key_QualityLevel", -1));
            Game.Do("click CloseButton");
            Assert.False(Game.Showing("UI_Quality"));

            // Reopening builds the toggles from the saved level, so High checked and Low unchecked
            // shows the choice outlived closing the screen.
            Game.Do("click UI_Menu_Set");
            Assert.True(ToggleOn("UI_Quality_High"));
            Assert.False(ToggleOn("UI_Quality_Low"));
        }

        [Fact]
        public void MusicAndEffectTogglesShowAndSwitchTheSound()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Set");
            Assert.True(ToggleOn("UI_Quality_Music"));
            Assert.True(ToggleOn("UI_Quality_MusicEffect"));

            // One click turns music off and a second turns it back on; the toggle and
            // AudioController's flag must change together.
            Game.Do("click UI_Quality_Music");
            Assert.False(AudioController.Instance.IsPlayBackAudio);
            Assert.False(ToggleOn("UI_Quality_Music"));
            Game.Do("click UI_Quality_Music");
            Assert.True(AudioController.Instance.IsPlayBackAudio);

            Game.Do("click UI_Quality_MusicEffect");
            Assert.False(AudioController.Instance.IsPlayPlayerAudio);
            // The call has no assertion, so the test only requires that it returns without
            // throwing while effects are off.
            AudioController.Instance.Play(GameCommon.SoundID.EatCoin); // no player yet: no player source
            Game.Do("click CloseButton");
            Game.Do("click UI_Menu_Set");
            // After reopening, music is still on and effects are still off, so each toggle is
            // restored on its own.
            Assert.True(ToggleOn("UI_Quality_Music"));
            Assert.False(ToggleOn("UI_Quality_MusicEffect"));
        }

        [Fact]
        public void AboutShowsTheCompanyAndGoesBackToSettings()
        {
            Game.BeginBehindGate();
            Game.Do("click UI_Menu_Set");
            // About replaces the settings screen rather than opening over it, so settings is no
            // longer showing.
            Game.Do("click UI_Quality_AboutGame");
            Assert.False(Game.Showing("UI_Quality"));
            Assert.Equal(JavaCommunication.CompanyName, Game.Screen<UI_AboutGame>()._name.text);
            // The close button's name is used exactly as it appears in the scene; closing About
            // brings the settings screen back.
            Game.Do("click AbountCloseBtn");
            Assert.False(Game.Showing("UI_AboutGame"));
            Assert.True(Game.Showing("UI_Quality"));
        }

        [Fact]
        public void TmallLinkShowsOnlyWhenEnabledAndOpensTheShop()
        {
            Game.BeginBehindGate();
            // With the flag at its starting value, the link is not in the scene and Find returns
            // null.
            Assert.Null(GameObject.Find("UI_Menu_Tmall"));
            // The flag is set before UI_Set is shown again so the newly shown screen can include
            // the link, and the outer finally resets it to 0 for later tests.
            JavaCommunication.TmallEnable = 1;
            try
            {
                UIManager.Instance.ShowUI("UI_Set", null);
                StringWriter output = new StringWriter();
                TextWriter stdout = System.Console.Out;
                // Opening the shop is visible only as an "OpenURL: http" line on the console, so
                // stdout is captured. The inner finally restores it even if the click throws.
                System.Console.SetOut(output);
                try { Game.Do("click UI_Menu_Tmall"); }
                finally { System.Console.SetOut(stdout); }
                Assert.Contains("OpenURL: http", output.ToString());
            }
            finally { JavaCommunication.TmallEnable = 0; }
        }

        /// <summary>
        /// Focuses the input field first, as a player would, then types the code and submits it.
        /// </summary>
        static void Exchange(string code)
        {
            Game.Do("click InputBorder");
            Game.Do("type InputBorder " + code);
            Game.Do("click ExchangeButton");
        }

        [Fact]
        public void ExchangeCodeOfPattern2GrantsOnceAndASecondIsRefused()
        {
            Game.BeginBehindGate();
            int diamonds = SaveDataManager.DiamondCount, coins = SaveDataManager.CoinCount;
            Game.Do("click UI_Menu_LiBao2");
            // This 16-character lowercase code grants 18 diamonds and 1888 coins and sets
            // IsExchanged to 1.
            Exchange("a12bcd3e4f56gh7i");
            Assert.Equal(diamonds + 18, SaveDataManager.DiamondCount);
            Assert.Equal(coins + 1888, SaveDataManager.CoinCount);
            Assert.Equal(1, SaveDataManager.IsExchanged);

            // A different valid code is refused once one has been used: the diamonds stay at +18
            // and the alert explains why.
            Exchange("B34CDE5F6G78HI9J");
            Assert.Equal(diamonds + 18, SaveDataManager.DiamondCount);
            Assert.Equal("您已使用过兑换码!", Game.Screen<UI_ExChangeCode>().exAlertLabel.text);

            // Closing and reopening the screen does not reset the refusal, because the used flag
            // is saved, so the coins stay at +1888.
            Game.Do("click CloseButton");
            Game.Do("click UI_Menu_LiBao2");
            Exchange("B34CDE5F6G78HI9J");
            Assert.Equal(coins + 1888, SaveDataManager.CoinCount);
        }

        [Fact]
        public void EmptyOrShortCodeGrantsNothingAndShowsTheAlert()
        {
            Game.BeginBehindGate();
            int diamonds = SaveDataManager.DiamondCount, coins = SaveDataManager.CoinCount;
            Game.Do("click UI_Menu_LiBao2");
            Game.Do("click InputBorder");
            // Submitting with nothing typed is treated as a wrong code.
            Game.Do("click ExchangeButton");
            Assert.Equal("兑换码错误,请重新输入!", Game.Screen<UI_ExChangeCode>().exAlertLabel.text);
            // Fifteen characters, one fewer than the accepted codes, gives the same alert.
            Exchange("A12BCD3E4F56GH7");
            Assert.Equal("兑换码错误,请重新输入!", Game.Screen<UI_ExChangeCode>().exAlertLabel.text);
            Assert.Equal(diamonds, SaveDataManager.DiamondCount);
            Assert.Equal(coins, SaveDataManager.CoinCount);
            // IsExchanged stays 0, so rejected attempts do not use up the single exchange.
            Assert.Equal(0, SaveDataManager.IsExchanged);
        }
    }
}
