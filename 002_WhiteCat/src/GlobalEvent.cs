/*
 * String event keys and a process-wide SingleEvent<string> hub. The static constructor creates the
 * one GlobalEvent instance. The two helpers post task notifications whose object parameter is a
 * KeyValuePair of condition type and int, which listeners must cast back.
 */
using System.Collections.Generic;

/// <summary>
/// 全局事件
/// </summary>
public class GlobalEventKey
{
    /// <summary>
    /// Map Ok Need OpenUI
    /// </summary>
    public const string LoadScene_Ok = "Load_Scene_Ok_G";
	public const string LoadSceneInteract_Ok = "Event_Load_Scene_Ok_G";

	public const string LoadInteractObjects = "Load_Interact_Objects";

    public const string TaskConditionChange = "Task_Condition_Change";
    public const string TaskSpecialCheck = "Task_Special_Check";
    public const string IsPlayCartoon = "Is_Play_Cartoon";

    public const string EnterNewScene = "Enter_New_Scene";
}

public class GlobalEvent : SingleEvent<string>
{
    private static GlobalEvent _Instance;

    static GlobalEvent() { _Instance = new GlobalEvent(); }
    public static GlobalEvent Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// param defaults to 1 when omitted.
    /// </summary>
    public static void NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType key, int param = 1)
    {
        Instance.Notify(GlobalEventKey.TaskConditionChange, new KeyValuePair<GameCommon.TaskData.eTaskConditionType, int>(key, param));
    }

	/// <summary>
	/// Same payload shape as NotifyTaskChanged, but posted under TaskSpecialCheck and with no
	/// default for param.
	/// </summary>
	public static void NotifySpecial(GameCommon.TaskData.eTaskConditionType key, int param){
        Instance.Notify(GlobalEventKey.TaskSpecialCheck, new KeyValuePair<GameCommon.TaskData.eTaskConditionType, int>(key, param));
    }
}
