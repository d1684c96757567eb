/*
 * Runs the game's task system. Start loads the "TaskList" table and sorts its rows into main,
 * daily/achievement, timed and advance pools, and the Take methods fill the lists for today that
 * the UI reads through the Load...ByID lookups. During a run, GlobalEvent messages reach OnNormal
 * and OnSpecial, which update shared counter dictionaries and call NormalTask or SpecialTask.
 * Those turn counts into progress ratios, keep them in TmpSaveData or SaveDataManager and push
 * them to listeners. The counters resume from saved totals only if GetTmpData and GetGlobalData
 * ran first. SaveData banks a finished run, RestartCondition rolls new daily picks, and a timed
 * task runs a one-second countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameCommon;

/// <summary>
/// Scene component with a single shared instance; GetReawrdProps and GetRewardMsg both reach the
/// lookups through the static Instance rather than this, so they rely on Awake having run on this
/// object.
/// </summary>
public class TaskAssetManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the instance that woke last; OnDestroy does not reset it.
    /// </summary>
    public static TaskAssetManager Instance = null;

    /// <summary>
    /// Listener signature for progress pushes: progress is the ratio of current count to target,
    /// and taskType is an eProgressType value cast to int. NormalTask treats 1 or more as reached,
    /// and GetReawrdProps stores 2 for a claimed daily slot.
    /// </summary>
    public delegate void CompleteProgress(float progress, int taskType);

    /// <summary>
    /// Null while nothing is attached; SendToProgress checks for that and then does nothing.
    /// </summary>
    public CompleteProgress TaskProgress;

    /// <summary>
    /// Listener signature for raw counts: current is the accumulated value and amounts is the
    /// target from the task's Condition table, so a panel can show, for example, 30 of 50.
    /// </summary>
    public delegate void SendCondition(int current, int amounts, int taskType);

    /// <summary>
    /// Only NormalTask's daily-slot loop sends through this delegate; the main and timed tasks only
    /// report ratios.
    /// </summary>
    public SendCondition TaskCondition;

    /// <summary>
    /// Tags for progress pushes. The four daily values line up with the slot index i in NormalTask
    /// and SpecialTask (0 is DailyOne through 3 is DailyFour), which is why the casts to int work
    /// as slot numbers. Advance is never sent by any code here.
    /// </summary>
    public enum eProgressType
    {
        DailyOne        = 0,
        DailyTwo        = 1,
        DailyThree      = 2,
        DailyFour       = 3,
        /// <summary>
        /// Used for every push about the current main task, whichever condition produced it.
        /// </summary>
        Main            = 4,
        /// <summary>
        /// Used for the single timed task read at list position 0.
        /// </summary>
        Time            = 5,
        Advance         = 6,
    }

    // 完整的任务列表，取自excle表
    List<TaskData> AllTaskList = new List<TaskData>();

    // 主线任务随着游戏进程齐头并进
    List<TaskData> _MainTaskList = new List<TaskData>();

    // 今天的主线任务
    List<TaskData> todayMaintask = new List<TaskData>();

    // 每日任务列表，每日随机4个
    List<TaskData> _DailyTaskList = new List<TaskData>();

    // 今天的四个每日任务
    List<TaskData> todayDailytask = new List<TaskData>();

    // 限时任务列表，每隔一段时间生成
    List<TaskData> _TimeTaskList = new List<TaskData>();

    // 今天的限时任务，对应着任务栏上三个限时任务，玩家如果完成了会获得阻止的数值
    List<TaskData> todayTimetask = new List<TaskData>();

    // 前期任务
    List<TaskData> _AdvanceTaskList = new List<TaskData>();

    // 今天的前期任务
    List<TaskData> todayAdvancetask = new List<TaskData>();

    // 加上当前结算的单次条件值得出临时条件，用于即时任务
    Dictionary<TaskData.eTaskConditionType, int> tmpSpecialCondition = new Dictionary<TaskData.eTaskConditionType, int>();

    // 提取的单次条件是为了给临时条件表提供参照值
    Dictionary<TaskData.eTaskConditionType, int> oneShotCondition = new Dictionary<TaskData.eTaskConditionType, int>();

    // 将每次单次条件值累加，推送总和值，用于今日任务
    Dictionary<TaskData.eTaskConditionType, int> addUpCondition = new Dictionary<TaskData.eTaskConditionType, int>();

    // 将每次单次条件值累加，推送总和值，用于主线任务
    Dictionary<TaskData.eTaskConditionType, int> globalAddUpCondition = new Dictionary<TaskData.eTaskConditionType, int>();

    // 条件ID与进度对应，更新进度条的数值
    Dictionary<int, float> OrderIdProgress = new Dictionary<int, float>();

    /// <summary>
    /// Set by IntoSpecialScene when a main task with an IntoScene condition launches a run, and
    /// cleared by GetNextMainTask. The UseRole plus MainTask check in SpecialTask can only complete
    /// the task while this is true.
    /// </summary>
    bool gameIsDoing = false;

    /// <summary>
    /// Empties the per-run oneShotCondition so the next run counts from zero. SaveData reads this
    /// dictionary, so calling this before SaveData drops the run's values. Keys are copied into a
    /// separate list first because removing entries while enumerating a Dictionary's Keys throws
    /// InvalidOperationException.
    /// </summary>
    public void RemoveAllShotcondition()
    {
        if (oneShotCondition != null)
        {
            ArrayList tmpKeyArray = new ArrayList();
            foreach (TaskData.eTaskConditionType key in oneShotCondition.Keys)
            {
                tmpKeyArray.Add(key);
            }

            for (int i = 0; i < tmpKeyArray.Count; i++)
            {
                TaskData.eTaskConditionType realkey = (TaskData.eTaskConditionType)tmpKeyArray[i];
                if (oneShotCondition.ContainsKey(realkey))
                {
                    oneShotCondition.Remove(realkey);   
                }
            }
        }
        oneShotCondition.Clear();
    }

    /// <summary>
    /// Registers both handlers on the global event bus. The same id strings are checked again
    /// inside OnNormal and OnSpecial, so the subscription name and the in-method check must stay in
    /// step.
    /// </summary>
    void Awake()
    {
        Instance = this;
        GlobalEvent.Instance.Subscribe("Task_Condition_Change", OnNormal);
        GlobalEvent.Instance.Subscribe("Task_Special_Check", OnSpecial);
    }

    /// <summary>
    /// Removes the same handlers that Awake added. If a timed task is running, it drops the task,
    /// stops the countdown and advances currentTimeNum, so leaving the scene mid-countdown uses up
    /// that timed slot exactly as an expiry in CountDown does.
    /// </summary>
    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe("Task_Condition_Change", OnNormal);
        GlobalEvent.Instance.Unsubscribe("Task_Special_Check", OnSpecial);
        if (timeReceived == true)
        {
            todayTimetask.Clear();
            CancelInvoke("CountDown");
            TmpSaveData.currentTimeNum = TmpSaveData.currentTimeNum + 1;
        }
    }

    /// <summary>
    /// Pools are filled here, after every Awake in the scene has run. Until then they are empty,
    /// and TakeDailyTask or TalkingDataInfo would index past them.
    /// </summary>
    void Start()
    {
        GetTaskClass();
    }

    /// <summary>
    /// Copies each table row into a fresh TaskData and files it into a pool by TaskType. Daily and
    /// Achieve rows share one pool, and rows of any other type are skipped. The pools are appended
    /// to, not cleared, so this is meant to run once per component.
    /// </summary>
    void GetTaskClass()
    {
        // Reads the table registered under the name "TaskList"; the returned list replaces the
        // empty one created at declaration.
        AllTaskList = DataFileManager.Instance.GetData<TaskData>("TaskList");
        foreach (TaskData task in AllTaskList)
        {
            TaskData tmpData = new TaskData();

            // Shifts IDs down by one so they are zero-based. A table row with ID 1 is stored as 0,
            // and LoadMainTaskByID(SaveDataManager.GlobalMain) compares against this shifted
            // value, so GlobalMain 0 finds the first main task.
            tmpData.ID = task.ID - 1;
            tmpData.Name = task.Name;
            tmpData.Details = task.Details;
            tmpData.Condition = task.Condition;
            tmpData.TaskType = task.TaskType;
            tmpData.RewardID = task.RewardID;
            tmpData.RelateRoleLevel = task.RelateRoleLevel;
            tmpData.FailTime = task.FailTime;

            if (tmpData.TaskType == TaskData.eTaskType.Main)
            {
                _MainTaskList.Add(tmpData);
            }
            else if (tmpData.TaskType == TaskData.eTaskType.Daily || tmpData.TaskType == TaskData.eTaskType.Achieve)
            {
                _DailyTaskList.Add(tmpData);
            }
            else if (tmpData.TaskType == TaskData.eTaskType.Time)
            {
                _TimeTaskList.Add(tmpData);
            }
            else if (tmpData.TaskType == TaskData.eTaskType.Advance)
            {
                _AdvanceTaskList.Add(tmpData);
            }
        }
    }

    /// <summary>
    /// Sends one analytics event per daily slot, naming the task picked for that slot.
    /// _DailyTaskList is indexed directly with the stored slot numbers, so those numbers must be
    /// valid pool indices.
    /// </summary>
    public void TalkingDataInfo()
    {
        for (int i = 0; i < 4; i++)
        {
            JavaCommunication.Instance.OnTDEvent("任务与成就", "每日任务完成情况", ("" + _DailyTaskList[GetDailyNo(i)].Name + "任务出现次数"));
        }
    }

    // 连接到Main界面, 提取全部主线任务
    public void TakeMainTask()
    {
        // Clearing first keeps repeated calls from duplicating entries. Afterwards todayMaintask
        // holds the whole main pool in table order, and GlobalMain chooses which entry is active.
        todayMaintask.Clear();
        foreach (TaskData maintask in _MainTaskList)
        {
            todayMaintask.Add(maintask);
        }
    }

    // 连接到Main界面, 将任务列表随机抽取4个
    public void TakeDailyTask()
    {
        // Nothing is drawn at random here: the four entries are the pool items at the indices
        // RestartCondition stored, added in slot order. Position i in todayDailytask therefore
        // matches daily slot i, which SpecialTask relies on.
        todayDailytask.Clear();
        for (int i = 0; i < 4; i++)
        {
            todayDailytask.Add(_DailyTaskList[GetDailyNo(i)]);
        }
    }

    /// <summary>
    /// Returns four values in the range 0 to max, with max excluded. Each value after the first is
    /// redrawn while it equals the entry just before it; only that neighbour is compared.
    /// </summary>
    public int[] GetRandomArray(int max)
    {
        int[] intArry = new int[4];
        System.Random random = new System.Random();
        intArry[0] = random.Next(0, max);

        for (int i = 1; i < 4; i++)
        {
            // Thread.Sleep blocks the calling thread for at least 2 ms before every draw,
            // including every redraw, so on Unity's main thread it stalls the frame.
            System.Threading.Thread.Sleep(2);
            intArry[i] = random.Next(0, max);
            while (intArry[i] == intArry[i - 1])
            {
                System.Threading.Thread.Sleep(2);
                intArry[i] = random.Next(0, max);
            }
        }
        return intArry;
    }

    // 创建时间任务
    public void TakeTimeTask()
    {
        // The int overload of UnityEngine.Random.Range excludes its upper bound, so number is a
        // valid index whenever the pool is not empty; with an empty pool the indexer throws.
        int number = UnityEngine.Random.Range(0, _TimeTaskList.Count);
        TaskData tmpTime = _TimeTaskList[number];
        // TaskData is a reference type here (lookups return null), so this writes ID 0 into the
        // pooled entry itself, not into a copy.
        tmpTime.ID = 0;
        // Appends rather than replaces; CountDown and OnDestroy are the places that clear
        // todayTimetask.
        todayTimetask.Add(tmpTime);
    }

    // 创建前期任务
    public void TakeAdvanceTask()
    {
        // Each advance task whose role requirement is met adds the entry at index GlobalAdvance (0
        // to 3), not the entry being tested. The entry count therefore equals the number of
        // qualifying rows: two qualifying rows with GlobalAdvance 1 add _AdvanceTaskList[1] twice.
        // The list is not cleared first.
        for (int i = 0; i < _AdvanceTaskList.Count; i++)
        {
            // RelateRoleLevel holds "role,level", so "3,5" means role 3 must reach at least level
            // 5. int.Parse throws if either part is missing or is not a whole number.
            int role = int.Parse(_AdvanceTaskList[i].RelateRoleLevel.Split(',')[0]);
            int roleLv = int.Parse(_AdvanceTaskList[i].RelateRoleLevel.Split(',')[1]);
            if (RoleAssetmanager.Instance.GetRoleLevel(role) >= roleLv)
            {
                if (SaveDataManager.GlobalAdvance == 0)
                {
                    todayAdvancetask.Add(_AdvanceTaskList[0]);
                }
                else if (SaveDataManager.GlobalAdvance == 1)
                {
                    todayAdvancetask.Add(_AdvanceTaskList[1]);
                }
                else if (SaveDataManager.GlobalAdvance == 2)
                {
                    todayAdvancetask.Add(_AdvanceTaskList[2]);
                }
                else if (SaveDataManager.GlobalAdvance == 3)
                {
                    todayAdvancetask.Add(_AdvanceTaskList[3]);
                }
                else
                {
                    // A GlobalAdvance of 4 or more adds nothing and only writes an empty log line.
                    Debuger.Log("");
                }
            }
        }

        // The "Advance" refresh rebuilds the daily items in the panel, as RefreshTaskByType maps
        // it.
        RefreshTaskByType("Advance");
    }

    // 获得每日任务进度
    public float GetDailyProgress(int index)
    {
        // Maps slots 0 to 3 to their stored progress, and any other index gives 0. Stored values
        // are below 1 while in progress, 1 or more once reached, and 2 after GetReawrdProps marks
        // the reward as claimed.
        switch (index)
        {
            case 0:
                return TmpSaveData.dailyOneProgress;
            case 1:
                return TmpSaveData.dailyTwoProgress;
            case 2:
                return TmpSaveData.dailyThreeProgress;
            case 3:
                return TmpSaveData.dailyFourProgress;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Linear search by shifted ID. It returns null when nothing matches, and because the loop does
    /// not stop early, the last match wins if IDs repeat.
    /// </summary>
    public TaskData LoadMainTaskByID(int ID)
    {
        TaskData tmpMainTask = null;
        foreach (TaskData task in todayMaintask)
        {
            if (task.ID == ID)
            {
                tmpMainTask = task;
            }
        }
        return tmpMainTask;
    }

    public TaskData LoadDailyTaskByID(int ID)
    {
        // A miss returns a new empty TaskData instead of null, so callers never receive null from
        // this lookup.
        TaskData tmpDailyTask = new TaskData();
        foreach (TaskData task in todayDailytask)
        {
            if (task.ID == ID)
            {
                tmpDailyTask = task;
            }
        }
        return tmpDailyTask;
    }

    /// <summary>
    /// ID is used as a position in todayTimetask, not compared with task IDs. Null comes back only
    /// when the list is empty, and a position outside a non-empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public TaskData LoadTimeTaskByID(int ID)
    {
        if (todayTimetask.Count > 0)
        {
            return todayTimetask[ID];
        }
        else
        {
            return null;
        }
    }

    public TaskData LoadAdvanceTaskByID(int ID)
    {
        // Also positional. Null for any ID at or past the end; a negative ID passes this check and
        // throws in the indexer.
        if (ID < todayAdvancetask.Count)
        {
            return todayAdvancetask[ID];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the pool index stored for a daily slot. Any number other than 0, 1 or 2, negatives
    /// included, falls through to dailyFour.
    /// </summary>
    public int GetDailyNo(int number)
    {
        if (number == 0)
        {
            return TmpSaveData.dailyOne;
        }
        else if (number == 1)
        {
            return TmpSaveData.dailyTwo;
        }
        else if (number == 2)
        {
            return TmpSaveData.dailyThree;
        }
        else
        {
            return TmpSaveData.dailyFour;
        }
    }

    /// <summary>
    /// Seeds addUpCondition with today's stored totals so OnNormal adds a run's increments on top
    /// of them. Clearing first is required because Add throws on an existing key. GetDiamond,
    /// SlumpTimes and RunInning are not seeded, so OnNormal starts those from the first reported
    /// value.
    /// </summary>
    public void GetTmpData()
    {
        addUpCondition.Clear();
        addUpCondition.Add(TaskData.eTaskConditionType.RunOverMeter, TmpSaveData.runOverMeter);
        addUpCondition.Add(TaskData.eTaskConditionType.WipeBricks, TmpSaveData.wipeBricks);
        addUpCondition.Add(TaskData.eTaskConditionType.WipeCrab, TmpSaveData.wipeCrab);
        addUpCondition.Add(TaskData.eTaskConditionType.WipeFlybomb, TmpSaveData.wipeFlybomb);
        addUpCondition.Add(TaskData.eTaskConditionType.WipeSmallMonster, TmpSaveData.wipeSmallMonster);

        addUpCondition.Add(TaskData.eTaskConditionType.CollectChangeCoinProps, TmpSaveData.collectChangeCoinProps);
        addUpCondition.Add(TaskData.eTaskConditionType.CollectFlyProps, TmpSaveData.collectFlyProps);
        addUpCondition.Add(TaskData.eTaskConditionType.CollectMagneticProps, TmpSaveData.collectMagneticProps);
        addUpCondition.Add(TaskData.eTaskConditionType.CollectUnbeatableProps, TmpSaveData.collectUnbeatableProps);

        addUpCondition.Add(TaskData.eTaskConditionType.DoubleJumpTimes, TmpSaveData.doubleJumpTimes);
        addUpCondition.Add(TaskData.eTaskConditionType.JumpTimes, TmpSaveData.jumpTimes);

        addUpCondition.Add(TaskData.eTaskConditionType.GetCoin, TmpSaveData.getCoin);

        addUpCondition.Add(TaskData.eTaskConditionType.GlideTime, TmpSaveData.glideTime);
        addUpCondition.Add(TaskData.eTaskConditionType.IntoSuperMode, TmpSaveData.intoSuperMode);
        addUpCondition.Add(TaskData.eTaskConditionType.IntoTravelMode, TmpSaveData.intoTravelMode);
        addUpCondition.Add(TaskData.eTaskConditionType.PlayGameTimes, TmpSaveData.playGameTimes);
        addUpCondition.Add(TaskData.eTaskConditionType.CollectPetChip, TmpSaveData.collectPetchip);

        addUpCondition.Add(TaskData.eTaskConditionType.Revive, TmpSaveData.revive);
        addUpCondition.Add(TaskData.eTaskConditionType.BuyRandomItem, TmpSaveData.buyRandomProp);
        addUpCondition.Add(TaskData.eTaskConditionType.UseStartSprint, TmpSaveData.useStartSprint);
        addUpCondition.Add(TaskData.eTaskConditionType.UseRelay, TmpSaveData.useRelayProp);
    }

    /// <summary>
    /// Seeds globalAddUpCondition with the banked main-task total for each condition key the
    /// current main task has, so its running count resumes from what SaveData stored in TmpPara.
    /// When GlobalMain is at or past the end of todayMaintask, for example after the last main task
    /// or before TakeMainTask ran, the dictionary is left empty.
    /// </summary>
    public void GetGlobalData()
    {
        globalAddUpCondition.Clear();

        if (SaveDataManager.GlobalMain >= todayMaintask.Count)
        {
            return;
        }

        // Every matching key receives the same TmpPara value, because one banked counter serves
        // whichever condition the current main task tracks.
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.RunOverMeter))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.RunOverMeter, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeBricks))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.WipeBricks, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeCrab))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.WipeCrab, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeFlybomb))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.WipeFlybomb, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeSmallMonster))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.WipeSmallMonster, SaveDataManager.TmpPara);
        }

        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectChangeCoinProps))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.CollectChangeCoinProps, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectFlyProps))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.CollectFlyProps, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectMagneticProps))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.CollectMagneticProps, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectUnbeatableProps))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.CollectUnbeatableProps, SaveDataManager.TmpPara);
        }

        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.DoubleJumpTimes))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.DoubleJumpTimes, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.JumpTimes))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.JumpTimes, SaveDataManager.TmpPara);
        }

        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.GetCoin))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.GetCoin, SaveDataManager.TmpPara);
        }

        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.GlideTime))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.GlideTime, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.IntoSuperMode))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.IntoSuperMode, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.IntoTravelMode))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.IntoTravelMode, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.PlayGameTimes))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.PlayGameTimes, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectPetChip))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.CollectPetChip, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.Revive))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.Revive, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.BuyRandomItem))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.BuyRandomItem, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.UseStartSprint))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.UseStartSprint, SaveDataManager.TmpPara);
        }
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.UseRelay))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.UseRelay, SaveDataManager.TmpPara);
        }
        // RunInning is seeded here but not in GetTmpData, so only the main-task total starts from
        // a banked count for it.
        if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.RunInning))
        {
            globalAddUpCondition.Add(TaskData.eTaskConditionType.RunInning, SaveDataManager.TmpPara);
        }
    }

    // 注册那个单次条件类的方法，改变单次条件值
    private void OnNormal(string eventId, object para)
    {
        // Ignores any other id; the subscription in Awake uses the same string.
        if (eventId == "Task_Condition_Change")
        {
            // The payload arrives as object and must be a boxed KeyValuePair of condition type and
            // int, otherwise the unboxing cast throws InvalidCastException.
            KeyValuePair<TaskData.eTaskConditionType, int> normalCondition = (KeyValuePair<TaskData.eTaskConditionType, int>)para;

            // 记录下当前场景的单次条件
            if (oneShotCondition.ContainsKey(normalCondition.Key))
            {
                // A RunOverMeter report replaces the stored value, while every other key is
                // summed. Reports of 120 then 300 meters leave 300; two jump reports of 1 leave 2.
                if (normalCondition.Key == TaskData.eTaskConditionType.RunOverMeter)
                {
                    oneShotCondition[normalCondition.Key] = normalCondition.Value;
                }
                else
                {
                    oneShotCondition[normalCondition.Key] += normalCondition.Value;
                }
                
            }
            else
            {
                oneShotCondition.Add(normalCondition.Key, normalCondition.Value);
            }

            // 记录每日任务的单次条件
            if (addUpCondition.ContainsKey(normalCondition.Key))
            {
                // For distance, the daily total is rebuilt as the saved daily distance plus the
                // latest report, so 5000 saved plus 300 reported gives 5300. It stays right as
                // later reports replace earlier ones.
                if (normalCondition.Key == TaskData.eTaskConditionType.RunOverMeter)
                {
                    int newvalue = TmpSaveData.runOverMeter + normalCondition.Value;
                    addUpCondition[normalCondition.Key] = newvalue;
                }
                else
                {
                    addUpCondition[normalCondition.Key] += normalCondition.Value;
                }
            }
            else
            {
                // A key that GetTmpData did not seed starts at the reported value, without any
                // saved total.
                addUpCondition.Add(normalCondition.Key, normalCondition.Value);
            }

            // 记录主线任务的单次条件
            if (globalAddUpCondition.ContainsKey(normalCondition.Key))
            {
                if (normalCondition.Key == TaskData.eTaskConditionType.RunOverMeter)
                {
                    // Same rebuild for the main task, from the banked TmpPara: 40 banked plus 300
                    // reported gives 340.
                    int newvalue = SaveDataManager.TmpPara + normalCondition.Value;
                    globalAddUpCondition[normalCondition.Key] = newvalue;
                }
                else
                {
                    globalAddUpCondition[normalCondition.Key] += normalCondition.Value;
                }
            }
            else
            {
                // Keys the current main task does not use are added as well; NormalTask reads only
                // the keys the task's Condition holds.
                globalAddUpCondition.Add(normalCondition.Key, normalCondition.Value);
            }

            // 推送更新
            NormalTask();
        }
    }

    /// <summary>
    /// Recomputes progress for the four daily slots, the current main task and the active timed
    /// task. A task whose Condition holds GameOneShot is measured on the current run alone, through
    /// oneShotCondition. Other tasks are measured on running totals: addUpCondition for daily and
    /// timed tasks, globalAddUpCondition for the main task's ratio.
    /// </summary>
    public void NormalTask()
    {
        // 每日任务
        for (int i = 0; i < 4; i++ )
        {
            // Slots already at 1 or more, whether reached or claimed (2), are skipped, so a
            // finished slot is neither recomputed nor reported again.
            if (GetDailyProgress(i) < 1)
            {
                // The slot's stored pool index is the ID passed to the lookup; a miss yields an
                // empty TaskData rather than null.
                TaskData tmpTask = LoadDailyTaskByID(GetDailyNo(i));
                if (tmpTask.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
                {
                    foreach (KeyValuePair<TaskData.eTaskConditionType, int> oneCondition in oneShotCondition)
                    {
                        if (tmpTask.Condition.ContainsKey(oneCondition.Key))
                        {
                            if (i == 0)
                            {
                                // Plain current-over-target ratio with no clamp: 30 of 50 gives
                                // 0.6 and 75 of 50 gives 1.5. If several keys match, the last one
                                // enumerated decides.
                                TmpSaveData.dailyOneProgress = ((float)oneShotCondition[oneCondition.Key] / (float)tmpTask.Condition[oneCondition.Key]);
                                SendToCondition(oneShotCondition[oneCondition.Key], tmpTask.Condition[oneCondition.Key], eProgressType.DailyOne);
                            }
                            else if (i == 1)
                            {
                                TmpSaveData.dailyTwoProgress = ((float)oneShotCondition[oneCondition.Key] / (float)tmpTask.Condition[oneCondition.Key]);
                                SendToCondition(oneShotCondition[oneCondition.Key], tmpTask.Condition[oneCondition.Key], eProgressType.DailyTwo);
                            }
                            else if (i == 2)
                            {
                                TmpSaveData.dailyThreeProgress = ((float)oneShotCondition[oneCondition.Key] / (float)tmpTask.Condition[oneCondition.Key]);
                                SendToCondition(oneShotCondition[oneCondition.Key], tmpTask.Condition[oneCondition.Key], eProgressType.DailyThree);

                            }
                            else
                            {
                                TmpSaveData.dailyFourProgress = ((float)oneShotCondition[oneCondition.Key] / (float)tmpTask.Condition[oneCondition.Key]);
                                SendToCondition(oneShotCondition[oneCondition.Key], tmpTask.Condition[oneCondition.Key], eProgressType.DailyFour);
                             }
                        }
                    }
                }
                else
                {
                    foreach (KeyValuePair<TaskData.eTaskConditionType, int> addcondition in addUpCondition)
                    {
                        if (tmpTask.Condition.ContainsKey(addcondition.Key))
                        {
                            if (i == 0)
                            {
                                // Here the count is the daily running total: 5300 meters against a
                                // target of 10000 gives 0.53.
                                TmpSaveData.dailyOneProgress = ((float)addUpCondition[addcondition.Key] / (float)tmpTask.Condition[addcondition.Key]);
                                SendToCondition(addUpCondition[addcondition.Key], tmpTask.Condition[addcondition.Key], eProgressType.DailyOne);
                            }
                            else if (i == 1)
                            {
                                TmpSaveData.dailyTwoProgress = ((float)addUpCondition[addcondition.Key] / (float)tmpTask.Condition[addcondition.Key]);
                                SendToCondition(addUpCondition[addcondition.Key], tmpTask.Condition[addcondition.Key], eProgressType.DailyTwo);
                            }
                            else if (i == 2)
                            {
                                TmpSaveData.dailyThreeProgress = ((float)addUpCondition[addcondition.Key] / (float)tmpTask.Condition[addcondition.Key]);
                                SendToCondition(addUpCondition[addcondition.Key], tmpTask.Condition[addcondition.Key], eProgressType.DailyThree);
                            }
                            else
                            {
                                TmpSaveData.dailyFourProgress = ((float)addUpCondition[addcondition.Key] / (float)tmpTask.Condition[addcondition.Key]);
                                SendToCondition(addUpCondition[addcondition.Key], tmpTask.Condition[addcondition.Key], eProgressType.DailyFour);
                            }
                        }
                    }
                }

                // Pushed on every call for unfinished slots, even when no key matched and the
                // stored value is unchanged.
                if (i == 0)
                {
                    SendToProgress(TmpSaveData.dailyOneProgress, eProgressType.DailyOne);
                }
                else if (i == 1)
                {
                    SendToProgress(TmpSaveData.dailyTwoProgress, eProgressType.DailyTwo);
                }
                else if (i == 2)
                {
                    SendToProgress(TmpSaveData.dailyThreeProgress, eProgressType.DailyThree);
                }
                else
                {
                    SendToProgress(TmpSaveData.dailyFourProgress, eProgressType.DailyFour);
                }
                // Because slots at 1 or more are skipped by the outer check, this completion event
                // fires once, on the update that first crosses 1, until RestartCondition resets
                // the slot.
                if (GetDailyProgress(i) >= 1)
                {
                    JavaCommunication.Instance.OnTDEvent("任务与成就", "每日任务完成情况", ("" + tmpTask.Name + "完成次数"));
                }
            }
        }

        // 主线任务
        TaskData tmpMainTask = LoadMainTaskByID(SaveDataManager.GlobalMain);
        // Null once GlobalMain has moved past the last main task, in which case main progress is
        // neither computed nor pushed.
        if (tmpMainTask != null)
        {
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
            {
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> oneCondition in oneShotCondition)
                {
                    if (tmpMainTask.Condition.ContainsKey(oneCondition.Key))
                    {
                        // Measured on this run only, so a later run starting low replaces a higher
                        // earlier ratio.
                        SaveDataManager.GlobalFinishMain = ((float)oneShotCondition[oneCondition.Key] / (float)tmpMainTask.Condition[oneCondition.Key]);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> addcondition in addUpCondition)
                {
                    if (tmpMainTask.Condition.ContainsKey(addcondition.Key))
                    {
                        // Keys come from addUpCondition, but the count read is the main-task total
                        // in globalAddUpCondition: 40 banked plus 10 this run against a target of
                        // 100 gives 0.5.
                        SaveDataManager.GlobalFinishMain = ((float)globalAddUpCondition[addcondition.Key] / (float)tmpMainTask.Condition[addcondition.Key]);
                    }
                }
            }

            SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
        }

        //限时任务
        if ((TmpSaveData.currentTimeNum < 3) && (todayTimetask.Count > 0))
        {
            // Only the first three timed tasks of the day are tracked, since currentTimeNum is
            // advanced on each expiry, claim or scene exit. The task read is the first entry in
            // todayTimetask.
            TaskData tmpTimeTask = LoadTimeTaskByID(0);
            if (tmpTimeTask.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
            {
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> oneCondition in oneShotCondition)
                {
                    if (tmpTimeTask.Condition.ContainsKey(oneCondition.Key))
                    {
                        // Overwritten by each matching key, with the same ratio rule as the daily
                        // slots.
                        TmpSaveData.timeProgress = ((float)oneShotCondition[oneCondition.Key] / (float)tmpTimeTask.Condition[oneCondition.Key]);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> addcondition in addUpCondition)
                {
                    if (tmpTimeTask.Condition.ContainsKey(addcondition.Key))
                    {
                        TmpSaveData.timeProgress = ((float)addUpCondition[addcondition.Key] / (float)tmpTimeTask.Condition[addcondition.Key]);
                    }
                }
            }

            // The timed ratio is pushed even when no key matched, repeating the stored value.
            SendToProgress(TmpSaveData.timeProgress, eProgressType.Time);
        }
    }

    // 检测那些空值条件是完成了，并计算进度
    public void OnSpecial(string eventId, object para) 
    {
        // Ignores any other id. The payload must be the same boxed KeyValuePair type that OnNormal
        // expects.
        if(eventId == "Task_Special_Check")
        {
            KeyValuePair<TaskData.eTaskConditionType, int> specialCondition = (KeyValuePair<TaskData.eTaskConditionType, int>)para;
            if(tmpSpecialCondition.ContainsKey(specialCondition.Key))
            {
                // Special values replace the stored value instead of adding to it, because
                // SpecialTask compares them for equality with a task's target.
                tmpSpecialCondition[specialCondition.Key] = specialCondition.Value;
            }
            else
            {
                tmpSpecialCondition.Add(specialCondition.Key, specialCondition.Value);
            }

            SpecialTask();
        }
    }

    /// <summary>
    /// Evaluates conditions that depend on game state rather than run counts: role and pet levels,
    /// login days, unlocked pets, claimed dailies and reported target values. It covers the current
    /// main task, then the timed task's target match, then any daily slot that counts random-item
    /// purchases. Each main block that matches overwrites GlobalFinishMain and pushes it, so the
    /// last matching block decides the stored value.
    /// </summary>
    public void SpecialTask()
    {
        TaskData tmpMainTask = LoadMainTaskByID(SaveDataManager.GlobalMain);
        if (tmpMainTask != null)
        {
            // 数值条件ID = 42
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.GetCombineRobot))
            {
                // Counts as done once role 101 has level 1 or more; below that nothing is stored
                // or sent.
                if(SaveDataManager.getRoleLevel(101) >=1)
                {
                    SaveDataManager.GlobalFinishMain = 1f;
                    SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
                }
            }

            // 死亡测试
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.UseRole) && tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.MainTask))
            {
                // Completes only when three things hold: a MainTask value was reported through
                // OnSpecial, a run was launched by IntoSpecialScene, and the reported value equals
                // the task's MainTask target.
                if (tmpSpecialCondition.ContainsKey(TaskData.eTaskConditionType.MainTask) && gameIsDoing && tmpMainTask.Condition[TaskData.eTaskConditionType.MainTask] == tmpSpecialCondition[TaskData.eTaskConditionType.MainTask])
                {
                    SaveDataManager.GlobalFinishMain = 1f;
                    SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
                }

            }


            // 数值条件ID = 2
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.LevelUp) && tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.UseRole))
            {
                // A UseRole of 0 means any role: the highest level among roles 1 to 4 counts.
                // Levels 3, 7, 2 and 5 against a LevelUp target of 10 give 0.7.
                if (tmpMainTask.Condition[TaskData.eTaskConditionType.UseRole] == 0)
                {
                    List<int> roleLevels = new List<int>();
                    for (int i = 1; i < 5; i++)
                    {
                        roleLevels.Add(RoleAssetmanager.Instance.GetRoleLevel(i));
                    }
                    // Sorting descending and taking the first entry yields the maximum of the four
                    // levels.
                    int maxLevel = roleLevels.OrderByDescending(level => level).ToList()[0];
                    SaveDataManager.GlobalFinishMain = ((float)maxLevel / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.LevelUp]);
                    SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
                }
                else
                {
                    // Otherwise UseRole names the single role whose level is divided by the
                    // target.
                    SaveDataManager.GlobalFinishMain = ((float)RoleAssetmanager.Instance.GetRoleLevel(tmpMainTask.Condition[TaskData.eTaskConditionType.UseRole]) / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.LevelUp]);
                    SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
                }
            }
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.LevelUp) && tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.UsePet))
            {
                // Pet version of the level check: the level of the pet numbered in UsePet, divided
                // by the LevelUp target.
                SaveDataManager.GlobalFinishMain = ((float)SaveDataManager.getPetLevel(tmpMainTask.Condition[TaskData.eTaskConditionType.UsePet]) / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.LevelUp]);
                SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
            }
            //数值条件ID = 3
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.ContinuousLogin))
            {
                // Login days against the target: 3 of 7 gives about 0.43, and the ratio is not
                // clamped.
                SaveDataManager.GlobalFinishMain = ((float)SaveDataManager.RewarDays / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.ContinuousLogin]);
                SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
            }
            // 数值条件ID = 5
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.UnLockPet))
            {
                int count = 0;
                // Counts pets 1 through 16, both ends included, whose level is at least 1. Four
                // such pets against a target of 8 give 0.5.
                for (int i = 1; i <= 16; ++i)
                {
                    if(SaveDataManager.getPetLevel(i) >= 1)
                    {
                        ++count;
                    }
                }
                SaveDataManager.GlobalFinishMain = ((float)count / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.UnLockPet]);
                SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
            }
            
            // 数值条件ID = 29
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.FinishDailyTask))
            {
                // FinishDailyCount grows by one each time a daily reward is taken in
                // GetReawrdProps.
                SaveDataManager.GlobalFinishMain = ((float)SaveDataManager.FinishDailyCount / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.FinishDailyTask]);
                SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
            }
            
            // 自身全局次数累计 ID = 10
            if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.RunInning))
            {
                // TmpPara gains one per finished run in SaveData while this task is current, and
                // GetNextMainTask zeroes it. Three runs against a target of 5 give 0.6.
                SaveDataManager.GlobalFinishMain = ((float)SaveDataManager.TmpPara / (float)tmpMainTask.Condition[TaskData.eTaskConditionType.RunInning]);
                SendToProgress(SaveDataManager.GlobalFinishMain, eProgressType.Main);
            }
            
        }

        // 限时任务
        TaskData tmpTimeTask = LoadTimeTaskByID(0);
        // The timed task is read at position 0; with an empty list the lookup returns null and
        // this block is skipped.
        if (tmpTimeTask != null)
        {
            if (tmpTimeTask.Condition.ContainsKey(TaskData.eTaskConditionType.TimeTaskTarget))
            {
                if (tmpSpecialCondition.ContainsKey(TaskData.eTaskConditionType.TimeTaskTarget) && tmpSpecialCondition[TaskData.eTaskConditionType.TimeTaskTarget] == tmpTimeTask.Condition[TaskData.eTaskConditionType.TimeTaskTarget])
                {
                    // Stored without a push; listeners see it the next time NormalTask sends
                    // timeProgress.
                    TmpSaveData.timeProgress = 1.0f;
                }
            }
        }

        // 每日任务
        { 
            // List position i is treated as daily slot i, which matches TakeDailyTask's order. The
            // purchase count comes straight from TmpSaveData rather than from the counter
            // dictionaries.
            for (int i = 0; i < todayDailytask.Count; i++)
            {
                 if (todayDailytask[i].Condition.ContainsKey(TaskData.eTaskConditionType.BuyRandomItem))
                 {
                     if (i == 0)
                     {
                         // Four purchases against a target of 5 give 0.8. Unlike NormalTask, this
                         // path does not skip slots already at 1 or claimed at 2, so a matching
                         // slot is overwritten with the fresh ratio.
                         TmpSaveData.dailyOneProgress = ((float)TmpSaveData.buyRandomProp / (float)todayDailytask[0].Condition[TaskData.eTaskConditionType.BuyRandomItem]);
                         SendToProgress(TmpSaveData.dailyOneProgress, eProgressType.DailyOne);
                     }
                     else if (i == 1)
                     {
                         TmpSaveData.dailyTwoProgress = ((float)TmpSaveData.buyRandomProp / (float)todayDailytask[1].Condition[TaskData.eTaskConditionType.BuyRandomItem]);
                         SendToProgress(TmpSaveData.dailyTwoProgress, eProgressType.DailyTwo);
                     }
                     else if (i == 2)
                     {
                         TmpSaveData.dailyThreeProgress = ((float)TmpSaveData.buyRandomProp / (float)todayDailytask[2].Condition[TaskData.eTaskConditionType.BuyRandomItem]);
                         SendToProgress(TmpSaveData.dailyThreeProgress, eProgressType.DailyThree);
                     }
                     else if (i == 3)
                     {
                         TmpSaveData.dailyFourProgress = ((float)TmpSaveData.buyRandomProp / (float)todayDailytask[3].Condition[TaskData.eTaskConditionType.BuyRandomItem]);
                         SendToProgress(TmpSaveData.dailyFourProgress, eProgressType.DailyFour);
                     }
                 }
            }
        }
        
    }

    /// <summary>
    /// Banks a finished run: adds one to today's and the lifetime play counts, and adds one to
    /// TmpPara when the current main task counts RunInning. For each key in oneShotCondition it
    /// then adds the run's value to the daily field in TmpSaveData, to the lifetime field in
    /// SaveDataManager, and to TmpPara when the current main task uses that key. Calling it twice
    /// for one run counts that run twice.
    /// </summary>
    public void SaveData()
    {
        /**************    临时localDate         ************/
        ++TmpSaveData.playGameTimes;

        /**************   永久SaveData ************/
        ++SaveDataManager.PlayGameTimes;

        // 自身全局次数累计
        if (todayMaintask.Count > SaveDataManager.GlobalMain)
        {
            // The bounds check avoids indexing past the last main task; beyond it, nothing is
            // banked to TmpPara.
            if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.RunInning) == true)
            {
                ++SaveDataManager.TmpPara;
            }
        }

        // oneShotCondition存储的是游戏场景内的记录，游戏场景外直接调用。否则会出现进入游戏叠加的问题
        foreach (KeyValuePair<TaskData.eTaskConditionType, int> onecondition in oneShotCondition)
        {
            // Keys without a branch below, such as GlideTime, PlayGameTimes, BuyRandomItem or
            // RunInning, are not banked by this loop.
            if (onecondition.Key == TaskData.eTaskConditionType.CollectFlyProps)
            {
                TmpSaveData.collectFlyProps = TmpSaveData.collectFlyProps + onecondition.Value;
                SaveDataManager.CollectFlyProps = SaveDataManager.CollectFlyProps + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectFlyProps) == true)
                    {
                        // TmpPara only grows for the key the current main task uses, so values
                        // from other keys never reach the main-task total.
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.CollectChangeCoinProps) 
            { 
                TmpSaveData.collectChangeCoinProps = TmpSaveData.collectChangeCoinProps + onecondition.Value;
                SaveDataManager.CollectChangeCoinProps = SaveDataManager.CollectChangeCoinProps + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectChangeCoinProps) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.CollectMagneticProps) 
            { 
                TmpSaveData.collectMagneticProps = TmpSaveData.collectMagneticProps + onecondition.Value;
                SaveDataManager.CollectMagneticProps = SaveDataManager.CollectMagneticProps + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectMagneticProps) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.CollectUnbeatableProps)
            { 
                TmpSaveData.collectUnbeatableProps = TmpSaveData.collectUnbeatableProps + onecondition.Value;
                SaveDataManager.CollectUnbeatableProps = SaveDataManager.CollectUnbeatableProps + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectUnbeatableProps) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.GetCoin)
            { 
                TmpSaveData.getCoin = TmpSaveData.getCoin + onecondition.Value;
                SaveDataManager.CollectGoldCoin = SaveDataManager.CollectGoldCoin + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.GetCoin) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.GetDiamond)
            { 
                TmpSaveData.getDiamond = TmpSaveData.getDiamond + onecondition.Value;
                SaveDataManager.HadDiamondCount = SaveDataManager.HadDiamondCount + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.GetDiamond) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.RunOverMeter) 
            {
                // The distance value is the run's last report, since OnNormal replaced rather than
                // summed it: 300 meters raises a daily 5000 to 5300.
                TmpSaveData.runOverMeter = TmpSaveData.runOverMeter + onecondition.Value;
                SaveDataManager.RunOverMeter = SaveDataManager.RunOverMeter + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.RunOverMeter) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.DoubleJumpTimes) 
            {               
                TmpSaveData.doubleJumpTimes = TmpSaveData.doubleJumpTimes + onecondition.Value; 
                SaveDataManager.DoubleJumpTimes = SaveDataManager.DoubleJumpTimes + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.DoubleJumpTimes) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.JumpTimes)
            {
                TmpSaveData.jumpTimes = TmpSaveData.jumpTimes + onecondition.Value;
                SaveDataManager.JumpTimes = SaveDataManager.JumpTimes + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.JumpTimes) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.SlumpTimes)
            {
                TmpSaveData.slumpTimes = TmpSaveData.slumpTimes + onecondition.Value;
                SaveDataManager.SlumpTimes = SaveDataManager.SlumpTimes + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.SlumpTimes) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.IntoSuperMode) 
            { 
                TmpSaveData.intoSuperMode = TmpSaveData.intoSuperMode + onecondition.Value;
                SaveDataManager.IntoSuperMode = SaveDataManager.IntoSuperMode + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.IntoSuperMode) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.IntoTravelMode) 
            {
                TmpSaveData.intoTravelMode = TmpSaveData.intoTravelMode + onecondition.Value;
                SaveDataManager.IntoTravelMode = SaveDataManager.IntoTravelMode + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.IntoTravelMode) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.WipeBricks)
            { 
                TmpSaveData.wipeBricks = TmpSaveData.wipeBricks + onecondition.Value;
                SaveDataManager.WipeBricks = SaveDataManager.WipeBricks + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeBricks) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.WipeCrab) 
            { 
                TmpSaveData.wipeCrab = TmpSaveData.wipeCrab + onecondition.Value;
                SaveDataManager.WipeCrab = SaveDataManager.WipeCrab + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeCrab) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.WipeFlybomb)
            { 
                TmpSaveData.wipeFlybomb = TmpSaveData.wipeFlybomb + onecondition.Value;
                SaveDataManager.WipeFlybomb = SaveDataManager.WipeFlybomb + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeFlybomb) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.WipeSmallMonster) 
            { 
                TmpSaveData.wipeSmallMonster = TmpSaveData.wipeSmallMonster + onecondition.Value;
                SaveDataManager.WipeSmallMonster = SaveDataManager.WipeSmallMonster + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.WipeSmallMonster) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.CollectPetChip) 
            { 
                TmpSaveData.collectPetchip = TmpSaveData.collectPetchip + onecondition.Value;
                SaveDataManager.CollectPetchip = SaveDataManager.CollectPetchip + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.CollectPetChip) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.Revive) 
            { 
                TmpSaveData.revive = TmpSaveData.revive + onecondition.Value;
                SaveDataManager.ReviveTimes = SaveDataManager.ReviveTimes + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.Revive) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.UseStartSprint) 
            { 
                TmpSaveData.useStartSprint = TmpSaveData.useStartSprint + onecondition.Value;
                SaveDataManager.UseStartSprint = SaveDataManager.UseStartSprint + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.UseStartSprint) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
            else if (onecondition.Key == TaskData.eTaskConditionType.UseRelay) 
            { 
                TmpSaveData.useRelayProp = TmpSaveData.useRelayProp + onecondition.Value;
                SaveDataManager.UseRelayProp = SaveDataManager.UseRelayProp + onecondition.Value;
                // 临时值（只计入进行中的任务）
                if (todayMaintask.Count > SaveDataManager.GlobalMain)
                {
                    if (todayMaintask[SaveDataManager.GlobalMain].Condition.ContainsKey(TaskData.eTaskConditionType.UseRelay) == true)
                    {
                        SaveDataManager.TmpPara = SaveDataManager.TmpPara + onecondition.Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances to the next main task. It clears the launch flag and the stored ratio, moves
    /// GlobalMain forward, and zeroes TmpPara so the old task's banked count does not carry into
    /// the new one. The panel is then rebuilt if it is open.
    /// </summary>
    public void GetNextMainTask()
    {
        gameIsDoing = false;
        SaveDataManager.GlobalFinishMain = 0;
        SaveDataManager.GlobalMain++;
        SaveDataManager.TmpPara = 0;

        RefreshTaskByType("Main");
    }

    /// <summary>
    /// Launches a run for a main task that has an IntoScene condition. GuideProgress becomes 101
    /// for the first main task, 102 for the second and 0 otherwise, and only 101 and 102 start a
    /// run here. The current main task must exist, because the lookup result is dereferenced
    /// directly.
    /// </summary>
    public void IntoSpecialScene()
    {
        TaskData tmpMainTask = LoadMainTaskByID(SaveDataManager.GlobalMain);

        if (tmpMainTask.Condition.ContainsKey(TaskData.eTaskConditionType.IntoScene))
        {
            switch (SaveDataManager.GlobalMain)
            {
                case 0:  // 主线任务1
                    SaveDataManager.GuideProgress = 101;
                    break;
                case 1:  // 主线任务2
                    SaveDataManager.GuideProgress = 102;
                    break;
                default:
                    SaveDataManager.GuideProgress = 0;
                    break;

            }

            // Set before either branch, so any later UseRole plus MainTask check in SpecialTask
            // can complete from this point on.
            gameIsDoing = true;
            Debuger.Log("读取当前条件中的场景ID号，跳转场景" + tmpMainTask.Condition[TaskData.eTaskConditionType.IntoScene]);
            // The coin, task and guide-finger panels are closed before the state change.
            UIManager.Instance.CloseUI("UI_Coin", false);
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", false); 
            UIManager.Instance.CloseUI("UI_Guide_Finger", false);
            if (SaveDataManager.GuideProgress == 101)
            {
                SaveDataManager.FingerGuide_Task = 111;
                // Switching GameFlow to RunReady starts the run.
                GameFlow.Instance.SetState((long)GameState.RunReady);
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "接受主线任务1后进入游戏");
            }
            else if (SaveDataManager.GuideProgress == 102)
            {
                SaveDataManager.FingerGuide_Task = 222;

                UIManager.Instance.CloseUI("UI_Guide_Finger", false);
                // Keeps the previous role in LastRoleID, then switches to role 101 with clothes
                // reset and refreshes the preview before the run starts.
                SaveDataManager.LastRoleID = SaveDataManager.CurrentRoleID;
                SaveDataManager.CurrentRoleID = 101;
                SaveDataManager.RoleClothers = 0;
                UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
                DataFileManager.Instance.GetData<GameCommon.RoleData>("Role");

                GameFlow.Instance.SetState((long)GameState.RunReady);
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "回到主UI完成主线任务1");
                JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "接受主线任务2后进入游戏");
            }
        }
    }

    /// <summary>
    /// Grants the reward for one task. For "Main" the id is a shifted main task ID. For "Daily" it
    /// is matched against task IDs and against the stored slot numbers. For "Time" it is a list
    /// position. "Advance" and any unknown type grant nothing.
    /// </summary>
    public void GetReawrdProps(int id, string type)
    {
        switch (type)
        {
            case "Main":
                RewardAssetManager.Instance.DrawReward(Instance.LoadMainTaskByID(id).RewardID);
                JavaCommunication.Instance.OnTDEvent("任务与成就", "主线任务完成情况", "完成主线任务" + (id + 1) + "");
                break;
            case "Daily":
                TaskData dailyTask = Instance.LoadDailyTaskByID(id);
                RewardAssetManager.Instance.DrawReward(dailyTask.RewardID);
                // This counter feeds the FinishDailyTask ratio in SpecialTask.
                SaveDataManager.FinishDailyCount++;
                
                JavaCommunication.Instance.OnTDEvent("任务与成就", "每日任务完成情况", ("" + dailyTask.Name + "领取次数"));
                // A progress of 2 marks the slot as claimed: NormalTask then skips it, and the
                // count below treats 2 or more as claimed. If the id equals several slot numbers,
                // only the first matching slot is marked.
                if (id == TmpSaveData.dailyOne)
                {
                    TmpSaveData.dailyOneProgress = 2;
                }
                else if (id == TmpSaveData.dailyTwo)
                {
                    TmpSaveData.dailyTwoProgress = 2;
                }
                else if (id == TmpSaveData.dailyThree)
                {
                    TmpSaveData.dailyThreeProgress = 2;
                }
                else if (id == TmpSaveData.dailyFour)
                {
                    TmpSaveData.dailyFourProgress = 2;
                }
                // Counts claimed slots for the analytics event, so two claimed slots send a count
                // of 2.
                int claimedCount = 0;
                for(int i = 0; i < 4; i++)
                {
                    if(GetDailyProgress(i) >=2)
                    {
                        ++claimedCount;
                    }
                }
                JavaCommunication.Instance.OnTDEvent("任务与成就", "每日任务完成量", "完成" + claimedCount + "个");
                break;
            case "Time":
                RewardAssetManager.Instance.DrawReward(Instance.LoadTimeTaskByID(id).RewardID);
                // Counts claimed timed tasks. HintItem advances currentTimeNum separately.
                SaveDataManager.FinishTimeCount++;
                break;
            case "Advance":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the reward text for a task through the same lookups as GetReawrdProps; "Advance" and
    /// any other type return an empty string.
    /// </summary>
    public string GetRewardMsg(int id, string type)
    {
        switch (type)
        {
            case "Main":
                return RewardAssetManager.Instance.RewardInfo(Instance.LoadMainTaskByID(id).RewardID);
            case "Daily":
                return RewardAssetManager.Instance.RewardInfo(Instance.LoadDailyTaskByID(id).RewardID);
            case "Time":
                return RewardAssetManager.Instance.RewardInfo(Instance.LoadTimeTaskByID(id).RewardID);
            default:
                return "";
        }
    }

    /// <summary>
    /// Updates the panel after a reward is taken, based on the item's tag. A Time item is destroyed
    /// and its slot is used up like an expiry: countdown stopped, currentTimeNum advanced, progress
    /// reset, timeReceived cleared, so CheckTheTimeTask can start the next timed task. Daily and
    /// Advance items show the completed label, hide the claim button and rebuild the main and daily
    /// lists.
    /// </summary>
    public void HintItem(GameObject go, UILabel isComplete, UIButton canRec)
    {
        if (go.tag == "Time")
        {
            Destroy(go);
            CancelInvoke("CountDown");
            TmpSaveData.currentTimeNum = TmpSaveData.currentTimeNum + 1;
            TmpSaveData.timeProgress = 0f;
            timeReceived = false;
        }
        else if ((go.tag == "Daily") || (go.tag == "Advance"))
        {
            isComplete.gameObject.SetActive(true);
            canRec.gameObject.SetActive(false);
            // Both lists are rebuilt because a claim can change the state that main tasks such as
            // FinishDailyTask depend on.
            RefreshTaskByType("Main");
            RefreshTaskByType("Daily");
        }
    }

    /// <summary>
    /// Starts a timed task only while the task panel is open and none is running. The first, second
    /// and third timed tasks unlock when today's distance reaches 10000, 20000 and 30000, matched
    /// by currentTimeNum 0, 1 and 2. With currentTimeNum 1 and 15000 meters, nothing starts until
    /// 20000.
    /// </summary>
    public void CheckTheTimeTask()
    {
        if (UIManager.Instance.GetUI("UI_TaskAndAchieve") && !timeReceived)
        {
            if ((TmpSaveData.runOverMeter >= 10000) && (TmpSaveData.currentTimeNum == 0))
            {
                Debuger.Log("第一个");
                // StartTimekeeping leaves currentTimeNum as it is, so only the branch matching the
                // current value can fire in one call.
                StartTimekeeping();
            }
            if ((TmpSaveData.runOverMeter >= 20000) && (TmpSaveData.currentTimeNum == 1))
            {
                Debuger.Log("第二个");
                StartTimekeeping();
            }
            if ((TmpSaveData.runOverMeter >= 30000) && (TmpSaveData.currentTimeNum == 2))
            {
                Debuger.Log("第三个");
                StartTimekeeping();
            }
        }
    }

    //重置完成的任务情况，任务进度归0
    public void RestartCondition()
    {
        // Today's counters are cleared first; then progress for all four daily slots and the timed
        // task drops to 0.
        ClearTmp();
        TmpSaveData.dailyOneProgress = 0f;
        TmpSaveData.dailyTwoProgress = 0f;
        TmpSaveData.dailyThreeProgress = 0f;
        TmpSaveData.dailyFourProgress = 0f;

        TmpSaveData.timeProgress = 0f;

        // Passes a third of the pool size, integer-divided (31 pooled tasks give 10), and asks for
        // 4 values, which become the slot indices GetDailyNo returns. TakeDailyTask must run
        // afterwards for todayDailytask to reflect the new picks.
        int[] dailyNos = UtilsScript.Array_RandomNoRepeatElement(_DailyTaskList.Count / 3, 4);

        TmpSaveData.dailyOne = dailyNos[0];
        TmpSaveData.dailyTwo = dailyNos[1];
        TmpSaveData.dailyThree = dailyNos[2];
        TmpSaveData.dailyFour = dailyNos[3];
    }

    /// <summary>
    /// Casts the enum to int for the listener, so DailyOne arrives as 0 and Main as 4.
    /// </summary>
    public void SendToProgress(float progress, eProgressType type)
    {
        if (TaskProgress != null)
        {
            TaskProgress(progress, (int)type);
        }
    }

    /// <summary>
    /// Same null check as SendToProgress; with no listener attached the counts are dropped.
    /// </summary>
    public void SendToCondition(int current, int amounts, eProgressType type)
    {
        if (TaskCondition != null)
        {
            TaskCondition(current, amounts, (int)type);
        }
    } 

    /// <summary>
    /// Rebuilds part of the task panel, but only when it is open. "Main" rebuilds the main items,
    /// and both "Daily" and "Advance" rebuild the daily items. "Time" and any other string rebuild
    /// nothing, yet still request a grid reposition.
    /// </summary>
    public void RefreshTaskByType(string type)
    {
        if (UIManager.Instance.GetUI("UI_TaskAndAchieve"))
        {
            UI_TaskAndAchieve uiTask = UIManager.Instance.GetUI("UI_TaskAndAchieve").GetComponent<UI_TaskAndAchieve>();
            if (type == "Main")
            {
                
                uiTask.InstantiateMainItem();
            }
            else if (type == "Daily")
            {
                uiTask.InstantiateDailyItem();
            }
            else if (type == "Advance")
            {
                uiTask.InstantiateDailyItem();
            }
            // Asks the NGUI grid to lay out its children again on its next update, after items
            // were added or removed.
            uiTask.listGrid.GetComponent<UIGrid>().repositionNow = true;     
        }
    }

    /// <summary>
    /// True while a timed task's countdown runs. StartTimekeeping sets it; CountDown on expiry and
    /// HintItem on claim clear it. OnDestroy and CheckTheTimeTask check it.
    /// </summary>
    public bool timeReceived = false;

    /// <summary>
    /// Incremented on each CountDown tick and compared with receiveFailTime.
    /// </summary>
    int receiveTaskTime = 0;

    /// <summary>
    /// Tick limit parsed from the active timed task's FailTime; at one tick per second it is a
    /// duration in seconds.
    /// </summary>
    int receiveFailTime = 0;

    /// <summary>
    /// Runs once per second through InvokeRepeating, with the first tick immediate. With FailTime
    /// 60 and the counter at 0, the 60th tick, about 59 seconds after start, ends the task. Expiry
    /// drops the timed task, refreshes the panel, stops the repeat and advances currentTimeNum so
    /// CheckTheTimeTask waits for the next distance threshold.
    /// </summary>
    void CountDown()
    {
        // Logs the ticks left before this tick is counted.
        Debuger.Log(receiveFailTime - receiveTaskTime);
        receiveTaskTime++;
        if (receiveTaskTime >= receiveFailTime)
        {
            Debuger.Log("计时结束");
            todayTimetask.Clear();
            RefreshTaskByType("Time");
            // CancelInvoke by name stops the repeat that StartTimekeeping set up; the name must
            // match the method exactly.
            CancelInvoke("CountDown");
            TmpSaveData.currentTimeNum = TmpSaveData.currentTimeNum + 1;
            timeReceived = false;
        }
    }

    /// <summary>
    /// Order matters: timeReceived is set first so CheckTheTimeTask starts nothing else, and
    /// TakeTimeTask must add the task before FailTime is read from position 0. int.Parse throws if
    /// FailTime is not a whole number.
    /// </summary>
    void StartTimekeeping()
    {
        timeReceived = true;
        TakeTimeTask();
        RefreshTaskByType("Time");
        receiveFailTime = int.Parse(LoadTimeTaskByID(0).FailTime);
        // The zero delay means the first CountDown tick runs in the same frame as the start.
        InvokeRepeating("CountDown", 0.0f, 1f);
    }

    /// <summary>
    /// Zeroes today's counters in TmpSaveData, including getDiamond, slumpTimes and buyRandomProp.
    /// Progress values, daily slot picks and currentTimeNum are left unchanged, and
    /// RestartCondition resets the progress right after calling this.
    /// </summary>
    public void ClearTmp()
    {
        TmpSaveData.playGameTimes = 0;

        TmpSaveData.collectFlyProps = 0;
        TmpSaveData.collectChangeCoinProps = 0;
        TmpSaveData.collectMagneticProps = 0;
        TmpSaveData.collectUnbeatableProps = 0;

        TmpSaveData.getCoin = 0;
        TmpSaveData.getDiamond = 0;

        TmpSaveData.runOverMeter = 0;
        TmpSaveData.doubleJumpTimes = 0;
        TmpSaveData.jumpTimes = 0;
        TmpSaveData.slumpTimes = 0;

        TmpSaveData.intoSuperMode = 0;
        TmpSaveData.intoTravelMode = 0;

        TmpSaveData.wipeBricks = 0;
        TmpSaveData.wipeCrab = 0;
        TmpSaveData.wipeFlybomb = 0;
        TmpSaveData.wipeSmallMonster = 0;
        TmpSaveData.collectPetchip = 0;

        TmpSaveData.revive = 0;

        TmpSaveData.useStartSprint = 0;
        TmpSaveData.useRelayProp = 0;
        TmpSaveData.buyRandomProp = 0;
    }
}
