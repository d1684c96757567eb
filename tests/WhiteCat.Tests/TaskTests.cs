// Tasks and achievements (issue 23): progress counted through GlobalEvent, the daily reroll on a new day,
// and the rewards claimed on the task screen's items.
using System;
using GameCommon;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    /// <summary>
    /// Tests daily tasks, main tasks and achievements. Progress is reported through GlobalEvent and
    /// read back from TaskAssetManager, AchieveAssetManager and the task screen's items, and
    /// rewards are claimed by clicking each item's own button. As these asserts show, a daily's
    /// progress is a fraction below 1, exactly 1 when finished but unclaimed, and 2 once claimed.
    /// GameFlow.GetLogDate compares LastLoginDate with today and rerolls the dailies when a new day
    /// has started.
    /// </summary>
    public class TaskTests
    {
        /// <summary>
        /// The grid holding the task items; the task screen must be open.
        /// </summary>
        static Transform TaskList()
        {
            return Game.Screen<UI_TaskAndAchieve>().listGrid.transform;
        }

        /// <summary>
        /// Items are named after their task ID, so the ID string finds the matching row.
        /// </summary>
        static UI_Task_TaskItem Item(string taskId)
        {
            return TaskList().Find(taskId).GetComponent<UI_Task_TaskItem>();
        }

        // the task and achievement items share their buttons' names: a click goes to the one of that item
        static void Click(Component item, string button)
        {
            // The assertion requires that the click landed on the button; running the engine for
            // half a second lets the item refresh before the caller checks it.
            Assert.True(UICamera.Click(item.transform.Find(button).gameObject));
            EngineHost.Run(0.5f);
        }

        /// <summary>
        /// Returns the first of the four daily slots whose condition counts jumps, or -1 when none
        /// does.
        /// </summary>
        static int JumpDaily()
        {
            for (int i = 0; i < 4; i++)
                if (TaskAssetManager.Instance.LoadDailyTaskByID(TaskAssetManager.Instance.GetDailyNo(i)).Condition.ContainsKey(TaskData.eTaskConditionType.JumpTimes))
                    return i;
            return -1;
        }

        /// <summary>
        /// Checks that the screen is really closed before clicking the menu again, so the list is
        /// rebuilt rather than reused.
        /// </summary>
        static void Reopen()
        {
            Game.Do("click CloseButton");
            Assert.False(Game.Showing("UI_TaskAndAchieve"));
            Game.Do("click UI_Menu_Task");
        }

        [Fact]
        public void JumpsRaiseTheJumpDailyAndFinishItAtItsTargetThenItsRewardIsClaimed()
        {
            Game.BeginBehindGate();
            // the day's four dailies are one of each group of three, so a jump task is among them
            int slot = JumpDaily();
            TaskData task = TaskAssetManager.Instance.LoadDailyTaskByID(TaskAssetManager.Instance.GetDailyNo(slot));
            int target = task.Condition[TaskData.eTaskConditionType.JumpTimes];
            // Reports one jump fewer than the target. For a target of 10 that is 9 jumps, giving
            // progress 0.9, compared to four decimals.
            for (int i = 1; i < target; i++)
                GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 1);
            Assert.Equal((target - 1f) / target, TaskAssetManager.Instance.GetDailyProgress(slot), 4);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 1);
            // The last jump reaches the target, which gives progress exactly 1: finished but not
            // yet claimed.
            Assert.Equal(1f, TaskAssetManager.Instance.GetDailyProgress(slot));

            Game.Do("click UI_Menu_Task");
            UI_Task_TaskItem item = Item(task.ID.ToString());
            Assert.Equal(task.Name, item.ShowName.text);
            Assert.True(item.CanRec.gameObject.activeSelf);
            int coins = SaveDataManager.CoinCount, magnets = SaveDataManager.MagentProoCount, shields = SaveDataManager.ProtectionProCount;
            Click(item, "RewardButton");
            // RewardID counts from 1, so it is shifted to index the list. Item 4 adds magnets,
            // item 2 adds shields, and any other item adds neither.
            RewardData reward = DataFileManager.Instance.GetData<RewardData>("RewardList")[task.RewardID - 1];
            Assert.Equal(coins + reward.GoldCount, SaveDataManager.CoinCount);
            Assert.Equal(magnets + (reward.ItemID == 4 ? reward.Count : 0), SaveDataManager.MagentProoCount);
            Assert.Equal(shields + (reward.ItemID == 2 ? reward.Count : 0), SaveDataManager.ProtectionProCount);
            // Claiming moves progress to 2 and counts one finished daily.
            Assert.Equal(2f, TaskAssetManager.Instance.GetDailyProgress(slot));
            Assert.Equal(1, SaveDataManager.FinishDailyCount);
            Assert.True(Item(task.ID.ToString()).IsComplete.gameObject.activeSelf);
            Assert.False(Item(task.ID.ToString()).RewardButton.gameObject.activeSelf);
            // more jumps leave a claimed daily as it is
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 5);
            Assert.Equal(2f, TaskAssetManager.Instance.GetDailyProgress(slot));
        }

        [Fact]
        public void ClaimingAFinishedMainTaskPaysOnceAndShowsTheNextMainTask()
        {
            Game.BeginBehindGate();
            // Makes main task 2 current; the following special notification completes it, so
            // GlobalFinishMain becomes 1.
            SaveDataManager.GlobalMain = 2;
            SaveDataManager.setRoleLevel(101, 1);
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.GetCombineRobot, 1);
            Assert.Equal(1f, SaveDataManager.GlobalFinishMain);

            Game.Do("click UI_Menu_Task");
            // Opening the screen and then reopening it checks that the list keeps five rows,
            // without duplicate items.
            Reopen();
            // The menu's task tip is lit while a finished task waits to be claimed; after the
            // claim it goes out.
            Assert.True(Game.Screen<UI_Menu>().UI_Menu_TaskTip.activeSelf);
            // one main item and the four dailies, however often the screen opens
            Assert.Equal(5, TaskList().childCount);
            UI_Task_TaskItem main = Item("2");
            Assert.Equal("合体机器人", main.ShowName.text);
            Assert.True(main.CanRec.gameObject.activeSelf);
            int coins = SaveDataManager.CoinCount;
            Click(main, "RewardButton");
            // Claiming pays 5000 coins, moves to main task 3 and resets its progress. The same
            // item is reused and renamed "3".
            Assert.Equal(coins + 5000, SaveDataManager.CoinCount);
            Assert.Equal(3, SaveDataManager.GlobalMain);
            Assert.Equal(0f, SaveDataManager.GlobalFinishMain);
            Assert.Equal("3", main.name);
            Assert.Equal("角色升级", main.ShowName.text);
            Assert.False(main.CanRec.gameObject.activeSelf);
            // A second click on the unfinished task 3 pays nothing and does not advance.
            Click(main, "RewardButton");
            Assert.Equal(coins + 5000, SaveDataManager.CoinCount);
            Assert.Equal(3, SaveDataManager.GlobalMain);
            Game.Do("click CloseButton");
            Assert.False(Game.Screen<UI_Menu>().UI_Menu_TaskTip.activeSelf);
        }

        [Fact]
        public void NewDayRerollsTheDailiesAndClearsTheirProgress()
        {
            Game.BeginBehindGate();
            // 200 jumps are recorded first so that the reroll can be seen clearing the jump
            // counter.
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 200);
            TmpSaveData.dailyOne = 0;
            TmpSaveData.dailyTwo = 1;
            TmpSaveData.dailyThree = 2;
            TmpSaveData.dailyFour = 3;
            TmpSaveData.dailyOneProgress = 2f;
            TmpSaveData.dailyTwoProgress = 0.5f;
            // On the same day GetLogDate leaves the chosen dailies and their progress alone.
            GameFlow.Instance.GetLogDate();
            Assert.Equal(0.5f, TmpSaveData.dailyTwoProgress);

            // A login date of yesterday forces a new day, after which the stored date becomes
            // today.
            SaveDataManager.LastLoginDate = DateTime.Now.Date.AddDays(-1).ToString();
            GameFlow.Instance.GetLogDate();
            Assert.Equal(DateTime.Now.Date.ToString(), SaveDataManager.LastLoginDate);
            // Dividing a daily's ID by 3 gives its group. IDs 2, 4, 7 and 9 give groups 0, 1, 2
            // and 3, so the sorted groups prove one daily was picked from each of four groups.
            int[] groups = { TmpSaveData.dailyOne / 3, TmpSaveData.dailyTwo / 3, TmpSaveData.dailyThree / 3, TmpSaveData.dailyFour / 3 };
            Array.Sort(groups);
            Assert.Equal(new[] { 0, 1, 2, 3 }, groups);
            for (int i = 0; i < 4; i++)
                Assert.Equal(0f, TaskAssetManager.Instance.GetDailyProgress(i));
            Assert.Equal(0, TmpSaveData.jumpTimes);

            Game.Do("click UI_Menu_Task");
            for (int i = 0; i < 4; i++)
            {
                TaskData task = TaskAssetManager.Instance.LoadDailyTaskByID(TaskAssetManager.Instance.GetDailyNo(i));
                Assert.Equal(task.Name, Item(task.ID.ToString()).ShowName.text);
                Assert.Equal("0%", Item(task.ID.ToString()).ProgressLabel.text);
            }
        }

        [Fact]
        public void RunEndKeepsTheCountsAsStatisticsAndCreditsNoDiamonds()
        {
            Game.BeginBehindGate();
            int diamonds = SaveDataManager.DiamondCount, runs = SaveDataManager.PlayGameTimes;
            // These counts are recorded before saving: SaveData copies jumps into the lasting
            // JumpTimes, keeps the run's counters, adds one run and leaves DiamondCount unchanged.
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 7);
            GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetDiamond, 5);
            TaskAssetManager.Instance.SaveData();
            Assert.Equal(7, TmpSaveData.jumpTimes);
            Assert.Equal(7, SaveDataManager.JumpTimes);
            Assert.Equal(5, TmpSaveData.getDiamond);
            Assert.Equal(runs + 1, SaveDataManager.PlayGameTimes);
            Assert.Equal(diamonds, SaveDataManager.DiamondCount);
        }

        [Fact]
        public void FinishedAchievementTierPaysItsRewardAndShowsTheNextTier()
        {
            Game.BeginBehindGate();
            // 120 jumps lie past the first tier at 100 but short of the next at 500.
            SaveDataManager.JumpTimes = 120;
            Game.Do("click UI_Menu_ChengJiu");
            Assert.True(Game.Showing("UI_TaskAndAchieve"));
            UI_Achieve_Item item = Game.Screen<UI_TaskAndAchieve>().achieveGrid.transform.Find("2").GetComponent<UI_Achieve_Item>();
            Assert.Equal("累计跳跃100次", item.ShowName.text);
            Assert.Equal("copperCup", item.ItemCup.spriteName);
            Assert.True(item.RewardButton.gameObject.activeSelf);
            int coins = SaveDataManager.CoinCount;
            Click(item, "RewardButton");
            // The claim pays 1000 coins and moves the item to the silver 500-jump tier, which
            // shows 120/500 with its button hidden.
            Assert.Equal(coins + 1000, SaveDataManager.CoinCount);
            Assert.Equal("累计跳跃500次", item.ShowName.text);
            Assert.Equal("sliverCup", item.ItemCup.spriteName);
            Assert.Equal("120/500", item.ShowProgress.text);
            Assert.False(item.RewardButton.gameObject.activeSelf);
            Assert.Equal("2", AchieveAssetManager.Instance.GetAchieveProgress(2));
        }

        // A condition counts its own statistic only, not the totals of the conditions before it.
        [Fact]
        public void AnAchievementConditionIsMetByItsOwnStatistic()
        {
            Game.BeginBehindGate();
            SaveDataManager.JumpTimes = 120;
            // This condition belongs to the shared list data and is changed in place, so the
            // finally block removes whatever the test added.
            var condition = DataFileManager.Instance.GetData<AchieveData>("AchieveList")[6].Condition;
            try
            {
                condition.Add(AchieveData.eAchieveConditionType.GetSuitCount, 1);
                Assert.Equal("120/101", AchieveAssetManager.Instance.IsCompleteOrNot(2));
                condition.Remove(AchieveData.eAchieveConditionType.GetSuitCount);
                condition.Add(AchieveData.eAchieveConditionType.UnLockRole, 2);
                Assert.Equal("121/102", AchieveAssetManager.Instance.IsCompleteOrNot(2));
                SaveDataManager.setRoleLevel(2, 1);
                // Once role 2 has level 1, the check returns an empty string for achievement 2.
                Assert.Equal("", AchieveAssetManager.Instance.IsCompleteOrNot(2));
            }
            finally
            {
                // Both added conditions are removed even when an assertion fails, so later tests
                // read the list unchanged.
                condition.Remove(AchieveData.eAchieveConditionType.GetSuitCount);
                condition.Remove(AchieveData.eAchieveConditionType.UnLockRole);
            }
        }
    }
}
