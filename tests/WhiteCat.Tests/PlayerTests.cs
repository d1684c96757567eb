// The player GameFlow creates, its state machine and its pets and mount (issue 8), through GameFlow's
// own Create* calls and a run begun from the ready screen.
using GameCommon;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void GameFlowCreatesAPlayerPetAndMountWithTheirBehaviours()
        {
            Game.BeginBehindGate();
            // Role 2 gets the P2_Behaviour component; RunTests checks the same "P" + role ID +
            // "_Behaviour" pattern for the current role. The created object also becomes
            // GameFlow's LocalPlayerObj.
            GameObject player = GameFlow.Instance.CreateLocalPlayerByRoleID(2);
            Assert.NotNull(player.GetComponent<P2_Behaviour>());
            Assert.NotNull(player.GetComponent<Pawn>());
            Assert.NotNull(player.GetComponent<PlayerAnimationController>());
            Assert.NotNull(player.GetComponent<PathFinding>());
            Assert.NotNull(player.GetComponent<ScenceInteractPlayerReceive>());
            Assert.NotNull(player.GetComponent<CharacterController>());
            Assert.Same(player, GameFlow.Instance.LocalPlayerObj);
            // Pet 2's skill is ProduceShield. Mount 2 is parented under the transform passed in,
            // and its first skill is FlyTakeCoin.
            Assert.Equal(PetSkillType.ProduceShield, GameFlow.Instance.CreatePetByID(2).GetComponent<PetBehaviour>().SkillType);
            MountBehaviour mount = GameFlow.Instance.CreateMountByID(2, player.transform).GetComponent<MountBehaviour>();
            Assert.Same(player.transform, mount.transform.parent);
            Assert.Equal(MountData.eMountSkillType.FlyTakeCoin, mount.SkillOne);
        }

        [Fact]
        public void ATapJumpsASecondInTheAirJumpsAgainASwipeDownSlides()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = RunTests.StartRun();
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // The first tap from a run gives eJump_1. One engine step passes before the second
            // tap, which, made in the air, gives eJump_2. After 2 s the player is back in eRun
            // with JumpingFlag at 0, and only from there does a swipe down give eSlide.
            EasyTouch.Tap(centre);
            Assert.Equal((long)PlayerState.eJump_1, pb.CurrentState);
            EngineHost.Step();
            EasyTouch.Tap(centre);
            Assert.Equal((long)PlayerState.eJump_2, pb.CurrentState);
            EngineHost.Run(2f);
            Assert.Equal((long)PlayerState.eRun, pb.CurrentState);
            Assert.Equal(0, pb.JumpingFlag);
            EasyTouch.Swipe(EasyTouch.SwipeType.Down);
            Assert.Equal((long)PlayerState.eSlide, pb.CurrentState);
        }

        [Fact]
        public void DeadTakesThePlayerToTheDeadState()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = RunTests.StartRun();
            // Dead makes the current state a P_DeadState and sets the pawn's move speed to 0.
            pb.Dead();
            Assert.IsType<P_DeadState>(pb.GetState(pb.CurrentState));
            Assert.Equal(0f, pb.PawnContorl.moveSpeed);
        }

        [Fact]
        public void OnGetPointCountsEachKindOfCoin()
        {
            Game.BeginBehindGate();
            PlayerBehaviour pb = RunTests.StartRun();
            // During a run the current GameFlow state is used as a G_BaseMode. The items are
            // created at the player but handed straight to OnGetPoint, so no collision is needed.
            G_BaseMode mode = (G_BaseMode)GameFlow.Instance.GetState(GameFlow.Instance.CurrentState);
            ScenceInteractObjectManager items = ScenceInteractObjectManager.Instance;
            mode.OnGetPoint(items.CreatItem(InteractItemType.Coin, pb.transform.position));
            mode.OnGetPoint(items.CreatItem(InteractItemType.CoinsDoubleGroup, pb.transform.position));
            mode.OnGetPoint(items.CreatItem(InteractItemType.CoppersGroup, pb.transform.position));
            // Together, a Coin, a CoinsDoubleGroup and a CoppersGroup give 3 coins and 4 copper
            // coins in this run's data.
            Assert.Equal(3, GameFlow.Instance.OneTurnData.coins);
            Assert.Equal(4, GameFlow.Instance.OneTurnData.copperCoins);
        }
    }
}
