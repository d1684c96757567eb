/*
 * Task and achievement window. On show it refreshes main and daily tasks through TaskAssetManager
 * and announces UITaskPart "Open". It then builds one main-task row and four daily rows under
 * listGrid from the "TaskItems" prefab, plus one achievement row per entry under achieveGrid from
 * "AchieveItems". Rows are created once and reused, and each row's name holds the task ID and its
 * tag holds "Main" or "Daily". UI_Task_TaskItem parses that name and tag when claiming rewards.
 * GetCompleteProgress lets outside code update the progress bars of rows that already exist.
 */
using GameCommon;
using System;
using System.Collections.Generic;
using UnityEngine;


public class UI_TaskAndAchieve : UIBase
{

    public GameObject listGrid;
    public GameObject achieveGrid;
    GameObject mainItem;
    GameObject timeItem;
    GameObject advanceItem;
    GameObject go;
    GameObject goAch;
    public GameObject TaskPanel;
    public GameObject AchiPanel;
    public UIButton TaskButton;
    public UIButton AchiButton;

    /// <summary>
    /// Filled once by ShowAchieveItem and ShowDailyItem, and then only reused, so their indexes
    /// match the achievement list and the four daily slots.
    /// </summary>
    List<GameObject> achieveItem = new List<GameObject>();
    List<GameObject> dailyItem = new List<GameObject>();


    /// <summary>
    /// The two prefabs are loaded once here and cloned later by ShowMainItem, ShowDailyItem and
    /// ShowAchieveItem.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.OnShowUI, OnEvent);
        go = AssetLoader.Instance.LoadPreAsset("TaskItems");
        goAch = AssetLoader.Instance.LoadPreAsset("AchieveItems");

    }

    void OnEvent(UIEventType eventType, object param)
    {
        if (eventType == UIEventType.OnShowUI)
        {

        }
    }

    /// <summary>
    /// Does not call base.OnClickEventEntry. Only the close button is handled: it sends
    /// AudioRolePauseBtn 1 and UIChangeRotate 1, then both closes and hides the window.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "CloseButton")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", true);
            Hide();
        }
    }

    public void InstantiateMainItem()
    {

        // Once GlobalMain is past 6, the main row is destroyed and not rebuilt.
        if (SaveDataManager.GlobalMain > 6)
        {
            Destroy(mainItem);
            return;
        }
        ShowMainItem();
        GiveMainItemValue();
    }
    public void GiveMainItemValue()
    {
        // Loaded before the null check, so the task lookup runs even when there is no row to fill.
        TaskData task = TaskAssetManager.Instance.LoadMainTaskByID(SaveDataManager.GlobalMain);
        if (mainItem == null)
        {
            return;
        }

        UI_Task_TaskItem taskItem = mainItem.GetComponent<UI_Task_TaskItem>();

        mainItem.tag = "Main";
        // The ID stored in the name is parsed back by GetRewardMsg here and by UI_Task_TaskItem on
        // click, so it must stay a plain integer.
        mainItem.name = task.ID.ToString();
        taskItem.TaskType.spriteName = "main";
        taskItem.ShowName.text = task.Name;
        taskItem.ShowDetails.text = task.Details;
        taskItem.DoitButton.gameObject.SetActive(false);
        taskItem.CanRec.gameObject.SetActive(false);
        taskItem.RewardButton.gameObject.SetActive(true);
        taskItem.RewardItem.text = TaskAssetManager.Instance.GetRewardMsg(int.Parse(mainItem.name), mainItem.tag);
        
        //进度条
        if (task.Condition.ContainsKey(TaskData.eTaskConditionType.IntoScene))
        {
            taskItem.DoitButton.gameObject.SetActive(true);
            taskItem.RewardButton.gameObject.SetActive(false);
        }
        if (task.Condition.ContainsKey(TaskData.eTaskConditionType.UseCardOneNight))
        {
            // For these condition types the window itself reports progress 1 to GlobalEvent each
            // time the row is filled.
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.UseCardOneNight,1);
        }
        if (task.Condition.ContainsKey(TaskData.eTaskConditionType.FinishCrisisModel))
        {
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.FinishCrisisModel, 1);
        }
        if (task.Condition.ContainsKey(TaskData.eTaskConditionType.KillBossCount))
        {
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.KillBossCount, 1);
        }
        if (task.Condition.ContainsKey(TaskData.eTaskConditionType.OneHitSilver))
        {
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.OneHitSilver,1);
        }
        taskItem.RewardProgress.fillAmount = SaveDataManager.GlobalFinishMain;
        // The percentage keeps only the text before the first '.', truncating instead of rounding.
        // Example: a fill of 0.25 becomes "25%", and 0.456 becomes "45%".
        taskItem.ProgressLabel.text = (taskItem.RewardProgress.fillAmount * 100).ToString().Split('.')[0] + "%";
        

        // At 1 or more the task is claimable: CanRec appears, the reward button stays, and the
        // percentage text is cleared.
        if (SaveDataManager.GlobalFinishMain >= 1)
        {
            taskItem.RewardProgress.fillAmount = SaveDataManager.GlobalFinishMain;
            taskItem.DoitButton.gameObject.SetActive(false);
            taskItem.RewardButton.gameObject.SetActive(true);
            taskItem.CanRec.gameObject.SetActive(true);
            taskItem.ProgressLabel.text = string.Empty;
        }
        if (SaveDataManager.GlobalMain >= 7)
        {
            taskItem.IsComplete.gameObject.SetActive(true);
            taskItem.RewardButton.gameObject.SetActive(false);
        }
    }

    public void InstantiateDailyItem()
    {
        ShowDailyItem();
        GiveDailyItemValue();
    }

    //每日任务
    public void GiveDailyItemValue()
    {
        // Fills the four daily slots. Index i is mapped through GetDailyNo to a task ID, and a
        // slot whose task is null keeps its previous contents. This must run after ShowDailyItem
        // has created the four rows.
        for (int i = 0; i < 4; i++)
        {
            TaskData task = TaskAssetManager.Instance.LoadDailyTaskByID(TaskAssetManager.Instance.GetDailyNo(i));
            if (task != null)
            {
                UI_Task_TaskItem taskItem = dailyItem[i].GetComponent<UI_Task_TaskItem>();
                dailyItem[i].tag = "Daily";
                dailyItem[i].name = task.ID.ToString();
                taskItem.DoitButton.gameObject.SetActive(false);
                taskItem.RewardProgress.fillAmount = TaskAssetManager.Instance.GetDailyProgress(i);
                taskItem.ProgressLabel.text = ((taskItem.RewardProgress.fillAmount) * 100).ToString().Split('.')[0] + "%";
                taskItem.TaskType.spriteName = "side";
                taskItem.ShowName.text = task.Name;
                taskItem.ShowDetails.text = task.Details;
                taskItem.RewardItem.text = TaskAssetManager.Instance.GetRewardMsg(int.Parse(dailyItem[i].name), dailyItem[i].tag);

                // Progress encodes row state. Values from 1 up to but not including 2 mean
                // claimable, exactly 2 means already claimed, and anything lower means in
                // progress. Example: 0.5 shows "50%", 1.0 shows CanRec, and 2.0 shows IsComplete
                // with the reward button hidden.
                if (TaskAssetManager.Instance.GetDailyProgress(i) >= 1 && TaskAssetManager.Instance.GetDailyProgress(i) < 2.0f)
                {
                    taskItem.CanRec.gameObject.SetActive(true);
                    taskItem.ProgressLabel.text = string.Empty;
                }
                else if (TaskAssetManager.Instance.GetDailyProgress(i) == 2.0f)
                {
                    taskItem.IsComplete.gameObject.SetActive(true);
                    taskItem.RewardButton.gameObject.SetActive(false);
                }
                else
                {
                    taskItem.CanRec.gameObject.SetActive(false);
                    taskItem.IsComplete.gameObject.SetActive(false);
                    taskItem.RewardButton.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Creates the main row at most once, so repeated OnShow calls refill the same object.
    /// </summary>
    void ShowMainItem()
    {
        if (mainItem == null)
        {
            mainItem = NGUITools.AddChild(listGrid, go);
        }
    }

    void ShowDailyItem()
    {

        // The four daily rows are created only when the list is empty, so every later index from 0
        // to 3 is valid.
        if (dailyItem.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                dailyItem.Add(NGUITools.AddChild(listGrid, go));
            }
        }
    }

    //进度问题
    public void GetCompleteProgress(float progress, int taskType)
    {
        // taskType picks the row: 0 and 1 update daily slots 0 and 1, 3 and 4 update timeItem and
        // advanceItem only when they exist, and 2 does nothing. Types 0 and 1 require the daily
        // rows to have been created already.
        if (taskType == 0)
        {
            dailyItem[0].GetComponent<UI_Task_TaskItem>().ProgressLabel.text = (progress * 100).ToString().Split('.')[0] + "%";
            dailyItem[0].GetComponent<UI_Task_TaskItem>().RewardProgress.fillAmount = progress;

            if (progress >= 1)
            {
                dailyItem[0].GetComponent<UI_Task_TaskItem>().CanRec.gameObject.SetActive(true);
                dailyItem[0].GetComponent<UI_Task_TaskItem>().ProgressLabel.text = string.Empty;
            }
        }

        if (taskType == 1)
        {
            dailyItem[1].GetComponent<UI_Task_TaskItem>().ProgressLabel.text = (progress * 100).ToString().Split('.')[0] + "%";
            dailyItem[1].GetComponent<UI_Task_TaskItem>().RewardProgress.fillAmount = progress;

            if (progress >= 1)
            {
                dailyItem[1].GetComponent<UI_Task_TaskItem>().CanRec.gameObject.SetActive(true);
                dailyItem[1].GetComponent<UI_Task_TaskItem>().ProgressLabel.text = string.Empty;
            }
        }

        if (taskType == 2)
        {
        }

        if (taskType == 3)
        {
            if (timeItem != null)
            {
                timeItem.GetComponent<UI_Task_TaskItem>().ProgressLabel.text = (progress * 100).ToString().Split('.')[0] + "%";
                timeItem.GetComponent<UI_Task_TaskItem>().RewardProgress.fillAmount = progress;

                if (progress >= 1)
                {
                    timeItem.GetComponent<UI_Task_TaskItem>().CanRec.gameObject.SetActive(true);
                    timeItem.GetComponent<UI_Task_TaskItem>().ProgressLabel.text = string.Empty;
                }
            }


        }

        if (taskType == 4)
        {
            if (advanceItem != null)
            {
                advanceItem.GetComponent<UI_Task_TaskItem>().ProgressLabel.text = (progress * 100).ToString().Split('.')[0] + "%";
                advanceItem.GetComponent<UI_Task_TaskItem>().RewardProgress.fillAmount = progress;

                if (progress >= 1)
                {
                    advanceItem.GetComponent<UI_Task_TaskItem>().CanRec.gameObject.SetActive(true);
                    advanceItem.GetComponent<UI_Task_TaskItem>().ProgressLabel.text = string.Empty;
                }
            }

        }
    }

    //-------------------------------------------------------------------------------------------------

    public void ShowAchieveItem()
    {
        // Creates one row per achievement entry the first time only and names each row by its
        // index. If the list count changes later, no rows are added or removed.
        if (achieveItem.Count == 0)
        {
            for (int i = 0; i < AchieveAssetManager.Instance.GetListCount(); i++)
            {
                achieveItem.Add(NGUITools.AddChild(achieveGrid, goAch));
                achieveItem[i].name = i.ToString();
            }
        }
    }

    public void InstantiateItem()
    {
        for (int i = 0; i < AchieveAssetManager.Instance.GetListCount(); i++)
        {
            // Sends one ShowAchieve event per achievement, with the data returned by
            // ReturnTmpDataByID(i) as the payload.
            UIManager.UIEventNotify(UIEventType.ShowAchieve, AchieveAssetManager.Instance.ReturnTmpDataByID(i));
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        TaskAssetManager.Instance.TakeMainTask();
        TaskAssetManager.Instance.TakeDailyTask();
        UIManager.UIEventNotify(UIEventType.UITaskPart, "Open");
        InstantiateMainItem();
        InstantiateDailyItem();
        ShowAchieveItem();
        InstantiateItem();
        // Throws if the window is shown without a parameter. "task" makes the task toggle start
        // active, and any other value starts the achievement toggle.
        if (_parameterExtend.ToString() == "task")
        {
            TaskButton.GetComponent<UIToggle>().startsActive = true;
            AchiButton.GetComponent<UIToggle>().startsActive = false;

        }
        else
        {
            TaskButton.GetComponent<UIToggle>().startsActive = false;
            AchiButton.GetComponent<UIToggle>().startsActive = true;
            
        }
    }

    /// <summary>
    /// Sends UITaskPart "Close" after the base hide, paired with the "Open" sent in OnShow.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        UIManager.UIEventNotify(UIEventType.UITaskPart, "Close");
    }
}

/// <summary>
/// A single task row. Its GameObject name must be the numeric task ID and its tag must be "Main" or
/// "Daily", as set by the window's fill methods.
/// </summary>
public class UI_Task_TaskItem : MonoBehaviour
{
    public UISprite TaskType;                //任务图标
    public UILabel ShowName;                 //任务名称
    public UILabel ShowDetails;              //任务详情
    public UIButton DoitButton;              //继续完成按钮
    public UISprite DoitButtonBG;            //继续完成按钮背景
    public UIButton RewardButton;            //领取按钮
    public UISprite RewardProgress;          //进度条           
    public UISprite CanRec;                  //已完成提示正在领取中
    public UILabel ProgressLabel;            //进度文字
    public UILabel IsComplete;               //完成
    public UILabel RewardItem;               //奖励

    /// <summary>
    /// CanRec is checked before DoitButton, so a claimable row always claims rather than entering a
    /// scene. Main rows advance to the next main task after the reward, and other rows are marked
    /// done through HintItem.
    /// </summary>
    public void OnDoButtonClick()
    {

        if (CanRec.active)
        {
            TaskAssetManager.Instance.GetReawrdProps(int.Parse(gameObject.name), gameObject.tag);
            if (gameObject.tag == "Main")
            {
                TaskAssetManager.Instance.GetNextMainTask();
            }
            else
            {
                TaskAssetManager.Instance.HintItem(gameObject, IsComplete, RewardButton);
            }
        }
        else if (DoitButton.active)
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            TaskAssetManager.Instance.IntoSpecialScene();
        }
    }

    void Start()
    {
        // The window sets name and tag in the same call that creates the row, so by the time Start
        // runs they already hold the task ID and type.
        RewardItem.text = TaskAssetManager.Instance.GetRewardMsg(int.Parse(gameObject.name), gameObject.tag);
    }
}
