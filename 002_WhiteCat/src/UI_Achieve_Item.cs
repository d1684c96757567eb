/*
 * One row in the achievement list, whose GameObject name is its achievement id. Every row listens
 * for the ShowAchieve broadcast but fills itself only from the payload whose "id" matches its
 * name. The reward button claims the reward, advances the achievement and asks UI_TaskAndAchieve
 * to rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Achieve_Item : UIBase
{
   
    public UILabel Reward;
    public UILabel Finished;
    public UISprite ItemType;
    public UISprite ItemCup;
    public UIButton RewardButton;
    public UILabel ShowProgress;
    public UILabel ShowName;
    public UILabel ShowDetails;

    protected override void Init()
    {
        // Paired with the unregister in Dispose, so a disposed row stops receiving broadcasts.
        UIManager.RegisterUIEventHander(UIEventType.ShowAchieve, OnEvent);
    }  

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "RewardButton")
        {
            // The row's name must be an integer id, or int.Parse throws.
            int id = int.Parse(gameObject.name);
            JavaCommunication.Instance.OnTDEvent("任务与成就", "成就完成情况", string.Empty + AchieveAssetManager.Instance.GetName(id) + "领取次数");
            int rewardId = AchieveAssetManager.Instance.GetRewardID(id);
            AchieveAssetManager.Instance.DrawReward(rewardId);
            AchieveAssetManager.Instance.ChangeAchieveProgress(id);
            // The list is rebuilt after the progress change so that the rows reflect the new
            // state.
            UIManager.Instance.GetUI("UI_TaskAndAchieve").GetComponent<UI_TaskAndAchieve>().InstantiateItem();
        }
    }

    private void OnEvent(UIEventType eventType, object param) 
    {
        if (eventType == UIEventType.ShowAchieve) 
        {
        
            Dictionary<string, string> dict = (Dictionary<string, string>)param;
            if (dict["id"] == gameObject.name)
            {
                // Both indicators are reset first, so only the one chosen by the branch below
                // becomes visible.
                NGUITools.SetActive(RewardButton.gameObject, false);
                NGUITools.SetActive(Finished.gameObject, false);
                ShowProgress.text = string.Empty;
                int id = int.Parse(gameObject.name);

                Reward.text = dict["reward"];
                ShowName.text = dict["name"];
                ShowDetails.text = dict["details"];
                string isComplete = dict["isComplete"];
                // A value such as "3/10" is shown as progress, one containing "null" shows the
                // finished mark, and anything else means the reward is ready to claim.
                if (isComplete.Contains("/"))
                {
                    ShowProgress.text = isComplete;
                }
                else if (isComplete.Contains("null"))
                {
                    NGUITools.SetActive(Finished.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(RewardButton.gameObject, true);
                    RewardButton.enabled = true;;
                }
                ItemType.spriteName = dict["type"];
                ItemCup.spriteName = dict["cup"];
            }
        }
    }

    protected override void Dispose()
    {
        UIManager.UnregisterUIEventHander(UIEventType.ShowAchieve, OnEvent);
        base.Dispose();
    }
}
