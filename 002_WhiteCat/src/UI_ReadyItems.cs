/*
 * One purchasable item cell in the ready-screen grid. The buy button first unregisters the
 * BuyResult handler of every sibling cell, then pays in coins or diamonds depending on the pay
 * icon. A successful payment adds one to the item count or, for the random item, rolls a reward. A
 * failed payment registers this cell's OnEvent, so a later BuyResult event applies to this item
 * only. iPay records which branch OnEvent should take, and the random roll feeds both a
 * coin-or-item reward and a score bonus.
 */
using UnityEngine;
using GameCommon;

public class UI_ReadyItems : UIBase 
{
    //参数一道具名字
    //道具的名称
    public UILabel ProName;
    //参数二道具价格
    //道具的价格
    public UILabel ProPrice;
    //道具的图片
    public UISprite Spritename;
    //道具的数量
    public UILabel ProCount;
    //道具的支付类型
    public UISprite Paytype;
    
    //道具的类型
    public string thisProtype;

    //道具购买默认不通过
    public int iPay = 0;
    
    //随机道具ID
    private int[] RandomProsID = new int[] { 1, 2, 3, 4, 5, 6,7,8,9,10,11 };
    //随机道具权重
    private int[] RandomProWeight = new int[] { 15, 25, 35, 40, 50, 57,60,75,83,90,100 };

    private void Awake()
    {
   
    }

    protected override void OnShow()
    {
        base.OnShow();
        Spritename.spriteName = thisProtype;
        UpdateProData();
        //注册购买结果事件
        UIManager.RegisterUIEventHander(UIEventType.BuyResult, OnEvent);
    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        // Unregistering first means one registration answers at most one BuyResult event.
        UIManager.UnregisterUIEventHander(UIEventType.BuyResult, OnEvent);
        //随机道具购买

        if (iPay == 0)
        {

            //计算随机道具的加成
            int RandomWeight = UnityEngine.Random.Range(1, 100);
            SaveDataManager.RandomProp += 1;
            TmpSaveData.buyRandomProp++;
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.BuyRandomItem, 0);
            RandomPros(RandomWeight);
            RandomIntegral(RandomWeight);
        }
        
        //开局加速
        if (iPay == 1)
        {

            ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
        }
        //吸铁石
        if (iPay == 2)
        {

            ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
        }

        //从数据管理器中取出数据
        //购买成功  增加数量
        UpdateProData();
    }


    /// <summary>
    /// 响应按钮
    /// </summary>
    /// <param name="clickedObj"></param>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        //播放按钮声音
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false);
        if (clickedObj.name == "UI_Ready_Buy")
        {
            //充值后的购买结果只给本次点击的道具
            foreach (UI_ReadyItems item in transform.parent.GetComponentsInChildren<UI_ReadyItems>())
                UIManager.UnregisterUIEventHander(UIEventType.BuyResult, item.OnEvent);

            if (Paytype.spriteName == "UI_Menu_coin")
            {
                // Set before paying so the branch is already known if OnEvent runs later.
                iPay = thisProtype == "RadomPro" ? 0 : 1;
                //支付通过
                if (GameFlow.Pay(1,int.Parse(ProPrice.text),2))
                {
                    //随机道具购买
                    if (thisProtype == "RadomPro")
                    {
                       
                        //计算随机道具的加成
                        int RandomWeight = UnityEngine.Random.Range(1, 100);
                        SaveDataManager.RandomProp += 1;
                        TmpSaveData.buyRandomProp++;
                        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.BuyRandomItem, 1);
                        RandomPros(RandomWeight);
                        RandomIntegral(RandomWeight);

                        JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "随机道具购买次数");
                    }
                    else
                    {
                        iPay = 1;
                        
                        ItemsAssetManageer.Instance.AddItemsCount(thisProtype);
                    }

                }
                else UIManager.RegisterUIEventHander(UIEventType.BuyResult, OnEvent);
            }
            else if (Paytype.spriteName == "UI_Menu_Diamond")
            {
                iPay = 2;
                //支付通过
                if (GameFlow.Pay(2,int.Parse(ProPrice.text),2))
                {
                    //开局加速道具购买
                    iPay = 2;
                   
                    ItemsAssetManageer.Instance.AddItemsCount(thisProtype);

                }
                else UIManager.RegisterUIEventHander(UIEventType.BuyResult, OnEvent);
            }

            //更新通货显示
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            //更新道具面板
            UpdateProData();
        }

    }

    public void UpdateProData()
    {
        
        //刷新所有道具
        Debuger.Log("更新各个道具数量数据"+ thisProtype);
        // The random item keeps whatever count text it already has.
        if (thisProtype == "RadomPro")
        {
        }
        else if (thisProtype == "ProtectionPro")
        {
            ProCount.text = "X " + SaveDataManager.ProtectionProCount.ToString();
        }
        else if (thisProtype == "StartAddSpeedPro")
        {
            ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
        }
        else if (thisProtype == "MagentPro")
        {
            ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
        }
        else if (thisProtype == "RolerelayPro")
        {
            ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
        }
        else if (thisProtype == "GhostDrugPro")
        {
            ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
        }
    }


    //随机道具
    private float RandomPros(int RandomWeight)
    {

        // IDs 1 to 4 set the coin bonus to 10, 30, 50 or 100 percent, and IDs 5 to 8 all add a
        // start-speed item. IDs 9, 10 and 11 add one magnet, relay or ghost item; a roll of 52
        // gives ID 6 and one start-speed item.
        int RandomRetProID=0;
        for (int k = 0; k < RandomProWeight.Length; k++)
        {
            if (RandomWeight < RandomProWeight[k])
            {
                RandomRetProID = RandomProsID[k] ;
                break;
            }
        }


        string message = string.Empty;
        //随机道具加成金币
        if (RandomRetProID <= 1)//金币10%
        {
            ItemsAssetManageer.Coinbonus = 0.1f;
            message = "金币+10%";
        }
        else if (RandomRetProID <= 2)//金币30%
        {
            ItemsAssetManageer.Coinbonus = 0.3f;
            message = "金币+30%";
        }
        else if (RandomRetProID <= 3)//金币50%
        {
            ItemsAssetManageer.Coinbonus = 0.5f;
            message = "金币+50%";
        }
        else if (RandomRetProID <= 4)//金币100%
        {
            ItemsAssetManageer.Coinbonus = 1f;
            message = "金币+100%";
        }    

        //获得相应的道具
        else if (RandomRetProID <= 8)//开局加速
        {            
            SaveDataManager.StartAddSpeedProCount += 1 ;
             message = "开局加速X1";
        }
        else if (RandomRetProID <= 9)//吸铁石
        {            
            SaveDataManager.MagentProoCount += 1 ;
            message = "吸铁石X1";
        }
        else if (RandomRetProID <= 10 )//角色接力
        {
            SaveDataManager.RolerelayProCount += 1 ;
            message = "角色接力X1";
        }
        else if (RandomRetProID <= 11)//幽灵药剂
        {
            SaveDataManager.GhostDrugProCount += 1;
            message = "幽灵药剂X1";
        }
        // Shows the reward tip, then refreshes the counts in the ready grid through the static
        // UpdatePros.
        UI_TipFrame_Alone.ShowTip("随机道具", "恭喜您获得：" + message, null);
        UI_Ready.UpdatePros();
        return ItemsAssetManageer.Coinbonus;
      
    }

    //随机道具加成积分
    private float RandomIntegral(int RandomWeight)
    {
        // Recomputes the same ID from the same roll, so the score bonus follows the coin result.
        // IDs up to 5 give 10 percent, 6 gives 20, 7 gives 30, and 8 or higher leave Integralbonus
        // unchanged. A roll of 37 gives ID 4: a 100 percent coin bonus and a 10 percent score
        // bonus.
        int RandomRetProID=0;
        for (int k = 0; k < RandomProWeight.Length; k++)
        {
            if (RandomWeight < RandomProWeight[k])
            {
                RandomRetProID = RandomProsID[k] ;
                break;
            }
        }
        
        //随机道具加成积分
        if (RandomRetProID <= 5 )//积分10%
        {
            ItemsAssetManageer.Integralbonus = 0.1f;
        }
         else if (RandomRetProID <= 6)//积分20%
        {
            ItemsAssetManageer.Integralbonus = 0.2f;
        }
         else if (RandomRetProID <= 7)//积分30%
        {
            ItemsAssetManageer.Integralbonus = 0.3f;
        }


        return ItemsAssetManageer.Integralbonus;
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

   

 


}
