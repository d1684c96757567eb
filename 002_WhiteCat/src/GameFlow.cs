/*
 * Drives start-up and top-level game state. Awake subscribes to the cartoon event. Start either
 * shows the opening cartoon on a first game or runs the OnStart coroutine at once. OnStart loads
 * config tables, preloads audio, waits for the loading screen to close, starts the payment SDK and
 * the signature check, prepares save data and enters RunReady or Wait through the states
 * registered in SetUpFSM. The same object builds the local player, pets, mounts and boss, handles
 * the back key, and settles purchases. Pay and UpdateAfterPrompt share static fields, because a
 * purchase can finish later inside a prompt callback.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;
using System.Collections;
using System;

public class GameFlow : FSMOwner<GameFlow>
{
    float progressValue = 0;
    public static GameFlow Instance = null;

    static int coin;//1为金币，2为钻石
    static bool IsCucces = false;//角色购买是否成功
    /// <summary>
    /// Price and origin of the pending purchase. Pay stores them so that UpdateAfterPrompt can
    /// complete the purchase after the prompt closes.
    /// </summary>
    static int pPayNum = 0;
    static bool IsPay = false;
    static int fromId;
    /// <summary>
    /// Running totals for one run, held on the singleton.
    /// </summary>
    public SettlementData OneTurnData = new SettlementData();
    public override void Awake()
    {

        FramesPerSecond.AutoSetQuality();

        Instance = this;

        // A true payload on this event starts OnStart. This is how loading begins after the
        // cartoon that Start shows on a first game.
        GlobalEvent.Instance.Subscribe("Is_Play_Cartoon", OnEvent);

        base.Awake();
    }
    private void OnEvent(string eventId, object para)
    {
        if (eventId == "Is_Play_Cartoon" && (bool)para)
        {
            StartCoroutine("OnStart");
            Debuger.Log("GameFlow Start...");
        }
    }
    public void Start()
    {
        progressValue = 0;
        // IsFirstGame 0 shows the cartoon and leaves loading to the Is_Play_Cartoon event. Any
        // other value starts loading immediately.
        if (SaveDataManager.IsFirstGame == 0)
        {
            UIManager.Instance.ShowUI("UI_Cartoon", null);
        }
        else
        {
            StartCoroutine("OnStart");
            Debuger.Log("GameFlow Start...");
        }
    }
    //登陆日志
    public void GetLogDate()
    {
        // LastLoginDate holds DateTime.Now.Date.ToString(), so a new day is detected by plain
        // string inequality in the current culture's date format.
        if (SaveDataManager.LastLoginDate != null)
        {
            if (SaveDataManager.LastLoginDate != DateTime.Now.Date.ToString())
            { 
                // A new calendar day clears the received-reward flag, restarts task conditions and
                // shows the daily login panel.
                SaveDataManager.LastLoginDate = DateTime.Now.Date.ToString();
                SaveDataManager.EverydayLogBtn = "UI_EveryDayLogin_RewardBtn";
                SaveDataManager.IsRecReward = 0;
                TaskAssetManager.Instance.RestartCondition();
                TaskAssetManager.Instance.TalkingDataInfo();
                UIManager.Instance.ShowUI("UI_DailyLogIn",null);
            }
            else
            {
                // On the same day the login panel keeps reappearing until the reward is marked
                // received. Only after that can a gift offer appear.
                if (SaveDataManager.IsRecReward == 0)
                {
                    SaveDataManager.EverydayLogBtn = "UI_EveryDayLogin_RewardBtn";
                    UIManager.Instance.ShowUI("UI_DailyLogIn", null);
                }
                else
                {
                    // Gift chain: the SuperValue gift is offered while its status is 0. After
                    // that, if exactly one of Fit and Super is still 0, that one is offered. If
                    // both are 0, one is picked at random, and if both are 1 nothing is shown.
                    if (SaveDataManager.Gift_SuperValue_Status == 0)
                    {
                        JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超值礼包推送次数");
                        UI_Gift.Show("SuperValue", (b) =>
                        {
                        });
                    }
                    else
                    {
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
                        {
                            JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包推送次数");
                            UI_Gift.Show("Fit", (bb) =>
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包反馈次数");
                                if (bb)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包购买次数");
                                }
                            });
                        }
                        else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包推送次数");
                            UI_Gift.Show("Super", (bb) =>
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包购买次数");
                                if (bb)
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包反馈次数");
                                }
                            });
                        }

                        // This check is separate from the one above, but the status combinations
                        // cannot overlap, so at most one gift opens.
                        if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                        {
                            // Range(0, 100) yields 0 to 99, so values 0 to 49 pick Fit and the
                            // other half picks Super.
                            if (UnityEngine.Random.Range(0, 100) < 50)
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包推送次数");
                                UI_Gift.Show("Fit", (bb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包反馈次数");
                                    if (bb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "合体礼包购买次数");
                                    }
                                });
                            }
                            else
                            {
                                JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包推送次数");
                                UI_Gift.Show("Super", (bb) =>
                                {
                                    JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包购买次数");
                                    if (bb)
                                    {
                                        JavaCommunication.Instance.OnTDEvent("推送效果", "开始游戏推送", "超级礼包反馈次数");
                                    }
                                });
                            }
                        }
                    }
                }
            }           
        }
        else
        {
            // No stored date means a first login. Tasks and the date are initialised and the panel
            // is shown, but IsRecReward is left as it is.
            TaskAssetManager.Instance.RestartCondition();
            TaskAssetManager.Instance.TalkingDataInfo();
            SaveDataManager.LastLoginDate = DateTime.Now.Date.ToString();
            SaveDataManager.EverydayLogBtn = "UI_EveryDayLogin_RewardBtn";
            UIManager.Instance.ShowUI("UI_DailyLogIn",null);
        }
    }
    IEnumerator OnStart()
    {
        yield return new WaitForSeconds(1f);
        UIManager.Instance.ShowUI("UI_LoadingStart",null);
        RuntimeGlobalValue.MainUICamera = GameObject.FindObjectOfType<UICamera>();
        RuntimeGlobalValue.GlbDirLit = GameObject.Find("_MainLight");
        float percent = 0;
        // Set before the GetData calls below so every table is read through LoadFileFunc.
        DataFileManager.Instance.LoadFileFunc = LoadFileFunc;

        yield return null;

        // The return values are discarded; the tables are only requested here, during the loading
        // screen.
        DataFileManager.Instance.GetData<SceneData>("SceneList");
        DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");
        DataFileManager.Instance.GetData<SoundData>("SoundList");
        DataFileManager.Instance.GetData<RoleData>("Role");
        DataFileManager.Instance.GetData<TaskData>("TaskList");
        DataFileManager.Instance.GetData<AchieveData>("AchieveList");
        DataFileManager.Instance.GetData<MountData>("MountList");
        DataFileManager.Instance.GetData<ItemsData>("ItemsData");
        DataFileManager.Instance.GetData<PetData>("Pet");
        DataFileManager.Instance.GetData<RewardData>("RewardList");
        DataFileManager.Instance.GetData<MountData>("MountList");

        // The progress values sent to the loading screen are fixed milestones (0.3, 0.4, 0.8, 1),
        // not measured fractions.
        UIManager.UIEventNotify(UIEventType.UIProgress, 0.3f);

        Debuger.Log("datafile ok...");

        // GetComponents also returns disabled components, so every Behaviour on this object is
        // switched on once the tables are requested.
        Behaviour[] coms = gameObject.GetComponents<Behaviour>();
        foreach (Behaviour com in coms)
        {
            com.enabled = true;
        }
        yield return null;

        UIManager.UIEventNotify(UIEventType.UIProgress, 0.4f);
        progressValue = 0.4f;

        UIManager.UIEventNotify(UIEventType.UIProgress, 0.8f);

        // Waits for the audio preload coroutine to finish before full progress is reported.
        yield return StartCoroutine(AudioAssetManager.Instance.PreLoadAsset());

        yield return new WaitForSeconds(1f);

        UIManager.UIEventNotify(UIEventType.UIProgress, 1f);

        // Holds here for as long as the loading screen is showing, so nothing below runs while it
        // is visible.
        while (UIManager.Instance.IsShowing("UI_LoadingStart"))
        {
            yield return null;
        }

        //支付SDK
        JavaCommunication.Instance.InitSDK();
        
        //联网验证
        Debuger.Log("--------------------联网验证开始-----");
        // Started without yield, so the online check runs alongside the rest of this method rather
        // than before it.
        StartCoroutine(SignatureVerify.OnSignatureVerifyOnline());


        SaveDataManager.EndLessModePlayerName = "我";
        // Signature mode 0 skips the check. Otherwise an incorrect signature logs a message and
        // ends the coroutine without setting any state.
        if (JavaCommunication.SignatureVerify == 0 || SignatureVerify.IsCorrect())
        {
            // First launch only: marks the game as entered, starts the guide at step 1 and gives
            // role 1 level 1.
            if (SaveDataManager.FirstEnterGame == 0)
            {
                SaveDataManager.FirstEnterGame = 1;
                SaveDataManager.GuideProgress = 1;

                SaveDataManager.setRoleLevel(1, 1);
            }
            //英雄初始化等级
            if (SaveDataManager.PetLevelInit == 0)
            {
                // Pets 1 to 4 get level 0 once. PetLevelInit then stops this from repeating on
                // later launches.
                for (int i = 1; i <= 4; i++)
                {
                    SaveDataManager.setPetLevel(i, 0);
                }
                SaveDataManager.PetLevelInit = 1;
            }
            // The value 222 resets role 101 to level 0 and switches back to role 1. The flag is
            // cleared to 0 on every start afterwards.
            if (SaveDataManager.FingerGuide_Task == 222)
            {
                SaveDataManager.setRoleLevel(101, 0);
                SaveDataManager.CurrentRoleID = 1;
            }

            SaveDataManager.FingerGuide_Task = 0;

            // Guide_TouchFinish 0 means the touch guide has not run: it is marked 1 and play goes
            // straight to RunReady. Any other value is set to -1, and the menu, daily login, main
            // task and daily task are set up before entering Wait.
            if (SaveDataManager.Guide_TouchFinish == 0)
            {
                SaveDataManager.Guide_TouchFinish = 1;
                SetState((long)GameState.RunReady);
            }
            else
            { 
                SaveDataManager.Guide_TouchFinish = -1;
                UIManager.Instance.ShowUI("UI_Menu", null);
                //登陆日志
                GetLogDate();
                TaskAssetManager.Instance.TakeMainTask();
                TaskAssetManager.Instance.TakeDailyTask();
                Instance.SetState((long)GameState.Wait);
            }
        }
        else
        {
            Debuger.Log("!!! Illegal Signature !!!");
            yield return null;
        }
    }

    /// <summary>
    /// Registered as the DataFileManager loader. Any exception from AssetLoader is logged, and the
    /// file is reported as empty content.
    /// </summary>
    private string LoadFileFunc(string name)
    {
        try
        {
            return AssetLoader.Instance.LoadFile(name);
        }
        catch
        {
            Debuger.Log("Not Find ConfigFile=" + name);
            return string.Empty;
        }
    }

    public override void Update()
    {
        base.Update();
        //检测返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //MP返回键特殊处理
            if (JavaCommunication.OperatorId == (int)OperatorType.PCMP)
            {
                // For the PCMP operator the SDK exit dialog decides. Only the result "1" ends the
                // analytics session and quits; any other result leaves the game running.
                JavaCommunication.Instance.Exit((result) =>
                {
                    if (result == "1")
                    {
                        TalkingDataGA.OnEnd();
                        Application.Quit();
                    }
                    else
                    { }
                });
            }
            else
            {
                // Other operators get the in-game confirm dialog, and declining closes that
                // dialog.
                UI_TipFrame_Exit.ShowTip("提  示", "是否退出游戏?", (b) =>
                {
                    if (b)
                    {
                        TalkingDataGA.OnEnd();
                        Application.Quit();
                    }
                    else
                    {
                        UIManager.Instance.CloseUI("UI_TipFrame_Exit", false);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Registers ten states, each keyed by its GameState value cast to long, so SetState must be
    /// called with the same long ids.
    /// </summary>
    protected override void SetUpFSM()
    {
        base.SetUpFSM();
        this._FSM.AddState(new G_StartState((long)GameState.Start));
        this._FSM.AddState(new G_RunReadyState((long)GameState.RunReady));
        this._FSM.AddState(new G_RunEndState((long)GameState.RunEnd));
        this._FSM.AddState(new G_EndlessMode((long)GameState.EndlessMode));
        this._FSM.AddState(new G_LevelMode((long)GameState.LevelMode));
        this._FSM.AddState(new G_TravelMode((long)GameState.TravelMode));
        this._FSM.AddState(new G_RewardMode((long)GameState.RewardMode));
        this._FSM.AddState(new G_WaitState((long)GameState.Wait));
        this._FSM.AddState(new G_GuideMode((long)GameState.GuideMode));
        this._FSM.AddState(new G_BossMode((long)GameState.BossMode));
    }

    public GameObject LocalPlayerObj { get; private set; }
    public int LocalPlayerStatus { get; set; }

    #region 创建的玩家
    /// <summary>
    /// Builds the local player on its layer and keeps it across scene loads. It attaches the shared
    /// components plus a role behaviour found by name, e.g. CurrentRoleID 3 adds the component
    /// named P3_Behaviour, and resets LocalPlayerStatus to 0.
    /// </summary>
    public GameObject CreateLocalPlayer(string name)
    {

        GameObject player = PlayerAssetManager.CreatePlayer(name,GlobalEnumDefine.LayerIdForLocalPlayer);
        GameObject.DontDestroyOnLoad(player);
        player.AddComponent<PlayerAnimationController>();
        player.AddComponent<Pawn>();
        player.AddComponent<PathFinding>();
        player.AddComponent(string.Format("P{0}_Behaviour", SaveDataManager.CurrentRoleID));
        player.AddComponent<ScenceInteractPlayerReceive>();
        Debuger.Log("进游戏时为对象添加组件");
        this.LocalPlayerObj = player;
        LocalPlayerStatus = 0;

        return player;
    }
    /// <summary>
    /// Same construction as CreateLocalPlayer, but the model comes from the role table and the
    /// behaviour name comes from roleID rather than the saved current role.
    /// </summary>
    public GameObject CreateLocalPlayerByRoleID(int roleID)
    {
        string roleModel = RoleAssetmanager.Instance.GetRoleModel(roleID);
        GameObject player = PlayerAssetManager.CreatePlayer(roleModel,GlobalEnumDefine.LayerIdForLocalPlayer);
        GameObject.DontDestroyOnLoad(player);
        player.AddComponent<PlayerAnimationController>();
        player.AddComponent<Pawn>();
        player.AddComponent<PathFinding>();
        player.AddComponent(string.Format("P{0}_Behaviour", roleID));
        player.AddComponent<ScenceInteractPlayerReceive>();
        Debuger.Log("进游戏时为对象添加组件");
        this.LocalPlayerObj = player;
        LocalPlayerStatus = 0;

        return player;
    }

    
    /// <summary>
    /// Creates a pet from a model name on the pet layer and keeps it across scene loads.
    /// </summary>
    public GameObject CreatePet(string name)
    {
        GameObject pet = PetAssetManager.CreatPet(name,GlobalEnumDefine.LayerIdForPet);//pet 层级
        GameObject.DontDestroyOnLoad(pet);
        pet.AddComponent<PetBehaviour>();
        return pet;
    }
    public GameObject CreatePetByID(int petID)
    {
        List<PetData> data = DataFileManager.Instance.GetData<PetData>("Pet");
        if (data != null && data.Count > 0)
        {
            // petID is a 1-based list position, not matched against PetData.ID, so petID 1 takes
            // the first row of the Pet table. An empty or missing table returns null.
            PetData p = data[petID - 1];
            GameObject pet = PetAssetManager.CreatPet(p.Model,GlobalEnumDefine.LayerIdForPet);//pet 层级
            GameObject.DontDestroyOnLoad(pet);
            pet.AddComponent<PetBehaviour>();
            int lv = SaveDataManager.getPetLevel(p.ID);
            pet.GetComponent<PetBehaviour>().SkillType = p.SkillType;
            return pet;
        }
        return null;
    }
    /// <summary>
    /// Mounts go on layer 9 and are placed at zero under parent at half scale. They take the first
    /// two entries of GetMountSkill as their two skills, so that list needs at least two items.
    /// </summary>
    public GameObject CreateMountByID(int mountID, Transform parent = null)
    {
        GameObject mount = MountAssetManager.CreateMount(MountAssetManager.Instance.GetMountModel(mountID),9);//Mount 层级
        mount.transform.parent = parent;
        mount.transform.localPosition = Vector3.zero;
        mount.transform.localEulerAngles = Vector3.zero;
        mount.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

        mount.AddComponent<MountBehaviour>();
        mount.GetComponent<MountBehaviour>().SkillOne = MountAssetManager.Instance.GetMountSkill(mountID)[0];
        mount.GetComponent<MountBehaviour>().SkillTwo = MountAssetManager.Instance.GetMountSkill(mountID)[1];
        GameObject.DontDestroyOnLoad(mount);
        return mount;
    }

    public GameObject CreateBoss(int id = 0,Transform parent = null)
    {
        // Always loads the same prefab from the pets folder and sets layer 9 on the whole
        // hierarchy.
        GameObject boss = Instantiate(AssetLoader.Instance.LoadAsset("mount_02_feilong","Prefabs/Pets/")) as GameObject;
        boss.transform.parent = parent;
        boss.transform.localPosition = Vector3.zero;

        boss.AddComponent<BossBehaviour>();
        UIManager.SetLayerRecursively(boss, 9);
        return boss;
    }


    #endregion

    #region 充值
    /// <summary>
    /// Returns at once, true only when the balance already covered the price. Example: PayType 1,
    /// PayNum 50 and CoinCount 80 leave 30 and return true. With CoinCount 20 a buy prompt opens
    /// and false is returned; the outcome arrives later through UpdateAfterPrompt.
    /// </summary>
    public static bool Pay(int PayType, int PayNum, int Fid)
    {
        coin = PayType;
        pPayNum = PayNum;
        IsCucces = false;
        IsPay = false;
        fromId = Fid;
        if (PayType == 1)
        {
            if (SaveDataManager.CoinCount >= PayNum)
            {
                SaveDataManager.CoinCount -= PayNum;
                IsCucces = true;
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.Instance.CloseUI("UI_TipFrame", false);
            }
            else
            {
                UI_BuyPrompt.Show("Coin", (bb) =>
                {
                    if (bb)
                    {
                        UpdateAfterPrompt(0);
                        UIManager.Instance.CloseUI("UI_TipFrame", false);
                        UI_TipFrame_Alone.ShowTip("充值提示", "购买成功 !", null);
                    }
                    else { UpdateAfterPrompt(1); }
                });
            }
        }
        else if (PayType == 2)
        {
            if (SaveDataManager.DiamondCount >= PayNum)
            {
                SaveDataManager.DiamondCount -= PayNum;
                IsCucces = true;
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.Instance.CloseUI("UI_TipFrame", false);
            }
            else
            {
                UI_BuyPrompt.Show("Diamond", (bb) =>
                {
                    if (bb)
                    {
                        UpdateAfterPrompt(0);
                        UIManager.Instance.CloseUI("UI_TipFrame", false);
                        UI_TipFrame_Alone.ShowTip("充值提示", "购买成功 !", null);
                    }
                    else { UpdateAfterPrompt(1); }
                });
            }
        }
        else if (PayType == 3)//宠物碎片: 收集够数即可
            IsCucces = SaveDataManager.CollectPetchip >= PayNum;
        // PayType 3 deducts nothing. A PayType other than 1 to 3 leaves the false set at the
        // start.
        return IsCucces;
    }
    /// <summary>
    /// Result 0 deducts the saved price from the saved currency's balance as it stands at this call
    /// and flags success. It then notifies the screen chosen by fromId: 0 for role unlock, 1 for
    /// pet unlock, anything else for a generic buy result. IsPay is set in every case.
    /// </summary>
    public static void UpdateAfterPrompt(int result)
    {
        if (result == 0)
        {
            if (coin == 1)
            {
                SaveDataManager.CoinCount -= pPayNum;
            }
            else if (coin == 2)
            {
                SaveDataManager.DiamondCount -= pPayNum;
            }
            IsCucces = true;
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            if (fromId == 0)
            {
                UIManager.UIEventNotify(UIEventType.UnlockRole, true);
            }
            else if (fromId == 1)
            {
                UIManager.UIEventNotify(UIEventType.UnlockPet, true);
            }
            else
            {
                UIManager.UIEventNotify(UIEventType.BuyResult, true);
            }
        }
        else
        {
        }
        IsPay = true;
    }
    #endregion
}
