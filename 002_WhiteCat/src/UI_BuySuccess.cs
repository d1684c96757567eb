/*
 * Shows the result of a reward or purchase: either a fit purchase or an item sprite with a count,
 * taken from a "spriteName,count" string. While open it raises the render queue of two firework
 * particle groups. On close it restores them and, unless PayFlag is 1 or 2, continues the gift
 * chain: the beginner gift and finger guide on the first pass, otherwise the experience gift or
 * showGift.
 */
using UnityEngine;
using System;

public class UI_BuySuccess : UIBase {
    public UISprite Thing;
    public UISprite ThisAlta;
    private UIAtlas LinshiAtla;
    public UILabel ThingNum;
    public GameObject[] ParicalLihua;
    public UISprite receiveText;
    public UISprite buyText;
    public UILabel buySucThingNum;
    public UISprite buySucThing;
    public UISprite buySucFit;
    private Action<bool> _callback;
    /// <summary>
    /// OnShow gives this render queue to the first particle group's materials and 3010 to the
    /// second group's; OnHide puts both back to 3000.
    /// </summary>
    private int MotifyRenderQuene = 3015;

    public static void Thinglist(Action<bool> callback = null)
    {
        object u = callback;
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        // Both branches refresh the coin displays and close; PayFlag 2 also sends ZZGUpLevel.
        if (clickedObj.name == "UI_BuySucRightBtn")
        {
            if (UI_SelFit.PayFlag == 2)
            {
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.UIEventNotify(UIEventType.ZZGUpLevel, true);
                UIManager.Instance.CloseUI("UI_BuySuccess");
            }
            else
            {
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.Instance.CloseUI("UI_BuySuccess");
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < this.ParicalLihua[0].transform.childCount; i++)
        {
            // Because sharedMaterial is changed, every renderer that uses the same material gets
            // the new queue too.
            this.ParicalLihua[0].transform.GetChild(i).renderer.sharedMaterial.renderQueue = MotifyRenderQuene;
        }
        for (int j = 0; j < this.ParicalLihua[1].transform.childCount;j++)
        {
            ParicalLihua[1].transform.GetChild(j).renderer.sharedMaterial.renderQueue = 3010;
        }
        Debuger.Log(_parameterExtend);
        if (this._parameterExtend != null)
        {
            // A fit purchase hides the item sprite, count and receive text, and shows the fit
            // sprite and buy text. It records the purchase by setting role 101 to level 1 and
            // Gift_Fit_Status to 1.
            if(this._parameterExtend == "FitBuySuccess")
            {
                buySucThingNum.gameObject.active = false;
                buySucThing.gameObject.active = false;
                receiveText.active = false;

                buySucFit.gameObject.active = true;
                buyText.active = true;

                SaveDataManager.setRoleLevel(101, 1);
                SaveDataManager.Gift_Fit_Status = 1;
            }else
            {
                // Expects "spriteName,count", e.g. "UI_BuyScu_Coin,3000": p[0] is the sprite and
                // p[1] the label text. The string needs a comma for p[1] to exist.
                string[] p = this._parameterExtend.ToString().Split(',');
                if(p[0].Length >= 9)
                {
                    // Names that start with the 9-character prefix "UI_BuyScu" are looked up in
                    // ThisAlta's atlas, so Thing's current atlas is saved in LinshiAtla and
                    // swapped out. Other names restore the saved atlas when there is one.
                    if (p[0].Substring(0, 9) == "UI_BuyScu")
                    {
                        this.LinshiAtla = this.Thing.atlas;
                        this.Thing.atlas = this.ThisAlta.atlas;
                        // The sprite name is set only when the atlas holds it; otherwise Thing
                        // keeps its previous sprite.
                        if (Thing.atlas.GetSprite(p[0]) != null)
                        {
                            this.Thing.spriteName = p[0];
                        }
                    }
                    else
                    {
                        if (this.LinshiAtla != null)
                        {
                            this.Thing.atlas = this.LinshiAtla;
                        }
                        if (Thing.atlas.GetSprite(p[0]) != null)
                        {
                            this.Thing.spriteName = p[0];
                        }
                    }
                }else
                {
                    if (this.LinshiAtla != null)
                        {
                        this.Thing.atlas = this.LinshiAtla;
                        }
                    if (Thing.atlas.GetSprite(p[0]) != null)
                    {
                        this.Thing.spriteName = p[0];
                    }
                }
                Thing.MakePixelPerfect();
                this.ThingNum.text = p[1];
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // With PayFlag 1 or 2, both the particle queues and the gift chain are left alone.
        if (UI_SelFit.PayFlag != 1 && UI_SelFit.PayFlag != 2)
        {
            for (int i = 0; i < this.ParicalLihua[1].transform.childCount; i++)
            {
                this.ParicalLihua[1].transform.GetChild(i).renderer.sharedMaterial.renderQueue = 3000;
            }
            for (int j = 0; j < this.ParicalLihua[0].transform.childCount; j++)
            {
                this.ParicalLihua[0].transform.GetChild(j).renderer.sharedMaterial.renderQueue = 3000;
            }
            // Guide_TaskProgress 0 marks the first pass: the beginner gift status and the progress
            // are set to 1 before the Beginner gift is shown. When that gift closes, the finger
            // guide starts on "Menu" with FingerGuide_Task 11, whether or not the gift was taken.
            if (SaveDataManager.Guide_TaskProgress == 0)
            {
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "领取登录奖励");
                SaveDataManager.Gift_Beginner_Status = 1;
            
                SaveDataManager.Guide_TaskProgress = 1;
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "新手礼包反馈");
                UI_Gift.Show("Beginner", (b) =>
                {
                    if (b)
                    {
                        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "領取新手礼包");
                    }
                    UIManager.Instance.ShowUI("UI_Guide_Finger", null);
                    UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Menu");
                    SaveDataManager.FingerGuide_Task = 11;
                });
            }
            else
            {
                // Later passes set the progress to -1 and offer the Experience gift while its
                // status is 0; otherwise they fall through to showGift.
                SaveDataManager.Guide_TaskProgress = -1;
                if(SaveDataManager.Gift_Experience_Status == 0)
                {
                    UI_Gift.Show("Experience", (bb) =>
                    {
                    });
                }
                else
                {
                    showGift();
                }
            }
        }
            
    }

    /// <summary>
    /// 礼包
    /// </summary>
    public void showGift()
    {
        //显示超值
        if (SaveDataManager.Gift_SuperValue_Status == 0)
        {
            // The SuperValue gift comes first while its status is 0; the Fit and Super gifts are
            // considered only after that.
            UI_Gift.Show("SuperValue", (b) =>
            {
            });
        }
        else
        {
            // When exactly one of Fit and Super has status 0, that one is shown; when both are 1,
            // nothing is shown.
            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1)
            {
                UI_Gift.Show("Fit", null);
            }
            else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
            {
                UI_Gift.Show("Super", null);
            }
            if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
            {
                // With both at 0, Range(0, 100) yields 0 to 99, so 0 to 49 (half the values) show
                // Fit and the rest show Super.
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    UI_Gift.Show("Fit", null);
                }
                else
                {
                    UI_Gift.Show("Super", null);
                }
            }
        }
    }
}
