/*
 * Drives the screen that combines the BeiBeiTu and ZhaZhaGui roles into role 101. OnShow clears
 * the flags and calls initRoleFit, which reads role 101's saved level. At zero it plays a timed
 * preview through playFit and the OnFitStart and OnFitStartNext coroutines, then shows the Play
 * and Fit buttons and a one-time gift push. Above zero it shows only the Use button. Fit opens a
 * gift popup until BeiBeiTu and ZhaZhaGui meet its level checks, and purchase events call back
 * into it; the integer flags shared by clicks, coroutines and initRoleFit keep a running animation
 * from being restarted.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class UI_SelFit : UIBase
{
    GameObject Role;

    GameObject player;

    public UISprite RoleName;

    int Linshi = 1;

    // 三个角色图片
    public GameObject[] roleshow;

    public UISlider[] rolepro;

    private Animation _animation;

    /// <summary>
    /// Set to 1 whenever this screen opens a gift popup and back to 0 in OnShow; nothing in this
    /// class reads it.
    /// </summary>
    public static int PayFlag = 0;

    // 升级按钮
    public GameObject btn_LeveUp;

    // 等级显示
    public UILabel lab_Level;

    // 跑动属性
    public UILabel lab_Pros1;

    // 弹跳属性
    public UILabel lab_Pros2;

    // 三个按钮
    public UISprite spr_Use;

    public UISprite spr_Play;

    public UISprite spr_Fit;

    public UISprite spr_Fit_Fee;

    // 当前钱的滑动条
    public UISlider CurrentScoreSlider;
    // 当前钱币的滑动条
    public UISlider CurrentCoinSlider;

    // 更换或升级时标记
    private int FitFlag = 0;
    
    /// <summary>
    /// 1 while a preview or fit animation is pending; Play clicks and the fit branch of Fit are
    /// ignored until OnFitStartNext or initRoleFit clears it.
    /// </summary>
    private int FitProssFlag = 0;

    /// <summary>
    /// 0 means no animation was requested, 1 means a preview was started by initRoleFit, and 2
    /// means a real fit was started by Fit; OnFitStartNext commits the transformation only when it
    /// sees 2.
    /// </summary>
    private int FitPlayFlag = 0;

    /// <summary>
    /// Limits OnFitFirstPush to one run per showing of the screen; only OnShow sets it back to 0.
    /// </summary>
    private int FitEnterPlay = 0;

    public static int IsUserClothers = 0;

    #region Override Method

    /// <summary>
    /// Subscribes OnEvent to the gift-result events, so purchases made in popups opened by Fit come
    /// back to this screen.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.FitBuyFirstTime, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.BBTUpLevel, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ZZGUpLevel, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.ZZGBuy, OnEvent);
    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        // A first-time purchase or a ZhaZhaGui upgrade re-runs Fit, so its level checks are
        // evaluated again with the new levels.
        if (eventType == UIEventType.FitBuyFirstTime)      // 买合体跳这
        {
            Fit();
        }

        if (eventType == UIEventType.ZZGUpLevel)       // 炸弹升级执行
        {
            Fit();
        }
        if (eventType == UIEventType.ZZGBuy)       // 购买炸弹成功
        {
            UI_Menu_PreShow.Instance.RoleFit((int)RoleAssetType.ZhaZhaGui, (int)RoleAssetType.ZhaZhaGui);
        }
        #endregion
    }
    public void RoleProShow(int id, int level)
    {
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick);
        Linshi = 0;
        // Buttons are matched by GameObject name, so renaming one in the scene leaves its branch
        // unreached.
        if (clickedObj.name == "UI_SelRole_Fit")
        {
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.GetCombineRobot, 1);      // 推送机器人界面的点击推送按钮

            JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "点合体推送", "推送数");

            Fit();
        }
        if (clickedObj.name == "UI_SelRole_Return")
        {
            // 停止音效播放
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);

            // Effects tagged "Effect" are destroyed before the menu is shown, so they do not carry
            // over into it.
            GameObject[] effectobj = GameObject.FindGameObjectsWithTag("Effect");
            if (effectobj.Length > 0)
            {
                for (int i = 0; i < effectobj.Length; i++)
                {
                    Destroy(effectobj[i]);
                }
            }

            UI_Menu_Preview.isScale = true;
            UI_Menu_PreShow.Instance.DesCurrentFit();
            UI_Menu_PreShow.Instance.DesCurrentRoleFitObject();
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
            Debuger.Log("Return UI_Menu");
            UIManager.Instance.CloseUI("UI_SelFit");
            UIManager.Instance.ShowUI("UI_Menu", null);

        }
        if (clickedObj.name == "UI_SelRole_Use")
        {
            // 停止音效播放
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            // Use makes role 101 the current role, then tears down the same way as Return.
            SaveDataManager.CurrentRoleID = 101;
            UI_Menu_Preview.isScale = true;
            Hide();
            UI_Menu_PreShow.Instance.DesCurrentFit();
            UI_Menu_PreShow.Instance.DesCurrentRoleFitObject();
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
            Debuger.Log("Return UI_Menu");
            var rd = DataFileManager.Instance.GetData<RoleData>("Role");
            UIManager.Instance.CloseUI("UI_SelFit");
            UIManager.Instance.ShowUI("UI_Menu", null);

        }

        // While an animation runs, FitProssFlag is 1 and the click is ignored; otherwise
        // initRoleFit restarts the preview because the previous pass left FitPlayFlag at 0.
        if (clickedObj.name == "UI_SelRole_Play" && FitProssFlag == 0)
        {
            FitProssFlag = 1;

            initRoleFit();
        }
    }
    /// <summary>
    /// First stage of the chain started by playFit: it waits 5 s, removes the current fit, then
    /// starts OnFitStartNext, so initRoleFit runs again 7.5 s after playFit.
    /// </summary>
    private IEnumerator OnFitStart()
    {
        yield return new WaitForSeconds(5f);
        UI_Menu_PreShow.Instance.DesCurrentFit();
        StartCoroutine("OnFitStartNext");
    }

    private IEnumerator OnFitStartNext()
    {
        yield return new WaitForSeconds(2.5f);
        // Example: Fit sets FitPlayFlag to 2, so here the role transforms, role 101 is saved at
        // level 1 and initRoleFit shows Use; a preview leaves it at 1 and initRoleFit switches to
        // the button layout.
        if (FitPlayFlag == 2)
        {
            UI_Menu_PreShow.Instance.RoleTransformFit(0);
            FitFlag = 1;
            FitProssFlag = 0;
            FitPlayFlag = 0;
            SaveDataManager.setRoleLevel(101, 1);
            SaveDataManager.Gift_Fit_Status = 1;
        }
        else
        {
            FitProssFlag = 1;
        }
        initRoleFit();
    }

    /// <summary>
    /// All flags are cleared so each visit starts with a fresh preview; the current pet and role
    /// are removed before initRoleFit builds the fit models.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        FitFlag = 0;
        FitProssFlag = 0;
        FitPlayFlag = 0;
        FitEnterPlay = 0;
        PayFlag = 0;
        UI_Menu_PreShow.Instance.DesCurrentPet();
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        Debuger.Log(SaveDataManager.CurrentRoleID);
        roleshow[0].GetComponent<UIToggle>().isChecked = true;

        UI_Menu_PreShow.Instance.DesCurrentRole();
        initRoleFit();

        Linshi = SaveDataManager.CurrentRoleID;
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// Rebuilds the screen from role 101's saved level; it is reached from OnShow, the Play click,
    /// OnFitStartNext and Fit.
    /// </summary>
    private void initRoleFit()
    {
        int level = SaveDataManager.getRoleLevel(101);

        lab_Level.text = level.ToString();
        if (level <= 0)
        {
            FitFlag = 0;
            FitProssFlag = 0;
            UI_Menu_PreShow.Instance.RoleFit((int)RoleAssetType.BeiBeiTu, (int)RoleAssetType.BeiBeiTu);
            UI_Menu_PreShow.Instance.RoleFit((int)RoleAssetType.ZhaZhaGui, (int)RoleAssetType.ZhaZhaGui);
            UI_Menu_PreShow.Instance.RoleTransformFit(0);
            // With no ZhaZhaGui owned, preview scaling is turned off and the BeiBeiTu model is
            // changed as well.
            if (SaveDataManager.getRoleLevel((int)RoleAssetType.ZhaZhaGui) < 1)
            {
                UI_Menu_Preview.isScale = false;
                UI_Menu_PreShow.Instance.RoleFitChange((int)RoleAssetType.BeiBeiTu);
            }
            UI_Menu_PreShow.Instance.RoleFitChange((int)RoleAssetType.ZhaZhaGui);
            // While the level stays 0 this alternates: a pass that finds 0 sets 1 and plays the
            // preview with every button hidden, and the next pass from OnFitStartNext finds 1,
            // sets 0 and shows Play, Fit and the fee sprite.
            if (FitPlayFlag == 0)
            {
                FitPlayFlag = 1;

                playFit();
                spr_Use.gameObject.SetActive(false);
                spr_Play.gameObject.SetActive(false);
                spr_Fit.gameObject.SetActive(false);
                spr_Fit_Fee.gameObject.SetActive(false);
            }
            else
            {
                FitPlayFlag = 0;
                spr_Use.gameObject.SetActive(false);
                spr_Play.gameObject.SetActive(true);
                spr_Fit.gameObject.SetActive(true);
                spr_Fit_Fee.gameObject.SetActive(true);
                
                if (FitEnterPlay == 0)
                {
                    FitEnterPlay = 1;
                    StartCoroutine("OnFitFirstPush");
                }
            }
        }
        else
        {
            // Once combined, only the Use button is offered.
            UI_Menu_PreShow.Instance.RoleTransformFit(0);
            spr_Use.gameObject.SetActive(true);
            spr_Play.gameObject.SetActive(false);
            spr_Fit.gameObject.SetActive(false);
            spr_Fit_Fee.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Waits 0.6 s after the buttons appear, logs an analytics event, opens the "Fit" gift popup
    /// and logs a second event from its callback.
    /// </summary>
    IEnumerator OnFitFirstPush()
    {
        yield return new WaitForSeconds(0.6f);


        // 合体礼包编码打开
        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "进合体页面推送", "推送数");

        PayFlag = 1;
        UI_Gift.Show("Fit", (b) =>
        {
            JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "进合体页面推送", "推送反馈");
        });
    }
    private void DefaultSelRole()
    {
    }

    /// <summary>
    /// Marks an animation as in progress before starting the timed coroutine chain, so clicks
    /// during the 7.5 s are blocked.
    /// </summary>
    private void playFit()
    {

        FitProssFlag = 1;
        UI_Menu_Preview.isScale = true;
        AudioController.Instance.Play(SoundID.UI_Fit, 101);
        UI_Menu_PreShow.Instance.RoleFitMove();
        StartCoroutine("OnFitStart");
    }

    /// <summary>
    /// The three checks run in order and only the first failing one opens a popup; e.g. BeiBeiTu at
    /// its upper level with ZhaZhaGui at 0 opens only "ZZGBuy" and skips the fit.
    /// </summary>
    public void Fit() 
    {
        bool useablefit = true;
        if (SaveDataManager.getRoleLevel((int)RoleAssetType.BeiBeiTu) < RoleAssetmanager.Instance.GetLevelUpper((int)RoleAssetType.BeiBeiTu))
        {
            PayFlag = 1;
            JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "合体弹出满级兔购买");
            UI_Gift.Show("BBTUpLevel");
            useablefit = false;
        }
        else if (SaveDataManager.getRoleLevel((int)RoleAssetType.ZhaZhaGui) <= 0)
        {
            PayFlag = 1;
            UI_Gift.Show("ZZGBuy");
            useablefit = false;
        }
        else if (SaveDataManager.getRoleLevel((int)RoleAssetType.ZhaZhaGui) < RoleAssetmanager.Instance.GetLevelUpper((int)RoleAssetType.ZhaZhaGui))
        {
            PayFlag = 1;
            UI_Gift.Show("ZZGUpLevel");
            useablefit = false;
        }
        if (useablefit) 
        {
            // Role 101's level is saved right away and again in OnFitStartNext; FitPlayFlag 2
            // tells that coroutine to commit the transformation.
            if (FitFlag == 0 && FitProssFlag == 0)
            {
                
                SaveDataManager.setRoleLevel(101, 1);
                SaveDataManager.Gift_Fit_Status = 1;
                FitProssFlag = 1;
                FitPlayFlag = 2;
                playFit();
            }
            else if (FitProssFlag == 0)
            {
                UI_Menu_PreShow.Instance.DesCurrentRoleFitObject();
                initRoleFit();
                FitFlag = 0;
            }
        
        }
    }
}
