/*
 * Drives the game through its test host to check the tools around play: the back-key exit prompt
 * and its operator-specific path, the ShareSDK authorize and share wrappers, the in-game log
 * window, the FPS label, the level maker's item records, failing remote loads, jump sampling and
 * the tool camera. Each test boots with Game.Boot or Game.BeginBehindGate, acts through Game.Do,
 * SendMessage or direct calls, and advances time with EngineHost.Step or EngineHost.Run before
 * asserting. Private members are reached through reflection where a test needs them. Static state
 * such as JavaCommunication.OperatorId and the log list outlives a single test, so tests either
 * restore it or compare against a count taken first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using cn.sharesdk.unity3d;
using GameCommon;
using UnityEngine;
using Xunit;

namespace WhiteCat.Tests
{
    public class ToolTests
    {
        [Fact]
        public void BackKeyAsksAndYesQuits()
        {
            Game.BeginBehindGate();
            // The first Escape only opens the confirmation frame, so the quit flag must still be
            // false until the Yes button is clicked.
            Game.Do("key Escape");
            Assert.True(Game.Showing("UI_TipFrame_Exit"));
            Assert.Equal("是否退出游戏?", Game.Screen<UI_TipFrame_Exit>().Content.text);
            Assert.False(EngineHost.QuitRequested);

            Game.Do("click UI_TipFrame_Exit_BtnYes");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void BackKeyNoClosesAndTheGameGoesOn()
        {
            Game.BeginBehindGate();
            Game.Do("key Escape");
            // Clicking No must close the frame without quitting and leave UI_Menu on screen, and a
            // later Escape must be able to open the frame again.
            Game.Do("click UI_TipFrame_Exit_BtnNo");
            Assert.False(Game.Showing("UI_TipFrame_Exit"));
            Assert.False(EngineHost.QuitRequested);
            Assert.True(Game.Showing("UI_Menu"));

            // asked again, the question comes back
            Game.Do("key Escape");
            Assert.True(Game.Showing("UI_TipFrame_Exit"));
        }

        [Fact]
        public void BackKeyOnPcmpAsksTheOperatorAndQuitsOnItsOne()
        {
            Game.BeginBehindGate();
            // With the operator set to PCMP the game's own exit frame is not shown; the decision
            // comes back as an OnExitResult message on the JavaCommunication object, where "0"
            // keeps the game running and "1" quits.
            JavaCommunication.OperatorId = (int)OperatorType.PCMP;
            try
            {
                Game.Do("key Escape");
                Assert.False(Game.Showing("UI_TipFrame_Exit"));
                GameObject java = GameObject.Find("JavaCommunication");
                java.SendMessage("OnExitResult", "0");
                Assert.False(EngineHost.QuitRequested);

                Game.Do("key Escape");
                java.SendMessage("OnExitResult", "1");
                Assert.True(EngineHost.QuitRequested);
            }
            finally
            {
                // OperatorId is static, so it is put back to None in finally; otherwise a failed
                // assertion would leave later tests on the PCMP path.
                JavaCommunication.OperatorId = (int)OperatorType.None;
            }
        }

        [Fact]
        public void AuthorizeEndsInTheFailureCallback()
        {
            Game.Boot();
            GameObject go = new GameObject("ShareSDK");
            go.AddComponent<EvleLiaShareSDKProxy>();
            EvleLiaShareSDKAuthorize auth = go.GetComponent<EvleLiaShareSDKAuthorize>();
            // Authorize must not mark the platform as authorized, because the authorize call ends
            // in the failure callback.
            auth.Authorize(PlatformType.SinaWeibo);
            Assert.False(auth.HasAuthorized());

            // the callback the helper hands in gets the stand-in's answer
            AuthResultEvent callback = (AuthResultEvent)typeof(EvleLiaShareSDKAuthorize)
                .GetMethod("CreateCallBack", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(auth, null);
            ResponseState answer = ResponseState.Begin;
            Hashtable answerError = null;
            // Adding a handler with += builds a combined delegate, so the component's own callback
            // still runs and the lambda records the state and error it received.
            callback += (state, type, error) => { answer = state; answerError = error; };
            ShareSDK.authorize(PlatformType.SinaWeibo, callback);
            Assert.Equal(ResponseState.Fail, answer);
            Assert.NotNull(answerError);

            // sharing through the proxy answers too, without throwing
            go.GetComponent<EvleLiaShareSDKProxy>().InitPlatforms();
            // These two calls have no assertion: the test only requires that they return without
            // an exception.
            go.GetComponent<EvleLiaShareSDKProxy>().SharePlatforms("text", "", "");
        }

        /// <summary>
        /// Reads LogManager's private static messageList. Because the field is static, its contents
        /// carry over between tests unless something clears it.
        /// </summary>
        static List<string> LogList()
        {
            return (List<string>)typeof(LogManager).GetField("messageList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void LogWindowCollectsTheLastMessagesInOrder()
        {
            Game.Boot();
            GameObject go = new GameObject("LogManager");
            // The object is inactive while the component is added, so Unity delays Awake and
            // OnEnable until SetActive(true), and debugIsOn is already true when they run.
            go.SetActive(false);
            go.AddComponent<LogManager>().debugIsOn = true;
            go.SetActive(true);

            Debug.Log("first");
            Debug.Log("second");
            Debug.Log("third");
            // Each entry is prefixed by its log type, and entries stay in the order they were
            // logged.
            Assert.Equal(new[] { "[Log:]first", "[Log:]second", "[Log:]third" }, LogList().ToArray());

            Debug.LogError("bad");
            // Ten messages have now been logged, but the list holds seven: the three oldest are
            // dropped, so it runs from "[Error:]bad" through "[Log:]0" to "[Log:]5".
            for (int i = 0; i < 6; i++)
                Debug.Log(i);
            Assert.Equal(7, LogList().Count);
            Assert.Equal("[Error:]bad", LogList()[0]);
            Assert.Equal("[Log:]5", LogList()[6]);
        }

        [Fact]
        public void LogWindowOffCollectsNothing()
        {
            Game.Boot();
            // The count is taken first because the static list may still hold entries from earlier
            // tests.
            int before = LogList().Count;
            // Left with debugIsOn at its default, the component must not add the message that
            // follows.
            new GameObject("LogManager").AddComponent<LogManager>();
            Debug.Log("not kept");
            Assert.Equal(before, LogList().Count);
        }

        [Fact]
        public void FramesPerSecondShowsOnUiMainEverySecond()
        {
            Game.BeginBehindGate();
            // The check only holds when quality is not Low, so that precondition is asserted
            // first.
            Assert.NotEqual(RuntimeGlobalValue.QualityLevel.Low, RuntimeGlobalValue.QALevel);
            UIManager.Instance.ShowUI("UI_Main");
            // After 1.1 seconds at least one one-second FPS update has run; the label reads "FPS:"
            // followed by an integer, which must be 29 or 30.
            EngineHost.Run(1.1f);
            string fps = Game.Screen<UI_Main>()._fpsLabel.text;
            Assert.StartsWith("FPS:", fps);
            Assert.InRange(int.Parse(fps.Substring(4)), 29, 30);
        }

        /// <summary>
        /// Builds a bare record of the given type at the position, with unit scale, both converted
        /// by LevelItem.ToInteractVector3 and with no parameters attached.
        /// </summary>
        static InteractItem Record(InteractItemType type, Vector3 position)
        {
            InteractItem ii = new InteractItem();
            ii.type = type;
            ii.position = LevelItem.ToInteractVector3(position);
            ii.scale = LevelItem.ToInteractVector3(Vector3.one);
            return ii;
        }

        [Fact]
        public void LevelMakerTurnsItemsIntoRecordsAndBack()
        {
            Game.Boot();
            GameObject scene = new GameObject("Scene_Normal_31");
            scene.AddComponent<SceneRoot>();
            LevelMaker maker = new GameObject("LevelMaker").AddComponent<LevelMaker>();
            maker.downloadHelper = maker.gameObject.AddComponent<DownloadHelper>();
            InteractConfig coin = new InteractConfig();
            coin.type = InteractItemType.Coin;
            coin.name = "金币";
            coin.resList.Add("item_coin");
            maker._Configs.Add(coin);
            // OnSceneLoaded finds the SceneRoot just created; the coin config added before it
            // supplies the display name and the "item_coin" resource for coin records.
            maker.OnSceneLoaded();

            InteractItem coinRecord = Record(InteractItemType.Coin, new Vector3(0, 1, 5));
            IIParam_Collider sphere = new IIParam_Collider();
            coinRecord.parameters.Add(sphere);
            sphere.customSize = true;
            sphere.colliderType = IIParam_Collider.ColliderType.Sphere;
            sphere.radius = 0.7f;
            maker.AddInteract().InnerData = coinRecord;
            InteractItem path = Record(InteractItemType.Chain, new Vector3(1, 0, 10));
            IIParam_Move move = new IIParam_Move();
            path.parameters.Add(move);
            move.moveMode = IIParam_Move.MoveModel.WhiteCat;
            move.whiteCatKey = "path_1";
            maker.AddInteract().InnerData = path;
            // One step lets the added items take their data; the coin record then carries the
            // config's name as displayName, and its first item has a loaded child object.
            EngineHost.Step();
            List<InteractItem> records = maker.InnerList;
            Assert.Equal(2, records.Count);
            Assert.Equal(InteractItemType.Coin, records[0].type);
            Assert.Equal("金币", records[0].displayName);
            Assert.Equal(5f, records[0].position.z);
            Assert.Equal(10f, records[1].position.z);
            Assert.NotNull(maker._scenceInteractList[0].child);

            Object.Destroy(scene);
            // Object.Destroy only takes effect at the end of the frame, so a step runs before
            // ClearNull drops the destroyed entries.
            EngineHost.Step();
            maker.ClearNull();
            GameObject fresh = new GameObject("Scene_Normal_32");
            fresh.AddComponent<SceneRoot>();
            maker.OnSceneLoaded();
            // Setting InnerList on the new scene rebuilds one child per record, named from
            // displayName, at the recorded local position, with the sphere radius of 0.7 carried
            // over from the collider parameter.
            maker.InnerList = records;
            EngineHost.Step();

            Assert.Equal(2, fresh.transform.childCount);
            Assert.Equal("金币", fresh.transform.GetChild(0).name);
            Assert.Equal(new Vector3(0, 1, 5), fresh.transform.GetChild(0).localPosition);
            Assert.Equal(0.7f, fresh.transform.GetChild(0).GetComponent<SphereCollider>().radius);
            Assert.Equal(0.7f, maker.InnerList[0].GetParam<IIParam_Collider>().radius);
            Assert.Equal(new Vector3(1, 0, 10), fresh.transform.GetChild(1).localPosition);
            Assert.Equal(InteractItemType.Coin, maker.InnerList[0].type);
            Assert.Equal("path_1", maker.InnerList[1].GetParam<IIParam_Move>().whiteCatKey);

            // Removing index 0 deletes both the record and its scene child, leaving only the
            // chain.
            maker.RemoveInteract(0);
            EngineHost.Step();
            Assert.Single(maker.InnerList);
            Assert.Equal(1, fresh.transform.childCount);
        }

        [Fact]
        public void LevelMakerWithoutRootAddsNothing()
        {
            Game.Boot();
            LevelMaker maker = new GameObject("LevelMaker").AddComponent<LevelMaker>();
            // With no SceneRoot in the scene, AddInteract returns null and assigning InnerList
            // keeps no records.
            maker.OnSceneLoaded();
            Assert.Null(maker.AddInteract());
            maker.InnerList = new List<InteractItem> { Record(InteractItemType.Coin, Vector3.zero) };
            Assert.Empty(maker.InnerList);
        }

        [Fact]
        public void RemoteLoadsThatFailStillAnswer()
        {
            Game.Boot();
            DownloadHelper helper = new GameObject("DownloadHelper").AddComponent<DownloadHelper>();
            // localLoad is off, so both loads go to urlRoot; the test expects them to fail, giving
            // the item callback a null prefab.
            helper.localLoad = false;
            helper.urlRoot = "http://127.0.0.1:9/";
            bool called = false;
            GameObject loaded = new GameObject("not yet");
            helper.LoadItem("item_coin", (prefab) => { called = true; loaded = prefab; });
            // Up to 300 steps are allowed for the callback to arrive, and isLoading must be false
            // once it has.
            for (int i = 0; i < 300 && !called; i++)
                EngineHost.Step();
            Assert.True(called);
            Assert.Null(loaded);
            Assert.StartsWith("http://127.0.0.1:9/", helper.url);
            Assert.False(helper.isLoading);

            bool sceneCalled = false;
            helper.LoadScene("Scene_Normal_31", () => sceneCalled = true);
            for (int i = 0; i < 300 && !sceneCalled; i++)
                EngineHost.Step();
            Assert.True(sceneCalled);
            Assert.False(helper.isLoading);
        }

        [Fact]
        public void SampleJumpWithEqualGravityIsSymmetric()
        {
            Game.Boot();
            MeasuringTool tool = MeasuringTool.InstanceObj;
            Assert.Equal("MeasuringTool_ForPath", tool.gameObject.name);
            float g = tool.g_up;
            // With equal up and down gravity g and upward speed 8, the rise takes 8/g and peaks at
            // 64/(2g); with g = 20 that is 0.4 s and 1.6. Sampling at upTime returns the peak.
            Vector3 peak = tool.SampleJump(3f, 8f, 8f / g, g, g, 0f);
            Assert.Equal(8f / g, tool.upTime, 4);
            Assert.Equal(tool.upTime, tool.downTime, 4);
            Assert.Equal(64f / (2 * g), tool.topPoint, 4);
            Assert.Equal(tool.topPoint, peak.y, 4);
            for (float d = 0.05f; d < tool.upTime; d += 0.05f)
            {
                // The five-argument calls use the method's default for the last parameter, and the
                // loop asserts no shift with it: heights mirror around upTime, stay below the
                // peak, and z grows as 3 per second.
                Vector3 before = tool.SampleJump(3f, 8f, tool.upTime - d, g, g);
                Vector3 after = tool.SampleJump(3f, 8f, tool.upTime + d, g, g);
                Assert.Equal(before.y, after.y, 4);
                Assert.True(before.y < peak.y);
                Assert.Equal(3f * (tool.upTime + d), after.z, 4);
            }
            Assert.Equal(0f, tool.SampleJump(3f, 8f, 2 * tool.upTime, g, g).y, 4);

            // a hold at the peak moves the fall back by that long
            Assert.Equal(tool.topPoint, tool.SampleJump(3f, 8f, tool.upTime + 0.2f, g, g, 0.3f).y, 4);
            Assert.Equal(tool.upTime + 0.3f, tool.downTime, 4);
        }

        [Fact]
        public void CameraMovesOverFadeTimeAndBackAfterDurationAndRevert()
        {
            Game.Boot();
            LevelItem item = new GameObject("CameraAnimation").AddComponent<LevelItem>();
            item.transform.position = new Vector3(0, 0, 10);
            InteractItem ii = Record(InteractItemType.CameraAnimation, new Vector3(0, 0, 10));
            IIParam_Camera cam = new IIParam_Camera();
            cam.cameraMode = IIParam_Camera.CameraMode.ChangePostion;
            cam.targetPos = LevelItem.ToInteractVector3(new Vector3(0, 0, 3));
            cam.fadeTime = 1f;
            cam.duration = 1f;
            cam.revertTime = 1f;
            ii.parameters.Add(cam);
            item.InnerData = ii;

            GameObject camera = new GameObject("Camera");
            CameraControlForTools control = camera.AddComponent<CameraControlForTools>();
            // The camera is placed at the item position plus the offset, (0,0,10) + (0,2,-4) =
            // (0,2,6), tilted 15 degrees about x.
            control.FixCamera(new Vector3(0, 2, -4), new Vector3(15, 0, 0), item);
            Assert.Equal(new Vector3(0, 2, 6), camera.transform.position);

            // Over the 1-second fade the camera moves by the target (0,0,3) to z 9, so halfway
            // through z lies between 7 and 8.5.
            EngineHost.Run(0.5f);
            Assert.InRange(camera.transform.position.z, 7f, 8.5f);
            EngineHost.Run(1f);
            Assert.Equal(new Vector3(0, 2, 9), camera.transform.position);
            // At 1.9 seconds the 1-second duration that started at 1.0 has not ended, so the
            // camera holds at z 9.
            EngineHost.Run(0.4f);
            Assert.Equal(new Vector3(0, 2, 9), camera.transform.position);
            // At 3.2 seconds the 1-second revert has brought the camera back to (0,2,6) with its
            // 15-degree tilt; 0.2 seconds later the control component is gone.
            EngineHost.Run(1.3f);
            Assert.Equal(new Vector3(0, 2, 6), camera.transform.position);
            Assert.Equal(15f, camera.transform.eulerAngles.x, 3);
            EngineHost.Run(0.2f);
            Assert.Null(camera.GetComponent<CameraControlForTools>());
        }
    }
}
