// Starting a run (issue 17) and what happens in it (issue 18): the name prompt, the ready screen with its
// props, Go, pickups and traps, pause, death and revive, the results. Scenes are not written: their loads
// fail (logged) and the run goes on with no ground but y = 0 and no items but those a test hands over.
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class RunTests
    {
        // The menu's Start with a name given: the ready screen.
        static void OpenReady()
        {
            // The name is set so the menu's Start skips the name prompt and opens the ready
            // screen.
            SaveDataManager.EndLessModePlayerName = "Tester";
            Game.Do("click UI_Menu_StartButton");
        }

        static void Buy(string prop)
        {
            // Clicks the UI_Ready_Buy button inside the named prop's row and asserts the click was
            // taken, then runs half a second so the purchase and any prompt can settle.
            Assert.True(UICamera.Click(GameObject.Find(prop).transform.Find("UI_Ready_Buy").gameObject));
            EngineHost.Run(0.5f);
        }

        // Go: the scene loads fail (no scene files), the mode begins the run all the same.
        internal static PlayerBehaviour StartRun()
        {
            // PlayerTests also calls this, and every caller begins the game first. Go is clicked
            // and the engine runs 1 s; the main HUD must then be up, and the local player's
            // PlayerBehaviour is returned.
            OpenReady();
            Game.Do("click UI_Ready_Go");
            EngineHost.Run(1f);
            Assert.True(Game.Showing("UI_Main"));
            return GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        }

        internal static void Hand(GameCommon.InteractItemType type, PlayerBehaviour pb)
        {
            // The item is created at the player's position and its interaction is run directly, so
            // no collision or loaded scene is needed.
            ScenceInteractObjectManager.Instance.CreatItem(type, pb.transform.position).InteractWith(pb.gameObject);
        }

        internal static void ClickIn<T>(string button) where T : UIBase
        {
            // The button is found by its path under the screen of type T, not by a global name, so
            // an object of the same name elsewhere cannot be clicked by mistake. Half a second
            // then runs so the click's effects appear.
            Assert.True(UICamera.Click(Game.Screen<T>().transform.Find(button).gameObject));
            EngineHost.Run(0.5f);
        }

        [Fact]
        public void NoNameAsksForOneThenOpensTheReadyScreenWithOneRowPerProp()
        {
            Game.BeginBehindGate();
            // With an empty name, Start opens the name prompt, whose input already holds a
            // default. OK with a blank typed leaves the ready screen shut. Once "Tester" is typed,
            // the name is saved and the ready screen opens with 6 rows in the grid tagged
            // UI_ReadyGrid.
            SaveDataManager.EndLessModePlayerName = "";
            Game.Do("click UI_Menu_StartButton");
            Assert.True(Game.Showing("UI_Name"));
            Assert.NotEqual("", Game.Screen<UI_Name>().GetComponentInChildren<UIInput>().value);
            Game.Do("type Input  ");
            Game.Do("click ButtonOk");
            Assert.False(Game.Showing("UI_Ready"));
            Game.Do("click UI_Menu_StartButton");
            Game.Do("type Input Tester");
            Game.Do("click ButtonOk");
            Assert.Equal("Tester", SaveDataManager.EndLessModePlayerName);
            Assert.False(Game.Showing("UI_Name"));
            Assert.True(Game.Showing("UI_Ready"));
            Assert.Equal(6, GameObject.FindGameObjectWithTag("UI_ReadyGrid").transform.childCount);
            Game.Do("click UI_Ready_Return");
            Assert.True(Game.Showing("UI_Menu"));
            Assert.False(Game.Showing("UI_Ready"));
        }

        [Fact]
        public void BuyingAShieldPaysItsPriceOrAsksForATopUp()
        {
            Game.BeginBehindGate();
            // A shield costs 1000 coins, so 1500 becomes 500 and the row shows one held. The
            // second buy is short, so it opens the prompt and changes nothing.
            SaveDataManager.CoinCount = 1500;
            OpenReady();
            Buy("ProtectionPro");
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(500, SaveDataManager.CoinCount);
            Assert.Equal("X 1", GameObject.Find("ProtectionPro").transform.Find("ProCount").GetComponent<UILabel>().text);
            Buy("ProtectionPro");
            Assert.True(Game.Showing("UI_BuyPrompt"));
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(500, SaveDataManager.CoinCount);
        }

        [Fact]
        public void APurchaseCompletedAfterATopUpGivesThatPropOnly()
        {
            Game.BeginBehindGate();
            // Both buys open the prompt, and the paid answer completes only the last one asked
            // for, the shield. The magnet count stays 0, and the coins end at the asserted 120000
            // - 1000.
            OpenReady();
            Buy("MagentPro");
            Buy("ProtectionPro");
            Game.ClickAnsweredPaid("UI_BuyPrompt_BuyBtn");
            Assert.Equal(1, SaveDataManager.ProtectionProCount);
            Assert.Equal(0, SaveDataManager.MagentProoCount);
            Assert.Equal(120000 - 1000, SaveDataManager.CoinCount);
        }

        [Fact]
        public void TheRandomPropDrawsABonusThatLastsOneRun()
        {
            Game.BeginBehindGate();
            SaveDataManager.CoinCount = 300;
            OpenReady();
            // The seed fixes the draw. The random prop takes all 300 coins, sets RandomProp to 1,
            // tells the player what was won, and leaves a score bonus above 0. Restarting from
            // pause sets both bonuses back to 0, so the bonus holds for one run only.
            Random.InitState(1);
            Buy("RadomPro");
            Assert.Equal(1, SaveDataManager.RandomProp);
            Assert.Equal(0, SaveDataManager.CoinCount);
            Assert.Contains("恭喜您获得", Game.Screen<UI_TipFrame_Alone>().Content.text);
            Assert.True(ItemsAssetManageer.Integralbonus > 0f);
            Game.Do("click UI_Ready_Go");
            Game.Do("wait 1");
            Game.Do("click PauseButton");
            Game.Do("click UI_PauseMenu_AgainGamebg");
            Assert.Equal(0f, ItemsAssetManageer.Integralbonus);
            Assert.Equal(0f, ItemsAssetManageer.Coinbonus);
        }

        [Fact]
        public void GoCreatesThePlayerWithItsPetAndStartsTheEndlessRun()
        {
            Game.BeginBehindGate();
            // Pet 2 is put in slot 1 and slot 1 is chosen, so FollowPets[0] must hold a pet. The
            // player is checked right after Go, with no time run, and the state is already
            // EndlessMode.
            SaveDataManager.setPetIDInPos(1, 2);
            SaveDataManager.CurrentChoseButton = 1;
            OpenReady();
            Game.Do("click UI_Ready_Go");
            GameObject player = GameFlow.Instance.LocalPlayerObj;
            Assert.NotNull(player.GetComponent("P" + SaveDataManager.CurrentRoleID + "_Behaviour"));
            PlayerBehaviour pb = player.GetComponent<PlayerBehaviour>();
            Assert.NotNull(pb.FollowPets[SaveDataManager.CurrentChoseButton - 1]);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
        }

        [Fact]
        public void ACoinItemCountsInTheRunAndTheScoreOnTheHud()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            // One coin counts once in the run, and the HUD's points label shows the reward
            // manager's current score.
            Hand(GameCommon.InteractItemType.Coin, pb);
            Assert.Equal(1, GameFlow.Instance.OneTurnData.coins);
            Assert.Equal(RewardAssetManager.Instance.CurrentScore().ToString(), Game.Screen<UI_Main>()._pointsLabel.text);
        }

        // The magnet lasts 3 s (and a tenth for role 1 at level 1), the energy field 1 + 3 s, the giant 5 s.
        [Fact]
        public void PickupBuffsEndAfterTheirTime()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            Hand(GameCommon.InteractItemType.Magnet, pb);
            Hand(GameCommon.InteractItemType.EnergyFind, pb);
            Hand(GameCommon.InteractItemType.EnergyUp, pb);
            // At 2.5 s the magnet's time is not up. By 5.5 s it is, and so are the other two, the
            // longest time included.
            EngineHost.Run(2.5f);
            Assert.NotNull(pb.GetComponent<MagnetControl>());
            EngineHost.Run(3f);
            Assert.Null(pb.GetComponent<MagnetControl>());
            Assert.Null(pb.GetComponent<EnergyDetectControl>());
            Assert.Null(pb.GetComponent<EnergyUpControl>());
        }

        // Two requests while an effect loads both get it; a request for a parent gets an instance under it.
        [Fact]
        public void AnEffectStillLoadingReachesEveryRequestAndItsParent()
        {
            Game.BeginBehindGate();
            int loaded = 0;
            GameObject parent = new GameObject("EffectParent");
            // loaded counts callback calls. Two requests for one name must give 2, not 1, and the
            // parent request must leave exactly one child after half a second.
            EffectAssetManager.Instance.GetAsset("effect_requested_twice", o => loaded++);
            EffectAssetManager.Instance.GetAsset("effect_requested_twice", o => loaded++);
            EffectAssetManager.Instance.GetAssetFor("effect_for_a_parent", parent);
            EngineHost.Run(0.5f);
            Assert.Equal(2, loaded);
            Assert.Equal(1, parent.transform.childCount);
        }

        [Fact]
        public void TheTransformSkillCoolsDownBeforeItCanBeUsedAgain()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            // Transform adds RabbitControl and starts the countdown shown on _transformLabel.
            // After 30 s the form is over and the player runs again, but a second click adds
            // nothing while the countdown is below its starting value.
            ClickIn<UI_Main>("Transform");
            Assert.NotNull(pb.GetComponent<RabbitControl>());
            UILabel cd = Game.Screen<UI_Main>()._transformLabel;
            int left = int.Parse(cd.text);
            EngineHost.Run(30f);
            Assert.Null(pb.GetComponent<RabbitControl>());
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
            ClickIn<UI_Main>("Transform");
            Assert.Null(pb.GetComponent<RabbitControl>());
            Assert.True(int.Parse(cd.text) < left);
        }

        [Fact]
        public void ATaskStepInARunShowsTheProgressToastForAWhile()
        {
            Game.BeginBehindGate();
            StartRun();
            // Progress of 40 of 100 on a main task puts a toast as the first child of the HUD's
            // parent, showing the type and the count 40. After 3 s every toast has been removed.
            TaskAssetManager.Instance.SendToCondition(40, 100, TaskAssetManager.eProgressType.Main);
            Transform toast = Game.Screen<UI_Main>().parent.transform.GetChild(0);
            Assert.Equal("主线", toast.Find("ShowType").GetComponent<UILabel>().text);
            Assert.Equal("40", toast.Find("CurrentCount").GetComponent<UILabel>().text);
            EngineHost.Run(3f);
            Assert.Equal(0, Game.Screen<UI_Main>().parent.transform.childCount);
        }

        [Fact]
        public void ATrapKillsOnlyOnceTheShieldIsGone()
        {
            Game.BeginBehindGate();
            // The one shield held is used up by the HUD button, and a spike then does not kill.
            // After 6 s the shield has ended, and a second spike kills.
            SaveDataManager.ProtectionProCount = 1;
            PlayerBehaviour pb = StartRun();
            ClickIn<UI_Main>("Protection");
            Assert.Equal(0, SaveDataManager.ProtectionProCount);
            Hand(GameCommon.InteractItemType.Spike, pb);
            Assert.NotEqual((long)PlayerState.eDead, pb.CurrentState);
            EngineHost.Run(6f);
            Hand(GameCommon.InteractItemType.Spike, pb);
            Assert.Equal((long)PlayerState.eDead, pb.CurrentState);
            Assert.IsType<P_DeadState>(pb.GetState(pb.CurrentState));
        }

        // An invincibility pickup running out during a rope flight leaves the flight invincible to its end.
        [Fact]
        public void InvincibilityLastsAsLongAsARopeFlight()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            G_EndlessMode endless = (G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode);
            // Invincibility is handed 1 s before a rope flight of 10 s from the origin to (0, 2,
            // 100). 6 s later the pickup's control is gone, yet the flight goes on and the mode is
            // still invincible. 5 s more, 11 s in all, pass the flight's end, and invincibility
            // ends with it.
            Hand(GameCommon.InteractItemType.Invincible, pb);
            EngineHost.Run(1f);
            ScenceInteractItem rope = ScenceInteractObjectManager.Instance.CreatItem(GameCommon.InteractItemType.Rope, pb.transform.position);
            GameCommon.IIParam_Move flight = new GameCommon.IIParam_Move();
            flight.costTime = 10f;
            flight.points.Add(new GameCommon.InteractVector3<float>(0, 0, 0));
            flight.points.Add(new GameCommon.InteractVector3<float>(0, 2, 100));
            rope.InnerData.parameters.Add(flight);
            rope.InteractWith(pb.gameObject);
            EngineHost.Run(6f);
            Assert.Null(pb.GetComponent<InvincibleControl>());
            Assert.NotNull(pb.GetComponent<TransformFlyControl>());
            Assert.True(endless.invincible);
            EngineHost.Run(5f);
            Assert.Null(pb.GetComponent<TransformFlyControl>());
            Assert.False(endless.invincible);
        }

        [Fact]
        public void APaidReviveTakesTwentyDiamondsFortyForTheSecondInTheArena()
        {
            Game.BeginBehindGate();
            // With FirstDead at 1, the paid revive takes 20 of the 25 diamonds and puts the player
            // back into running in EndlessMode. With the arena flag set and one arena revive
            // already used, the tip asks 40, 45 becomes 5, and the revive count becomes 2.
            SaveDataManager.FirstDead = 1;
            SaveDataManager.DiamondCount = 25;
            PlayerBehaviour pb = StartRun();
            pb.Dead();
            EngineHost.Run(2f);
            Assert.True(Game.Showing("UI_TipFrame"));
            ClickIn<UI_TipFrame>("UI_TipFrame_BtnYes");
            EngineHost.Run(3f);
            Assert.Equal(5, SaveDataManager.DiamondCount);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            // in the arena the second paid revive costs 40
            SaveDataManager.GameArenaTag = 1;
            SaveDataManager.ArenaReviveTimes = 1;
            SaveDataManager.DiamondCount = 45;
            pb.Dead();
            EngineHost.Run(2f);
            Assert.Contains("40", Game.Screen<UI_TipFrame>().Content.text);
            ClickIn<UI_TipFrame>("UI_TipFrame_BtnYes");
            EngineHost.Run(3f);
            Assert.Equal(5, SaveDataManager.DiamondCount);
            Assert.Equal(2, SaveDataManager.ArenaReviveTimes);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
        }

        [Fact]
        public void ADeathOffersTheGhostDrugWhichRevivesAsAGhost()
        {
            Game.BeginBehindGate();
            // One ghost drug is held. Two skins with known materials, one with a single material
            // and one with two, are put under the player so the test can see the materials swapped
            // while a ghost and restored afterwards.
            SaveDataManager.GhostDrugProCount = 1;
            PlayerBehaviour pb = StartRun();
            Material single = new Material((Shader)null), first = new Material((Shader)null), second = new Material((Shader)null);
            SkinnedMeshRenderer skin = new GameObject("Skin").AddComponent<SkinnedMeshRenderer>();
            SkinnedMeshRenderer twoSkins = new GameObject("TwoSkins").AddComponent<SkinnedMeshRenderer>();
            skin.transform.parent = pb.transform;
            twoSkins.transform.parent = pb.transform;
            skin.sharedMaterial = single;
            twoSkins.sharedMaterials = new[] { first, second };
            pb.Dead();
            EngineHost.Run(2f);
            Assert.True(Game.Showing("UI_ActionPro"));
            ClickIn<UI_ActionPro>("Grid/Ghost/GhostDrug");
            // The drug is used up, and 1.5 s later the player runs as a ghost with no tip frame
            // open, the two-material skin no longer showing its first material.
            Assert.Equal(0, SaveDataManager.GhostDrugProCount);
            EngineHost.Run(1.5f);
            Assert.True(pb.RelayOrGhostState);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
            Assert.False(Game.Showing("UI_TipFrame"));
            Assert.NotSame(first, twoSkins.sharedMaterials[0]);
            // the ghost time over, the player dies again in its own materials
            EngineHost.Run(10.5f);
            Assert.Equal((long)PlayerState.eDead, pb.CurrentState);
            Assert.False(pb.RelayOrGhostState);
            Assert.Same(single, skin.sharedMaterial);
            Assert.Equal(new[] { first, second }, twoSkins.sharedMaterials);
        }

        [Fact]
        public void AReviveAnsweredNotPaidEndsTheRunInTheResults()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            // Diamonds are not set before this run. Yes on the revive tip opens the single-button
            // tip, its Yes brings back a tip whose No is taken, and the player stays dead with
            // FirstDead at 0 and the gift screen up. Closing the gift enters RunEnd and shows the
            // results.
            pb.Dead();
            EngineHost.Run(2f);
            ClickIn<UI_TipFrame>("UI_TipFrame_BtnYes");
            Assert.True(Game.Showing("UI_TipFrame_Alone"));
            ClickIn<UI_TipFrame_Alone>("UI_TipFrame_BtnYes");
            ClickIn<UI_TipFrame>("UI_TipFrame_BtnNo");
            Assert.Equal(0, SaveDataManager.FirstDead);
            Assert.Equal((long)PlayerState.eDead, pb.CurrentState);
            Assert.True(Game.Showing("UI_Gift"));
            ClickIn<UI_Gift>("UI_Gift_ReturnBtn");
            Assert.Equal((long)GameState.RunEnd, GameFlow.Instance.CurrentState);
            Assert.True(Game.Showing("UI_Balance"));
        }

        [Fact]
        public void RunEndSavesTheRunAndShowsItInTheResults()
        {
            Game.BeginBehindGate();
            // The coins are read before the run so the reward can be checked against them. The
            // run's distance is set to 500 by hand, and showReward is set on the RunEnd state
            // before it is entered.
            int coins = SaveDataManager.CoinCount;
            PlayerBehaviour pb = StartRun();
            for (int i = 0; i < 10; i++)
                Hand(GameCommon.InteractItemType.Coin, pb);
            GameFlow.Instance.OneTurnData.meters = 500;
            ((G_RunEndState)GameFlow.Instance.GetState((long)GameState.RunEnd)).showReward = true;
            GameFlow.Instance.SetState((long)GameState.RunEnd);
            UI_Balance balance = Game.Screen<UI_Balance>();
            Assert.True(balance.IsShowing);
            Assert.Equal("500", balance.Meter.text);
            // The results save 500 as MaxDistance and show the saved high score. The coins grow by
            // the amount shown, and the last of the recent scores equals the shown score.
            Assert.Equal(500, SaveDataManager.MaxDistance);
            Assert.True(SaveDataManager.HighScore > 0);
            Assert.Equal(SaveDataManager.HighScore.ToString(), balance.Score.text);
            Assert.Equal(coins + int.Parse(balance.Coin.text), SaveDataManager.CoinCount);
            Assert.Equal(balance.Score.text, SaveDataManager.RecentGameScores[SaveDataManager.RecentGameScores.Length - 1]);
            // Again leads to the rank result. After its count-up the Go button takes the game to
            // the Wait state and the menu, and the results close.
            ClickIn<UI_Balance>("AgainButton");
            Assert.True(Game.Showing("UI_Rank_Result"));
            EngineHost.Run(10f);
            Game.Do("click 1_Button_Go");
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Assert.True(Game.Showing("UI_Menu"));
            Assert.False(Game.Showing("UI_Balance"));
        }

        [Fact]
        public void PauseStopsTimeContinueRestartsItAgainGoesBackToTheReadyScreen()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = StartRun();
            // Pause sets the time scale to 0, and Continue sets it back to 1 and closes the pause
            // menu. Again also leaves the scale at 1, returns to the Wait state and the ready
            // screen, and destroys the player. pb == null relies on Unity's overloaded equality to
            // see the destroyed component.
            ClickIn<UI_Main>("PauseButton");
            Assert.Equal(0f, Time.timeScale);
            ClickIn<UI_PauseMenu>("UI_PauseMenu_ContinueGamebg");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Game.Showing("UI_PauseMenu"));
            ClickIn<UI_Main>("PauseButton");
            ClickIn<UI_PauseMenu>("UI_PauseMenu_AgainGamebg");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Assert.True(Game.Showing("UI_Ready"));
            Assert.True(pb == null);
        }
    }
}
