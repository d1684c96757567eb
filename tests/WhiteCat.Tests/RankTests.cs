// The rank list and the rank result (issue 22): the Rank table's bots plus the player at the place of the
// HighScore, the bots' daily scores kept in PlayerPrefs, and the result screen after a rank rise.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class RankTests
    {
        /// <summary>
        /// The player name "me" is what MyRow looks for, and the high score decides the player's
        /// place in the list.
        /// </summary>
        static void Begin(int highScore)
        {
            Game.BeginBehindGate();
            SaveDataManager.EndLessModePlayerName = "me";
            SaveDataManager.HighScore = highScore;
        }

        static Transform Rows()
        {
            // The list's rows are the children of the scroll content's area transform, in display
            // order.
            return Game.Screen<UI_Rank>().scrollContent.area.transform;
        }

        static string Text(Transform row, string child)
        {
            return row.Find(child).GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Returns the index of the first active row whose Name child is active and reads "me", or
        /// -1 if there is none. Rows whose Name child is hidden are skipped.
        /// </summary>
        static int MyRow()
        {
            for (int i = 0; i < Rows().childCount; i++)
                if (Rows().GetChild(i).gameObject.activeSelf && Rows().GetChild(i).Find("Name").gameObject.activeSelf && Text(Rows().GetChild(i), "Name") == "me")
                    return i;
            return -1;
        }

        /// <summary>
        /// Collects the Score text of the first ten rows. In the tests that call it, the player
        /// ranks below tenth, so all ten rows are bots.
        /// </summary>
        static List<string> BotScores()
        {
            List<string> scores = new List<string>();
            for (int i = 0; i < 10; i++)
                scores.Add(Text(Rows().GetChild(i), "Score"));
            return scores;
        }

        /// <summary>
        /// Closes the rank screen and opens it again from the menu, so the list is built anew from
        /// the saved state.
        /// </summary>
        static void Reopen()
        {
            Game.Do("click ReturnButton");
            Assert.False(Game.Showing("UI_Rank"));
            Game.Do("click UI_Menu_Rank");
            Assert.True(Game.Showing("UI_Rank"));
        }

        [Fact]
        public void ListHoldsTheBotsAndThePlayerAtTheHighScorePlace()
        {
            Begin(50500);
            Game.Do("click UI_Menu_Rank");
            Assert.True(Game.Showing("UI_Rank"));
            // the top 100 of the 104 bots and the player, with "..." rows after the 10th and the 50th
            Assert.Equal(102, Rows().childCount);
            Assert.True(Rows().GetChild(10).Find("Points").gameObject.activeSelf);
            Assert.True(Rows().GetChild(51).Find("Points").gameObject.activeSelf);
            Assert.Equal("玩家001", Text(Rows().GetChild(0), "Name"));
            Assert.Equal("1", Text(Rows().GetChild(0), "Rank"));
            // bots 1..54 score at least 51000, bot 55 at most 50199
            int me = MyRow();
            // 54 bots rank above 50500, so the player is 55th. The scroll content's index equals
            // the player's row, so the list opens on it.
            Assert.Equal("55", Text(Rows().GetChild(me), "Rank"));
            Assert.Equal("50500", Text(Rows().GetChild(me), "Score"));
            Assert.Equal(me, Game.Screen<UI_Rank>().scrollContent.index);

            // With a high score of 80500 the player rises to 25th. The index is then reset to 0 so
            // that ButtonMe must scroll back to the player's row.
            SaveDataManager.HighScore = 80500;
            Reopen();
            Assert.Equal("25", Text(Rows().GetChild(MyRow()), "Rank"));
            Game.Screen<UI_Rank>().scrollContent.index = 0;
            Game.Do("click ButtonMe");
            Assert.Equal(MyRow(), Game.Screen<UI_Rank>().scrollContent.index);
        }

        [Fact]
        public void PlayerOutsideTheTop100ShowsBelowAGapAmongSimilarPlayers()
        {
            // With a score of 0 all 104 bots rank above the player, who is 105th. A gap row at
            // index 102 follows the top 100 and the two earlier gaps, and the player's row comes
            // after it.
            Begin(0);
            Game.Do("click UI_Menu_Rank");
            int me = MyRow();
            Assert.Equal("105", Text(Rows().GetChild(me), "Rank"));
            Assert.True(Rows().GetChild(102).Find("Points").gameObject.activeSelf);
            Assert.True(me > 102);
        }

        [Fact]
        public void BotScoresStayTheSameDayAndMoveTheNextDay()
        {
            Begin(50500);
            Game.Do("click UI_Menu_Rank");
            List<string> first = BotScores();
            Reopen();
            Assert.Equal(first, BotScores());
            // The first saved bot entry starts with "1_1_"; the test checks nothing more of the
            // stored layout.
            Assert.StartsWith("1_1_", PlayerPrefs.GetString("Rank_List0"));

            // the day the board was made is kept; a day earlier means the board is a day old
            SaveDataManager.DateDay = SaveDataManager.DateDay - 1;
            Reopen();
            Assert.NotEqual(first, BotScores());
            List<string> second = BotScores();
            Reopen();
            Assert.Equal(second, BotScores());
        }

        [Fact]
        public void RuleOpensAndOkClosesIt()
        {
            Begin(0);
            Game.Do("click UI_Menu_Rank");
            Game.Do("click ButtonRule");
            Assert.True(Game.Showing("UI_Rank_Rule"));
            Game.Do("click ButtonOk");
            Assert.False(Game.Showing("UI_Rank_Rule"));
            Assert.True(Game.Showing("UI_Rank"));
        }

        /// <summary>
        /// Shows a won coin arena result with GuideProgress at 0 and a balance built from the
        /// current high score, then waits half a second and confirms it with Yes.
        /// </summary>
        static void ShowWonArenaResult()
        {
            SaveDataManager.GuideProgress = 0;
            SaveDataManager.ArenaType = "Coin";
            SaveDataManager.ArenaEntranceID = 1;
            SaveDataManager.ArenaResult = 1;
            int score = SaveDataManager.HighScore;
            UIManager.Instance.ShowUI("UI_ArenaResult", ArenaTests.Balance(score));
            Game.Do("wait 0.5");
            Game.Do("click UI_ArenaResult_YesBtn");
        }

        [Fact]
        public void ResultAfterARankRiseCountsUpThenShowsGoAndSavesTheRank()
        {
            Begin(50500);
            ShowWonArenaResult();
            Assert.True(Game.Showing("UI_Rank_Result"));
            Assert.Null(GameObject.Find("1_Button_Go"));
            // The rank counts up on screen, and the Go button only appears after the 5 s wait. The
            // No label then reads 55, the rise label carries 50, and Go saves 55 as
            // HistoryHighestRank.
            Game.Do("wait 5");
            Assert.NotNull(GameObject.Find("1_Button_Go"));
            Assert.Equal("55", Game.Screen<UI_Rank_Result>().transform.Find("No/Label").GetComponent<UILabel>().text);
            Assert.Equal("名次上升50名", Game.Screen<UI_Rank_Result>().transform.Find("RankUp/Label").GetComponent<UILabel>().text);
            Game.Do("click 1_Button_Go");
            Assert.False(Game.Showing("UI_Rank_Result"));
            Assert.True(Game.Showing("UI_Menu"));
            Assert.Equal(55, SaveDataManager.HistoryHighestRank);

            // the same place again is no rise: the result goes straight back to the menu
            ShowWonArenaResult();
            Assert.False(Game.Showing("UI_Rank_Result"));
            Assert.True(Game.Showing("UI_Menu"));
        }
    }
}
