/*
 * Shows a progress tip. On each UIShowTip event it writes the current count, the target count and
 * a category label taken from an int array. Awake registers the handler, and OnFinish destroys the
 * object and unregisters it.
 */
using UnityEngine;

public class UI_GetProgress : MonoBehaviour {

    [SerializeField]
    public UILabel   CurrentCount;
    [SerializeField]
    public UILabel   AmountsCount;
    [SerializeField]
    public UILabel   ShowType;
    void Awake()
    {
        UIManager.RegisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }
    void OnEvent(UIEventType eventType, object param)
    {
        if (eventType == UIEventType.UIShowTip)
        {
            // param must be an int[] with at least three entries: [0] is the current count, [1]
            // the target count and [2] an eProgressType value. Any other type makes this cast
            // throw.
            int[] condition=(int[])param;
            // If the type value matches none of these cases, ShowType keeps its previous text.
            if(condition[2] == (int)TaskAssetManager.eProgressType.DailyOne)
            {
                ShowType.text = "每日一";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.DailyTwo)
            {
                ShowType.text = "每日二";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.DailyThree)
            {
                ShowType.text = "每日三";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.DailyFour)
            {
                ShowType.text = "每日四";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.Main)
            {
                ShowType.text = "主线";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.Time)
            {
                ShowType.text = "限时";
            }
            if (condition[2] == (int)TaskAssetManager.eProgressType.Advance)
            {
                ShowType.text = "进阶";
            }
            CurrentCount.text = condition[0].ToString();
            AmountsCount.text = condition[1].ToString();
        }
    }
    public void OnFinish()
    {
        // In Unity, Destroy takes effect at the end of the frame, so the unregister call below
        // still runs.
        Destroy(this.gameObject);
        UIManager.UnregisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }
}
