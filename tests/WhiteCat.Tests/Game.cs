// The tests' way into the game: each test starts from an empty save in its own data folder, builds the
// first scene as the start program does, and drives it with the start program's own commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WhiteCat.Tests
{
    public static class Game
    {
        /// <summary>An empty save in a new folder, and the first scene, as on a first start.</summary>
        public static void Boot()
        {
            NewSave();
            Program.BuildScene();
        }

        static void NewSave()
        {
            EngineHost.Reset(Path.Combine(Path.GetTempPath(), "whitecat-tests", Guid.NewGuid().ToString("N")));
            UI_SelFit.PayFlag = 0; // a static: a new process starts without a pending fit purchase
        }

        /// <summary>
        /// A start past the intro: the tables load, a tap closes the loading screen and the licence gate
        /// refuses; then the test does what GameFlow.OnStart does past the gate, as a first start.
        /// </summary>
        public static void BeginBehindGate()
        {
            NewSave();
            SaveDataManager.IsFirstGame = 1;
            Program.BuildScene();
            for (int i = 0; i < 60 && !(Screen<UI_LoadingStart>() != null && Screen<UI_LoadingStart>().TouchStart.activeSelf); i++)
                EngineHost.Run(0.5f);
            Do("tap");
            if (SaveDataManager.FirstEnterGame == 0)
            {
                SaveDataManager.FirstEnterGame = 1;
                SaveDataManager.GuideProgress = 1;
                SaveDataManager.setRoleLevel(1, 1);
            }
            if (SaveDataManager.PetLevelInit == 0)
            {
                for (int i = 1; i <= 4; i++)
                    SaveDataManager.setPetLevel(i, 0);
                SaveDataManager.PetLevelInit = 1;
            }
            SaveDataManager.FingerGuide_Task = 0;
            SaveDataManager.Guide_TouchFinish = -1;
            UIManager.Instance.ShowUI("UI_Menu", null);
            GameFlow.Instance.GetLogDate();
            TaskAssetManager.Instance.TakeMainTask();
            TaskAssetManager.Instance.TakeDailyTask();
            GameFlow.Instance.SetState((long)GameState.Wait);
            EngineHost.Run(0.5f);
        }

        /// <summary>One command of the start program: click, tap, swipe, key, type, wait.</summary>
        public static void Do(string command)
        {
            Program.Command(command);
        }

        public static bool Showing(string screen)
        {
            return UIManager.Instance.IsShowing(screen);
        }

        public static T Screen<T>() where T : UIBase
        {
            return UIManager.Instance.GetUI(typeof(T).Name) as T;
        }

        /// <summary>
        /// A click whose purchase the test answers itself, before the stand-in's answer comes: plays the
        /// pay SDK's Java side answering the pending purchase as paid.
        /// </summary>
        public static void ClickAnsweredPaid(string name)
        {
            Assert.True(UICamera.Click(GameObject.Find(name)));
            GameObject.Find("JavaCommunication").SendMessage("OnPurchaseResult", "0");
            EngineHost.Run(0.5f);
        }
    }
}
