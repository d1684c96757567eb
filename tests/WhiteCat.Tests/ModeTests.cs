/*
 * Covers the run modes that GameFlow switches between: a transport leading to travel or boss mode,
 * the travel ride, and boss fights ending back in endless mode. CreatePlayer builds the local
 * player and its follow camera past the gate. PlayScene supplies the SceneRoot that a mode's scene
 * load waits for. Transport places a transport item two units ahead of the player. GuideTests
 * reuses CreatePlayer and PlayScene.
 */
using System.Reflection;
using GameCommon;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Past the gate, the local player as G_RunReadyState creates it, with the follow camera
        /// G_EndlessMode.OnBegin points at it (the endless scenes never load here).
        /// </summary>
        public static PlayerBehaviour CreatePlayer()
        {
            Game.BeginBehindGate();
            UIManager.Instance.CloseUI("UI_Menu");
            // The player model is looked up from the current role ID in the save.
            string model = RoleAssetmanager.Instance.GetRoleModel(SaveDataManager.CurrentRoleID);
            PlayerBehaviour pb = GameFlow.Instance.CreateLocalPlayer(model).GetComponent<PlayerBehaviour>();
            RuntimeGlobalValue.FollowCameraObj = new GameObject("Main3DCamera(Clone)");
            // DontDestroyOnLoad keeps the camera object alive across the scene loads that the
            // modes start.
            Object.DontDestroyOnLoad(RuntimeGlobalValue.FollowCameraObj);
            FollowCameraBase.SetCamera_Normal(pb.transform);
            pb.SetState(PlayerState.eRun);
            // One step lets the eRun state take effect before the player is returned.
            EngineHost.Step();
            return pb;
        }

        /// <summary>The scene a load is waiting for, as its scene file would give it (kept over the load).</summary>
        public static SceneRoot PlayScene(float length)
        {
            GameObject go = new GameObject("SceneRoot");
            Object.DontDestroyOnLoad(go);
            SceneRoot root = go.AddComponent<SceneRoot>();
            root.Length = length;
            // The end mark sits at local z equal to the length, for example (0, 0, 100) for 100.
            root._endMark = new GameObject("_endMark").transform;
            root._endMark.parent = go.transform;
            root._endMark.localPosition = new Vector3(0, 0, length);
            return root;
        }

        static ScenceInteractItem Transport(PlayerBehaviour pb, string simpleData)
        {
            ScenceInteractItem item = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.Transport, pb.transform.position + Vector3.forward * 2f);
            // In these tests, simpleData "" leads to travel, "100" leads to boss mode, and "0"
            // removes the item on the next step.
            item.InnerData.simpleData = simpleData;
            item.gameObject.AddComponent<TransportControl>();
            EngineHost.Step();
            return item;
        }

        [Fact]
        public void TransportTakesThePlayerToTravel()
        {
            PlayerBehaviour pb = CreatePlayer();
            ScenceInteractItem item = Transport(pb, "");
            item.GetComponent<TransportControl>().InitTransport();

            // After 1 s, GameFlow is still in Wait and the player is shrinking. By 2 s it is in
            // travel mode and the item is destroyed.
            EngineHost.Run(1f);
            Assert.Equal((long)GameState.Wait, GameFlow.Instance.CurrentState);
            Assert.True(pb.transform.localScale.x < 1f);
            EngineHost.Run(1f);
            Assert.Equal((long)GameState.TravelMode, GameFlow.Instance.CurrentState);
            // Unity's == reports a destroyed object as null, which Assert.Null would not detect.
            Assert.True(item == null);
        }

        [Fact]
        public void TransportRollDecidesBossOrNothing()
        {
            PlayerBehaviour pb = CreatePlayer();
            // Fixing the seed makes the roll repeat from run to run.
            Random.seed = 7;
            ScenceInteractItem item = Transport(pb, "100");
            item.GetComponent<TransportControl>().InitTransport();
            EngineHost.Run(2f);
            Assert.Equal((long)GameState.BossMode, GameFlow.Instance.CurrentState);

            // a failed roll takes the transport away before it can be touched
            ScenceInteractItem lost = Transport(pb, "0");
            EngineHost.Step();
            Assert.True(lost == null);
        }

        [Fact]
        public void TravelRidesTwoHundredMetresThenBackToEndless()
        {
            PlayerBehaviour pb = CreatePlayer();
            GameFlow.Instance.SetState((long)GameState.TravelMode);
            PlayScene(100f);
            EngineHost.Run(1f);
            Assert.Equal((long)PlayerState.eTimetravel, pb.CurrentState);
            // Travel lifts the player to y = 1000, checked to one decimal place.
            Assert.Equal(1000f, pb.transform.position.y, 1);
            G_BaseMode travel = GameFlow.Instance.GetState((long)GameState.TravelMode) as G_BaseMode;

            EngineHost.Run(8f);
            Assert.Equal((long)GameState.TravelMode, GameFlow.Instance.CurrentState);
            // After 9 s the overrun is between 150 and 200 and travel continues. By 11.5 s it has
            // passed 200, the game is back in endless mode and the player is running.
            Assert.InRange(travel.overrunDistance, 150f, 200f);
            EngineHost.Run(2.5f);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            Assert.True(travel.overrunDistance > 200f);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
        }

        static BossBehaviour EnterBoss(out PlayerBehaviour pb)
        {
            pb = CreatePlayer();
            GameFlow.Instance.SetState((long)GameState.BossMode);
            PlayScene(100f);
            EngineHost.Run(1f);
            // The boss is created within one second of entering boss mode.
            Assert.NotNull(pb.FightingBoss);
            return pb.FightingBoss;
        }

        [Fact]
        public void BossModeEndsWhenTheBossDies()
        {
            PlayerBehaviour pb;
            BossBehaviour boss = EnterBoss(out pb);
            EngineHost.Run(2f);
            Assert.Equal((long)GameState.BossMode, GameFlow.Instance.CurrentState);

            // The private _state field is set to Death by reflection. After one step the game is
            // back in endless mode and FightingBoss is cleared. After the next step the boss
            // object is destroyed.
            FieldInfo state = typeof(BossBehaviour).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance);
            state.SetValue(boss, BossBehaviour.eBossState.Death);
            EngineHost.Step();
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            Assert.Null(pb.FightingBoss);
            EngineHost.Step();
            Assert.True(boss == null);
        }

        [Fact]
        public void BossModeEndsAfterFifteenSeconds()
        {
            PlayerBehaviour pb;
            BossBehaviour boss = EnterBoss(out pb);
            // The second counts here are 1 s from EnterBoss plus 13 s, giving 14 s still in boss
            // mode. 1.5 s more (15.5 s in total) ends it.
            EngineHost.Run(13f);
            Assert.Equal((long)GameState.BossMode, GameFlow.Instance.CurrentState);
            EngineHost.Run(1.5f);
            Assert.Equal((long)GameState.EndlessMode, GameFlow.Instance.CurrentState);
            Assert.Null(pb.FightingBoss);
        }
    }
}
