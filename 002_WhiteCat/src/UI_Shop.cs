/*
 * Shop panel that switches between coin and diamond tabs and runs paid purchases. The layout of
 * each tab depends on SaveDataManager.getRoleLevel(101): above 0 it shows the "Old" panel,
 * otherwise the new panel plus UI_Shop_Super. A purchase button stores its index in coin, calls
 * JavaCommunication.Purchase with UpdateCoin as the callback, and logs an OnTDEvent. UpdateCoin
 * later reads coin to decide which reward to grant. Opening the shop sends AudioRolePauseBtn 0,
 * and the return button sends AudioRolePauseBtn 1 together with UIChangeRotate 1.
 */
using UnityEngine;
using GameCommon;

public class UI_Shop : UIBase {
    public UIButton UI_ShopCoinSelect;           //金币专区按钮已选中按钮指向
    public UIButton UI_ShopCoinUnSelect;         //金币专区按钮未选中按钮指向
    public UIButton UI_ShopDiamondSelect;        //钻石专区按钮已选中按钮指向
    public UIButton UI_ShopDiamondUnSelect;      //钻石专区按钮未选中按钮指向
    public GameObject UI_Shop_CoinShop;          //金币专区按钮
    public GameObject UI_Shop_DiamondShop;       //钻石专区
    public GameObject UI_Shop_CoinShopOld;          //金币专区按钮
    public GameObject UI_Shop_DiamondShopOld;       //钻石专区
    public GameObject UI_Shop_Super;             //合成
    /// <summary>
    /// Index of the purchase in progress, written by each buy button just before Purchase and read
    /// by UpdateCoin when the result arrives. If another buy starts before the callback, the later
    /// index is the one rewarded.
    /// </summary>
    private int coin = 0;

    void Awake() {
        base.Awake();
        // Paired with the unregister in OnDestroy, so the static handler list never keeps calling
        // a destroyed shop.
        UIManager.RegisterUIEventHander(UIEventType.UIShopClose, OnEvent);
    }

    void OnDestroy() {
        base.OnDestroy();
        UIManager.UnregisterUIEventHander(UIEventType.UIShopClose, OnEvent);
    }

    /// <summary>
    /// Any UIShopClose event hides this panel through OnHide, whatever the parameter is.
    /// </summary>
    void OnEvent(UIEventType eventType, object parma) {
        if (eventType == UIEventType.UIShopClose) {
            OnHide();
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj) {
        base.OnClickEventEntry(clickedObj);
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "UI_Shop_Return") {
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.Instance.CloseUI("UI_Shop", false);
        }
        else if (clickedObj.name == "UI_Shop_CoinBtn1") {
            // Set before Purchase so the field already holds the right index if the callback runs
            // straight away.
            coin = 0;
            JavaCommunication.Instance.Purchase(0, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "4元金币购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_CoinBtn2") {
            coin = 1;
            JavaCommunication.Instance.Purchase(1, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "6元金币购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_CoinBtn3") {
            coin = 2;
            JavaCommunication.Instance.Purchase(2, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "9元金币购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_CoinBtn4") {
            coin = 3;
            JavaCommunication.Instance.Purchase(3, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_DiamondBtn1") {
            coin = 4;
            JavaCommunication.Instance.Purchase(4, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "4元钻石购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_DiamondBtn2") {
            coin = 5;
            JavaCommunication.Instance.Purchase(5, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "6元钻石购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_DiamondBtn3") {
            coin = 6;
            JavaCommunication.Instance.Purchase(6, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "9元钻石购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_DiamondBtn4") {
            coin = 7;
            JavaCommunication.Instance.Purchase(7, UpdateCoin);
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_CoinBtnSuper") {
            // PayFlag is set before the Fit gift opens, so the gift and later UI_SelFit can tell
            // the offer came from a payment path.
            UI_SelFit.PayFlag = 1;
            UI_Gift.Show("Fit", (b)=> {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "进合体页面推送", "推送反馈" );
            });            
            JavaCommunication.Instance.OnTDEvent("计费点购买情况", "68元钻石购买次数", "由商城购买");
        }
        else if (clickedObj.name == "UI_Shop_Coin_Select" || clickedObj.name == "UI_Shop_Coin_UnSelect") {
            // Tab switch: first hide every tab state and panel, then turn on only the ones for the
            // chosen tab. This leaves no panel from the other tab visible, whatever state came
            // before.
            UI_ShopCoinUnSelect.active = false;                                         // 关闭金币专区未选中设置
            UI_ShopDiamondSelect.active = false;                                         // 关闭钻石专区选中设置
            UI_Shop_DiamondShop.active = false;
            UI_Shop_DiamondShopOld.active = false;
            UI_Shop_Super.active = false;
            UI_Shop_CoinShopOld.active = false;
            UI_Shop_CoinShop.active = false;

            UI_ShopDiamondUnSelect.active = true;                                        //打开钻石专区未选中设置
            UI_ShopCoinSelect.active = true;                                             //打开金币专区选中设置
            // Role 101 at level 1 or higher gets the Old coin panel. At level 0 the new coin panel
            // is shown together with the Super panel.
            if (SaveDataManager.getRoleLevel(101) > 0)
            {
                UI_Shop_CoinShopOld.active = true;                                           // 打开金币专区按钮
            }
            else
            {
                UI_Shop_Super.active = true;    
                UI_Shop_CoinShop.active = true;                                             // 打开金币专区按钮
            }


        }
        else if (clickedObj.name == "UI_Shop_Diamond_Select" || clickedObj.name == "UI_Shop_Diamond_UnSelect") {
            // Mirror of the coin tab: clear everything, then show the diamond selected state and
            // the diamond panel that fits role 101's level.
            UI_ShopCoinSelect.active = false;                                           // 关闭金币专区选中设置
            UI_ShopDiamondUnSelect.active = false;                                      // 关闭钻石专区未选中设置
            UI_Shop_CoinShop.active = false;                                            //清理界面
            UI_Shop_CoinShopOld.active = false;                                            //清理界面
            UI_Shop_DiamondShop.active = false;
            UI_Shop_DiamondShopOld.active = false;
            UI_Shop_Super.active = false;
            UI_ShopCoinUnSelect.active = true;                                          //打开金币专区未选中设置
            UI_ShopDiamondSelect.active = true;                                         //打开钻石专区选中设置
            if (SaveDataManager.getRoleLevel(101) > 0)
            {
                UI_Shop_DiamondShopOld.active = true;                                         // 打开钻石专区按钮
            }
            else
            {
                UI_Shop_Super.active = true;      
                UI_Shop_DiamondShop.active = true;                                       //打开钻石专区按钮
            }
            

        }
    }

    /// <summary>
    /// Order matters: the audio pause notice goes out first, Defaultshop then lays out the tabs,
    /// and only after that is the Fit gift pushed on top for players whose role 101 is still below
    /// level 1.
    /// </summary>
    protected override void OnShow() {
        Debuger.Log("-----------------OnShow" );
        base.OnShow();
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        Defaultshop();
        // Each time the shop opens while role 101 is below level 1, the Fit gift pops up again and
        // an analytics push is counted.
        if (SaveDataManager.getRoleLevel(101) < 1)
        {
            JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "商店界面合体支付宝礼包推送次数");
            UI_SelFit.PayFlag = 1;
            UI_Gift.Show("Fit", (b) =>
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "进合体页面推送", "推送反馈");
            });
        }
        
    }

    /// <summary>
    /// Resets all nine tab objects to hidden, then picks the starting tab from _parameterExtend.
    /// "CoinBtn+" or null opens the coin tab, and "DiamondBtn+" opens the diamond tab. Any other
    /// non-null value leaves every tab object hidden.
    /// </summary>
    public void Defaultshop()
    {
        UI_ShopCoinSelect.active = false;
        UI_ShopCoinUnSelect.active = false;
        UI_ShopDiamondSelect.active = false;
        UI_ShopDiamondUnSelect.active = false;
        UI_Shop_CoinShop.active = false;
        UI_Shop_DiamondShop.active = false;
        UI_Shop_CoinShopOld.active = false;
        UI_Shop_DiamondShopOld.active = false;
        UI_Shop_Super.active = false;

        // Null falls through to the coin tab, which is the default when ShowUI passes no
        // parameter.
        if (_parameterExtend != null)
        {

            if (_parameterExtend.ToString() == "CoinBtn+")
            {
                if (SaveDataManager.getRoleLevel(101) > 0)
                {
                    UI_Shop_CoinShopOld.active = true;
                }
                else
                {
                    UI_Shop_CoinShop.active = true;
                    UI_Shop_Super.active = true;
                }
                UI_ShopCoinSelect.active = true;
                UI_ShopDiamondUnSelect.active = true;
            }
            else if (_parameterExtend.ToString() == "DiamondBtn+")
            {
                if (SaveDataManager.getRoleLevel(101) > 0)
                {
                    UI_Shop_DiamondShopOld.active = true;
                }
                else
                {
                    UI_Shop_DiamondShop.active = true;
                    UI_Shop_Super.active = true;
                }
                UI_ShopCoinUnSelect.active = true;
                UI_ShopDiamondSelect.active = true;
            }
        }
        else
        {
            if (SaveDataManager.getRoleLevel(101) > 0)
            {
                UI_Shop_CoinShopOld.active = true;
            }
            else
            {
                UI_Shop_CoinShop.active = true;
                UI_Shop_Super.active = true;
            }
            UI_ShopCoinSelect.active = true;
            UI_ShopDiamondUnSelect.active = true;
        }
        
    }

    /// <summary>
    /// Only forwards to the base hide, and it is the path that both UIShopClose and case 103 of
    /// UpdateCoin take.
    /// </summary>
    protected override void OnHide() {
       

        base.OnHide();
    }

    /// <summary>
    /// Purchase callback. A result of 0 means success: the reward is picked by coin, Recharge grows
    /// by that item's price, a success tip is shown, and UpdataCoinData is sent so coin displays
    /// refresh. Example: coin 2 and result 0 add 28000 coins and 9 to Recharge. Any other result
    /// shows only the failure tip and changes no saved data. A coin value with no case still shows
    /// the success tip and sends the refresh.
    /// </summary>
    public void UpdateCoin(int result) {
        if (result == 0) {
            switch (coin) {
                case 0:
                    SaveDataManager.CoinCount += 8000;
                    SaveDataManager.Recharge += 4;
                    break;

                case 1:
                    SaveDataManager.CoinCount += 20000;
                    SaveDataManager.Recharge += 6;
                    break;
                case 2:
                    SaveDataManager.CoinCount += 28000;
                    SaveDataManager.Recharge += 9;
                    break;
                case 3:
                    SaveDataManager.CoinCount += 120000;
                    SaveDataManager.Recharge += 29;
                    break;
                case 4:
                    SaveDataManager.DiamondCount += 40;
                    SaveDataManager.Recharge += 4;
                    break;
                case 5:
                    SaveDataManager.DiamondCount += 80;
                    SaveDataManager.Recharge += 6;
                    break;
                case 6:
                    SaveDataManager.DiamondCount += 140;
                    SaveDataManager.Recharge += 9;
                    break;
                case 7:
                    SaveDataManager.DiamondCount += 580;
                    SaveDataManager.Recharge += 29;
                    break;      
                case 101:
                    SaveDataManager.CoinCount += 300000;
                    SaveDataManager.Recharge += 58;
                    break;
                case 102:
                    SaveDataManager.DiamondCount += 1450;
                    SaveDataManager.Recharge += 58;     
                    break;
                case 103:
                    // Sets role 101 to level 1, which switches the shop to its Old panels from
                    // then on. It also raises roles 1 and 2 to level 30, hides the shop, and opens
                    // UI_SelFit.
                    SaveDataManager.setRoleLevel(101, 1);
                    SaveDataManager.setRoleLevel(1, 30);
                    SaveDataManager.setRoleLevel(2, 30);
                    SaveDataManager.Recharge += 68;
                        OnHide();
                        UIManager.Instance.ShowUI("UI_SelFit", null);
                    break;           
                default:
                    break;
            }
            UI_TipFrame_Alone.ShowTip("充值提示", "购买成功!");
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        }
        else {
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试!");
        }

    }
}
