/*
 * Plays the guide mode's tutorial and story runs. EnterGuide builds the player through
 * ModeTests.CreatePlayer, chooses the run with GuideProgress and switches GameFlow to GuideMode.
 * The tests then move simulated time with EngineHost.Run and act with taps, swipes and clicks.
 * After each step they check the finger hint shown, the Time.timeScale pause and the
 * SaveDataManager flag that step sets. Progress 1 is the jump, slide and skill tutorial; 2 and 4
 * are story runs. The conversation test opens UI_Guide_Conversation on its own from the menu.
 */
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// A first start's tutorial run: the player, UI_Main loaded and closed and the guide state,
        /// as G_EndlessMode.OnBegin hands over to it with GuideProgress 1.
        /// </summary>
        static PlayerBehaviour EnterGuide(int progress)
        {
            PlayerBehaviour pb = ModeTests.CreatePlayer();
            SaveDataManager.GuideProgress = progress;
            // BeginBehindGate leaves this at -1. The guide run uses 1, and finishing the guide
            // puts it back to -1.
            SaveDataManager.Guide_TouchFinish = 1;
            // UI_Main is shown and then closed, so the screen exists but is hidden when GuideMode
            // begins.
            UIManager.Instance.ShowUI("UI_Main");
            UIManager.Instance.CloseUI("UI_Main", false);
            GameFlow.Instance.SetState((long)GameState.GuideMode);
            return pb;
        }

        static string HintText()
        {
            UI_Guide_Finger finger = Game.Screen<UI_Guide_Finger>();
            // The current hint is read from the sprite name of the UI_Guide_Text child under
            // RightBg.
            return Helper.FindChildByName(finger.RightBg.transform, "UI_Guide_Text").GetComponent<UISprite>().spriteName;
        }

        [Fact]
        public void GuideWaitsAtTheFirstHintUntilAJump()
        {
            PlayerBehaviour pb = EnterGuide(1);
            EngineHost.Run(2.5f);
            Assert.True(Game.Showing("UI_Guide_Finger"));
            Assert.True(Game.Screen<UI_Guide_Finger>().RightFinger.activeSelf);
            Assert.Equal("UI_Guide_jump1", HintText());
            // A hint pauses the game by setting timeScale to 0.
            Assert.Equal(0f, Time.timeScale);

            Vector3 waiting = pb.transform.position;
            EngineHost.Run(3f);
            // While paused, three seconds move the player nowhere, and its state stays eRun.
            Assert.Equal(waiting, pb.transform.position);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);

            // The tap resumes time, records Jump1Status as 1 and moves the player forward on z.
            Game.Do("tap");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, SaveDataManager.FingerGuide_Jump1Status);
            Assert.True(pb.transform.position.z > waiting.z);

            // About 1.2 s later the second jump hint pauses the game again.
            EngineHost.Run(1.2f);
            Assert.True(Game.Showing("UI_Guide_Finger"));
            Assert.Equal("UI_Guide_jump2_1", HintText());
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void GuideEndsAfterSlideAndTransformClick()
        {
            PlayerBehaviour pb = EnterGuide(1);
            EngineHost.Run(2.5f);
            Game.Do("tap");
            EngineHost.Run(1.2f);
            // The second jump hint has two stages. A tap on jump2_1 shows jump2_2 within 0.2 s,
            // and the tap on jump2_2 sets Jump2Status to 2.
            Game.Do("tap");
            EngineHost.Run(0.2f);
            Assert.Equal("UI_Guide_jump2_2", HintText());
            Game.Do("tap");
            Assert.Equal(2, SaveDataManager.FingerGuide_Jump2Status);
            EngineHost.Run(1.5f);
            Assert.True(Game.Screen<UI_Guide_Finger>().LeftFinger.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            // A downward swipe answers the slide hint shown by the left finger.
            Game.Do("swipe down");
            Assert.Equal(1, SaveDataManager.FingerGuide_SlideStatus);
            EngineHost.Run(1.5f);
            Assert.True(Game.Screen<UI_Guide_Finger>().SkillFinger.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            // Clicking Transform answers the skill hint and resumes time. GuideProgress stays 1
            // until the run ends.
            Game.Do("click Transform");
            Assert.Equal(1, SaveDataManager.FingerGuide_SkillClickStatus);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, SaveDataManager.GuideProgress);
            // Eleven seconds later the guide has finished. Progress is 0, TouchFinish is -1,
            // GameFlow is in Wait and only the menu is shown.
            EngineHost.Run(11f);

            Assert.Equal(0, SaveDataManager.GuideProgress);
            Assert.Equal(-1, SaveDataManager.Guide_TouchFinish);
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Assert.True(Game.Showing("UI_Menu"));
            Assert.False(Game.Showing("UI_Main"));
            Assert.False(Game.Showing("UI_Guide_Finger"));
        }

        [Fact]
        public void GuideKeepsLoadingScenesNearTheEndOfTheLoadedOnes()
        {
            EnterGuide(1);
            System.Collections.Generic.List<string> stacks = new System.Collections.Generic.List<string>();
            // Stack traces are collected to check that LoadBackgroundNext never runs.
            Application.RegisterLogCallback((condition, stack, type) => stacks.Add(stack ?? ""));
            G_BaseMode endless = GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_BaseMode;
            // The first waiting scene is loaded and adds its 100 to totalDistance.
            ModeTests.PlayScene(100f);
            EngineHost.Run(0.5f);
            Assert.Equal(100f, endless.totalDistance);

            // At an overrun of 30 the next scene stays waiting, and at 50 it loads (100 to 200).
            // The load threshold therefore lies above 30 and at most 50.
            endless.overrunDistance = 30f;
            ModeTests.PlayScene(100f);
            EngineHost.Run(0.5f);
            Assert.Equal(100f, endless.totalDistance);
            endless.overrunDistance = 50f;
            EngineHost.Run(0.5f);
            Assert.Equal(200f, endless.totalDistance);
            // no background is loaded yet, so there is none to move on
            Assert.DoesNotContain(stacks, s => s.Contains("LoadBackgroundNext"));
        }

        [Fact]
        public void StoryFourTigerComesIsPurifiedAndGoes()
        {
            EnterGuide(4);
            // In story four, the tiger's forward move is done within 4.5 s and a conversation
            // opens. Seven taps finish it.
            EngineHost.Run(4.5f);
            Assert.Equal(1, SaveDataManager.TigerMoveForwardFinish);
            Assert.True(Game.Showing("UI_Guide_Conversation"));
            Taps(7);
            Assert.Equal(1, SaveDataManager.ConversationFinished);
            Assert.Equal(0, SaveDataManager.TigerPurifyFinish);
            // Purification is still 0 right after the conversation, and it is set within 10.5 s.
            EngineHost.Run(10.5f);
            Assert.Equal(1, SaveDataManager.TigerPurifyFinish);
            Taps(2);
            EngineHost.Run(2.5f);
            Assert.Equal(1, SaveDataManager.TigerMoveBackFinish);
            Taps(1);
            EngineHost.Run(10.5f);
            // After the tiger moves back and a final tap, the run hands over to endless mode
            // within 10.5 s.
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
        }

        /// <summary>
        /// Each tap is followed by 0.3 s, so the dialog can advance before the next tap.
        /// </summary>
        static void Taps(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Game.Do("tap");
                EngineHost.Run(0.3f);
            }
        }

        [Fact]
        public void ConversationOneAdvancesOnTaps()
        {
            Game.BeginBehindGate();
            // ShowConversation "1" picks conversation one, and the finished flag is cleared first.
            SaveDataManager.ShowConversation = "1";
            SaveDataManager.ConversationFinished = 0;
            UIManager.Instance.ShowUI("UI_Guide_Conversation");
            UI_Guide_Conversation conversation = Game.Screen<UI_Guide_Conversation>();
            EngineHost.Run(5f);
            Assert.True(Game.Showing("UI_Guide_Conversation"));
            // Five seconds without taps leave the left dialog empty.
            Assert.Equal("", conversation.LeftDialog.Content.text);

            // Six taps in all finish the conversation. The finished flag stays 0 until the last
            // tap, which also closes the screen.
            Taps(2);
            Assert.StartsWith("这是哪里", conversation.LeftDialog.Content.text);
            Taps(1);
            Assert.StartsWith("我不知道你说的那个人", conversation.RightDialog.Content.text);
            Assert.Equal(0, SaveDataManager.ConversationFinished);
            Taps(2);
            Assert.Equal(0, SaveDataManager.ConversationFinished);
            Taps(1);
            Assert.Equal(1, SaveDataManager.ConversationFinished);
            Assert.False(Game.Showing("UI_Guide_Conversation"));
        }

        [Fact]
        public void StoryTwoHandsTheKeyToTheCageAndGoesOnToEndless()
        {
            // Story two opens a conversation within 2.5 s, and two taps start the key moving.
            PlayerBehaviour pb = EnterGuide(2);
            EngineHost.Run(2.5f);
            Assert.True(Game.Showing("UI_Guide_Conversation"));
            Taps(2);
            EngineHost.Run(0.5f);
            Assert.Equal(0, SaveDataManager.KeyMoveFinish);
            // The key's move is not done 0.5 s after the taps, and it is done by 3.7 s.
            EngineHost.Run(3.2f);
            Assert.Equal(1, SaveDataManager.KeyMoveFinish);

            Assert.True(Game.Showing("UI_Guide_Conversation"));
            Taps(1);
            EngineHost.Run(0.5f);
            // After the next tap, the player has a follow pet in slot 0.
            Assert.NotNull(pb.FollowPets[0]);
            Taps(1);
            Assert.False(Game.Showing("UI_Guide_Conversation"));
            Assert.True(Game.Showing("UI_Main"));
            // Within 10.5 s the guide clears GuideProgress and hands over to endless mode.
            EngineHost.Run(10.5f);
            Assert.Equal(0, SaveDataManager.GuideProgress);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
        }
    }
}
