/*
 * Drives the in-run HUD: points, distance, FPS and tip labels, the skill button with its cooldown
 * countdown, the protection item button, and an arena opponent score that follows the player's.
 * Game code reaches it through UIManager events that Init registers and Dispose removes, and
 * through the TaskCondition delegate that routes task progress into GetCondition. Event handlers,
 * clicks and the repeating OnCoolDown callback share the cooldown state. OnShow resets that state
 * for each run, and OnHide stops any running countdown.
 */
using UnityEngine;
using System.Collections;
using System;
using GameCommon;

public class UI_Main : UIBase
{
    public UILabel _ProtectCount;
    public UILabel _pointsLabel;
    public UILabel _distanceLabel;
    public UISprite _transformBgSp;
    public UISprite _transformSp;
    public UILabel _transformLabel;
    public Transform _transformEffect;
    public Transform _sheildEffect;
    public GameObject parent;
    public GameObject _pauseButton;
    public GameObject _gameTip;
    public GameObject _ArenaTips;
    public UISprite _ArenaPlayerHead;
    public UISprite _ArenaPalyerTag;
    public UILabel _ArenaPlayerName;
    public UILabel _ArenaPlayerScore;
    private GameObject PreviewCamera;
    private GameObject showPrefabTip;
    /// <summary>
    /// Cooldown length in seconds, which is also the starting value of the countdown label.
    /// </summary>
    private float _cdTime = 15f;
    /// <summary>
    /// Set from skill activation until the countdown reaches zero. It blocks new activations and
    /// lets StartCDProgress resume a paused countdown.
    /// </summary>
    private bool _startCoolDown;
    private float _elapseTime;
    public UILabel _fpsLabel;
    public UILabel _tipsLabel;
    public UILabel _addLabel;
    public UISprite _addBianshenName;

    public bool _skillBtnEnable = true;

	protected override void Init()
	{
		base.Init();
		UIManager.RegisterUIEventHander(UIEventType.ShowPoints, OnEvent);
		UIManager.RegisterUIEventHander(UIEventType.ShowDisctance, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowFPS, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowMainTips, OnEvent);
		UIManager.RegisterUIEventHander(UIEventType.ShowSkillTransform, OnEvent);
		UIManager.RegisterUIEventHander(UIEventType.ShowSkillSheild, OnEvent);
		UIManager.RegisterUIEventHander(UIEventType.StartCDProgress, OnEvent);
		UIManager.RegisterUIEventHander(UIEventType.StopCDProgress, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.DisableMainSkill, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowPauseBtn, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ShowGameTip, OnEvent);

        TaskAssetManager.Instance.TaskCondition = new TaskAssetManager.SendCondition(GetCondition);
    }

   

    /// <summary>
    /// Spawns the progress prefab and announces the milestone only when no tip is live, the count
    /// is a milestone according to IsShowTip, and GameArenaTag is 0. The values go out as int[3] in
    /// the order current, amounts, taskType.
    /// </summary>
    private void GetCondition(int current, int amounts,int taskType)
    {
        if (showPrefabTip == null)
        {
            if (IsShowTip(current, amounts))
            {
                if (SaveDataManager.GameArenaTag == 0)
                {
                    showPrefabTip = NGUITools.AddChild(parent, AssetLoader.Instance.LoadPreAsset("ShowProgress"));

                    showPrefabTip.transform.localPosition = new Vector3(-151f, -135f, 0f);
                    UIManager.UIEventNotify(UIEventType.UIShowTip, new int[3] { current, amounts, taskType });//通知任务Tips
                }
            }
        }
    }

	protected override void Dispose()
	{
		UIManager.UnregisterUIEventHander(UIEventType.ShowPoints, OnEvent);
		UIManager.UnregisterUIEventHander(UIEventType.ShowDisctance, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowFPS, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowMainTips, OnEvent);
		UIManager.UnregisterUIEventHander(UIEventType.ShowSkillTransform, OnEvent);
		UIManager.UnregisterUIEventHander(UIEventType.ShowSkillSheild, OnEvent);
		UIManager.UnregisterUIEventHander(UIEventType.StartCDProgress, OnEvent);
		UIManager.UnregisterUIEventHander(UIEventType.StopCDProgress, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.DisableMainSkill, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowPauseBtn, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.ShowGameTip, OnEvent);
		base.Dispose();
	}

    /// <summary>
    /// One handler serves every registered HUD event and branches on eventType. The meaning of
    /// parma depends on the branch.
    /// </summary>
    private void OnEvent(UIEventType eventType, object parma)
    {
		if (eventType == UIEventType.ShowPoints)
		{
            // Points only ever move up on screen: a value below what the label already shows is
            // ignored, which is why OnShow resets the label to 0.
            int arenaPlayerPoint = int.Parse(parma.ToString());
            if (int.Parse(_pointsLabel.text) > arenaPlayerPoint)
                return;
			_pointsLabel.text = string.Format("{0:0}", arenaPlayerPoint);
            // Unity's int Random.Range excludes its upper bound, so the offset is -10 to -2 when
            // ArenaResult is 1 and +1 to +9 otherwise. For example, 500 points with ArenaResult 1
            // gives the opponent 490 to 498. The opponent label also never goes down.
            if (SaveDataManager.ArenaResult == 1)
                arenaPlayerPoint += UnityEngine.Random.Range(-10, -1);
            else
                arenaPlayerPoint += UnityEngine.Random.Range(1, 10);
            if (int.Parse(_ArenaPlayerScore.text) > arenaPlayerPoint)
                return;
            _ArenaPlayerScore.text = string.Format("{0:0}", arenaPlayerPoint);
		}
		else if (eventType == UIEventType.ShowDisctance)
		{
			_distanceLabel.text = string.Format("{0:0}", parma);

            // Each distance update pulls the current score and raises ShowPoints, which this same
            // handler is registered for, so points refresh whenever distance does.
            int score = RewardAssetManager.Instance.CurrentScore();

            UIManager.UIEventNotify(UIEventType.ShowPoints, score);
		}
		else if (eventType == UIEventType.ShowFPS)
		{
			_fpsLabel.text = string.Format("FPS:{0:0}", parma);
		}
        else if (eventType == UIEventType.ShowMainTips)
        {
            _tipsLabel.text = parma.ToString();
        }
		else if (eventType == UIEventType.ShowSkillTransform)
		{
			// Cancels any running countdown and clears its state so the button is ready at once,
			// then loads the cooldown for the role ID in parma.
			CancelInvoke("OnCoolDown");
			_startCoolDown = false;
			_elapseTime = 0f;
            _cdTime = getCDTimeByRoleID(int.Parse(parma.ToString()));

            // The background sprite name acts as the mode flag: the Transform click tests for this
            // exact name to choose between the transform and missile skills.
            _transformBgSp.spriteName = "UI_Menu_Tranform";
            _transformEffect.gameObject.active = true;
            _sheildEffect.gameObject.active = false;
            _transformLabel.active = false;
            _transformSp.fillAmount = 0;
		}
        else if (eventType == UIEventType.ShowSkillSheild)
        {
            // Makes the same reset as ShowSkillTransform but with the shield icon, so a later
            // click takes the missile branch.
            CancelInvoke("OnCoolDown");
            _startCoolDown = false;
            _elapseTime = 0f;
            _cdTime = getCDTimeByRoleID(int.Parse(parma.ToString()));

            _transformBgSp.spriteName = "UI_Menu_Ivicible";
            _transformEffect.gameObject.active = false;
            _sheildEffect.gameObject.active = true;
            _transformLabel.active = false;
            _transformSp.fillAmount = 0;
        }
		else if (eventType == UIEventType.StopCDProgress)
		{
			// Pauses without clearing _startCoolDown or the label, so StartCDProgress resumes from
			// the remaining seconds.
			CancelInvoke("OnCoolDown");
		}
		else if (eventType == UIEventType.StartCDProgress)
		{
			if (_startCoolDown)
			{
				InvokeRepeating("OnCoolDown", 0f, 1f);
			}
		}
        else if (eventType == UIEventType.DisableMainSkill)
        {
            // Shows the button fully covered with no effect. _skillBtnEnable is left unchanged, so
            // the Transform branch still handles clicks.
            CancelInvoke("OnCoolDown");
            _startCoolDown = false;
            _elapseTime = 0f;
            _transformEffect.gameObject.active = false;
            _sheildEffect.gameObject.active = false;
            _transformLabel.active = false;
            _transformSp.fillAmount = 1;
        }
        else if (eventType == UIEventType.ShowPauseBtn)
        {
            if (int.Parse(parma.ToString()) == 0)
            {
                _pauseButton.active = false;
            }
            else
            {
                _pauseButton.active = true;
            }
        }
        else if (eventType == UIEventType.ShowGameTip)
        {
            if (parma.ToString() == "EnergyUp")
            {
                PlayGameTip("UI_Main_EnergyUp");
            }
            else if (parma.ToString() == "Magnet")
            {
                PlayGameTip("UI_Main_Magnet");
            }
            else if (parma.ToString() == "Shield")
            {
                PlayGameTip("UI_Main_Sheild");
            }
        }
    }

    /// <summary>
    /// Clicks are routed by object name, so renaming a button in the scene stops its branch from
    /// firing.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "PauseButton")
        {
            UIManager.Instance.ShowUI("UI_PauseMenu");
        }
        else if (clickedObj.name == "SlideButton")
        {
          
        }
        else if (clickedObj.name == "JumpButton")
        {
                // Runs only while FirsGuide is 0: it puts the player into the first jump state and
                // then sets the flag, so later presses skip this.
                if (SaveDataManager.FirsGuide == 0)
                {
                    PlayerBehaviour tPlayer = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
                    tPlayer.SetState((long)PlayerState.eJump_1);
                    SaveDataManager.FirsGuide = 1;
                }
                
         
        }
        else if (clickedObj.name == "Protection")
        {
            // The stored count is read from the label, which OnShow fills from SaveDataManager.
            // Afterwards the label is rewritten from the decremented saved count so the two stay
            // equal.
            if (int.Parse(_ProtectCount.text) > 0 && !((GameFlow.Instance.GetState((long)GameState.EndlessMode)) as G_EndlessMode).invincible)
            {
                GameFlow.Instance.LocalPlayerObj.AddComponent<ShieldControl>().ControlType = InteractItemType.Shield;
                SaveDataManager.ProtectionProCount -= 1;
                JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "护盾使用次数");
                _ProtectCount.text = SaveDataManager.ProtectionProCount.ToString();
            }
        }
        else if (clickedObj.name == "Transform" && _skillBtnEnable)
        {
            // This is recorded on every press that passes _skillBtnEnable, even during cooldown.
            SaveDataManager.FingerGuide_SkillClickStatus = 1;
            if (!_startCoolDown)
            {
                PlayerBehaviour tPlayer = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
                //兔子和幽灵鲨技能
                if (_transformBgSp.spriteName == "UI_Menu_Tranform")
                {
                    // The transform skill starts only when CurrentState is 0; in any other state
                    // the press is ignored and no cooldown begins.
                    if (tPlayer.CurrentState == 0)
                    {
                        //做一次判定，
                        GameFlow.Instance.LocalPlayerStatus = 1;
                        tPlayer.gameObject.AddComponent<RabbitControl>();
                        _startCoolDown = true;
                        _transformSp.active = false;
                        _transformEffect.gameObject.active = false;
                        _sheildEffect.gameObject.active = false;
                        _transformLabel.active = true;
                        // OnCoolDown subtracts one from this label per tick and stops when it
                        // reaches 0.
                        _transformLabel.text = _cdTime.ToString();
                        int localPlayerID;
                        // Uses the relay role when it is non-zero, otherwise the current role, and
                        // plays the sound only for IDs below 100.
                        if (SaveDataManager.RelayRoleID != 0)
                            localPlayerID = SaveDataManager.RelayRoleID;
                        else
                            localPlayerID = SaveDataManager.CurrentRoleID;
                        if (localPlayerID < 100)
                        {
                            AudioController.Instance.Stop();
                            AudioController.Instance.Play(SoundID.UI_RoleTransform, localPlayerID);
                        }
                        //埋点
                        JavaCommunication.Instance.OnTDEvent("主动按键", "主动按键", "使用主动变身的次数");
                        //开始增加计时
                        InvokeRepeating("OnCoolDown", 0f, 1f);
                    }
                }
                else// 无敌技能
                {

                    if (GameFlow.Instance.LocalPlayerObj.GetComponent<TransformMissileControl>() != null)
                    {
                        Destroy(GameFlow.Instance.LocalPlayerObj.GetComponent<TransformMissileControl>());
                    }
                    GameFlow.Instance.LocalPlayerObj.AddComponent<TransformMissileControl>();
                    _startCoolDown = true;
                    _transformSp.active = false;
                    _transformEffect.gameObject.active = false;
                    _sheildEffect.gameObject.active = false;
                    _transformLabel.active = true;
                    _transformLabel.text = _cdTime.ToString();
                    //埋点
                    JavaCommunication.Instance.OnTDEvent("主动按键", "主动按键", "使用主动技能按键的次数");
                    //开始增加计时
                    InvokeRepeating("OnCoolDown", 0f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// The ranges overlap at 100 and 500, and the first matching branch wins. Amounts of 100 uses
    /// steps of 20, amounts of 500 uses steps of 100, and amounts of 800 uses multiples of 400.
    /// Above 2000, or for negative amounts, only 1000, 2000 and the total count; for example, 3000
    /// tips at 1000, 2000 and 3000.
    /// </summary>
    public bool IsShowTip(int current, int amounts)
    {
        if (amounts >= 0 && amounts <= 100)
        {
            if (current == 20 || current == 40 || current == 60 || current == 80 || current == 100)
                return true;
            else
                return false;
        }
        else if (amounts >= 100 && amounts <= 500)
        {
            if (current == 100 || current == 200 || current == 300 || current == 400 || current == 500)
                return true;
            else
                return false;
        }
        else if (amounts >= 500 && amounts <= 2000)
        {
            if (current == 400 || current == 800 || current == 1200 || current == 1600 || current == 2000)
                return true;
            else
                return false;
        }
        else
        {
            if (current == 1000 || current == 2000 || current == amounts)
                return true;
            else
                return false;
        }

    }

    /// <summary>
    /// Takes the world position of the points label's parent and shifts it 0.13 right and 0.11
    /// down.
    /// </summary>
    public Vector3 PointsPos
    {
        get
        {
            Vector3 v = _pointsLabel.gameObject.transform.parent.position;
            v.x += 0.13f;
            v.y -= 0.11f;
            return v;
        }
    }
    

    protected override void OnShow()
    {
        // Resets for a new run. The zeroed labels are also the floors that ShowPoints parses and
        // refuses to go below.
        _ProtectCount.text = SaveDataManager.ProtectionProCount.ToString();
        base.OnShow();

        _pointsLabel.text = string.Format("{0:0}", "1");
        _startCoolDown = false;
        _transformSp.active = false;
        _transformLabel.active = false;
        NGUITools.SetActive(_gameTip, false);
        _pointsLabel.text = string.Format("0");
        _distanceLabel.text = string.Format("0");
        _ArenaPlayerScore.text = string.Format("0");
        // The cooldown comes from the current role. Role IDs above 100 get the shield icon and
        // effect, and all others get the transform icon.
        _cdTime = getCDTimeByRoleID(SaveDataManager.CurrentRoleID);
        _transformBgSp.spriteName = "UI_Menu_Tranform";
        _transformEffect.gameObject.active = true;
        _sheildEffect.gameObject.active = false;
        if (SaveDataManager.CurrentRoleID > 100)
        {
            _transformBgSp.spriteName = "UI_Menu_Ivicible";
            _transformEffect.gameObject.active = false;
            _sheildEffect.gameObject.active = true;
        }
        _ArenaTips.active = false;
        // Arena runs show the opponent panel, with the tag hidden at scale 2 and alpha 0 and its
        // tweens rewound.
        if (SaveDataManager.GameArenaTag == 1)
        {
            _ArenaTips.active = true;
            _ArenaPlayerHead.spriteName = "UI_Main_ArenaTip_Role" + SaveDataManager.ArenaPlyerRoleID.ToString();
            _ArenaPlayerName.text = SaveDataManager.ArenaPlayerName;
            _ArenaPalyerTag.gameObject.SetActive(false);
            _ArenaPalyerTag.transform.localScale = new Vector3(2, 2, 2);
            _ArenaPalyerTag.alpha = 0;
            _ArenaPalyerTag.GetComponent<TweenAlpha>().ResetToBeginning();
            _ArenaPalyerTag.GetComponent<TweenScale>().ResetToBeginning();
        }
    }

    /// <summary>
    /// Stops the countdown and clears its flag, so a hidden HUD keeps no cooldown running into the
    /// next show.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        _startCoolDown = false;
        _transformSp.active = false;
        _transformLabel.active = false;
        CancelInvoke("OnCoolDown");
    }

    /// <summary>
    /// The first tick, which runs immediately, only reveals the overlay at full fill. Each later
    /// tick removes 1/_cdTime of the fill and one second from the label. With a _cdTime of 15, the
    /// label reaches 0 after 15 more ticks, about 16 seconds in all. At that point the ready effect
    /// returns and the repeat is cancelled.
    /// </summary>
    private void OnCoolDown()
    {
        if (_startCoolDown)
        {
            if (!_transformSp.active)
            {
                _transformSp.active = true;
                _transformSp.fillAmount = 1;
                _transformLabel.active = true;
            }
            else
            {
                _transformSp.fillAmount -= (1 / _cdTime);
                _transformLabel.text = (int.Parse(_transformLabel.text) - 1).ToString();
                if (int.Parse(_transformLabel.text) <= 0)
                {
                    _transformSp.fillAmount = 1;
                    _transformSp.active = false;
                    _transformLabel.active = false;
                    _startCoolDown = false;
                    _transformEffect.gameObject.active = true;
                    _sheildEffect.gameObject.active = false;
                    if (SaveDataManager.CurrentRoleID > 100)
                    {
                        _transformEffect.gameObject.active = false;
                        _sheildEffect.gameObject.active = true;
                    }
                    CancelInvoke("OnCoolDown");
                }
            }

        }
    }

    /// <summary>
    /// Roles below 100 use their saved interval, and role 3 loses 10 seconds when the pet in the
    /// chosen slot has ID 4. Roles of 100 and above use 20, or 10 with that same pet.
    /// </summary>
    private float getCDTimeByRoleID(int roleID)
    {
        float cdTime = 0f;
        if (roleID < 100)
        {
            cdTime = SaveDataManager.GetRoleIDInterval(roleID);
            if (roleID == 3 && SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton) == 4)
                cdTime -= 10;
        }
        else
        {
            cdTime = 20f;
            if (SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton) == 4)
                cdTime -= 10;
        }
        return cdTime;
    }

    /// <summary>
    /// Restarting the coroutine by name cancels any tip already animating, so the new tip plays
    /// from the beginning.
    /// </summary>
    private void PlayGameTip(string logoName)
    {
        NGUITools.SetActive(_gameTip.gameObject, true);
        if (logoName == "boss来袭")
        {
            Helper.FindChildByName(transform, "TopLeftAnchor").gameObject.SetActive(false);
        }
        _gameTip.GetComponent<UISprite>().spriteName = logoName;
        _gameTip.GetComponent<UISprite>().MakePixelPerfect();
        StopCoroutine("TipShowEffect");
        StartCoroutine("TipShowEffect");
    }
    /// <summary>
    /// The tip pops to 1.2 over 0.25 s, snaps back to 1, holds for 1.5 s, then grows to 2 while
    /// fading out over 1 s. Scale and alpha are then reset instantly before it is hidden, so the
    /// next tip starts visible.
    /// </summary>
    IEnumerator TipShowEffect()
    {
        TweenScale.Begin(_gameTip, 0.25f, Vector3.one * 1.2f);
        yield return new WaitForSeconds(0.25f);
        TweenScale.Begin(_gameTip, 0.01f, Vector3.one * 1f);
        yield return new WaitForSeconds(1.5f);
        TweenScale.Begin(_gameTip, 1f, Vector3.one * 2f);
        TweenAlpha.Begin(_gameTip, 1f, 0f);
        yield return new WaitForSeconds(1f);
        TweenScale.Begin(_gameTip, 0f, Vector3.one * 0.5f);
        TweenAlpha.Begin(_gameTip, 0f, 1f);
        NGUITools.SetActive(_gameTip, false);
    }
}
