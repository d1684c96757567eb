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
            int[] rech=(int[])param;
            if(rech[2] == 0)
            {
                ShowType.text = "每日一";
            }
            if (rech[2] == 1)
            {
                ShowType.text = "每日二";
            }
            if (rech[2] == 2)
            {
                ShowType.text = "每日三";
            }
            if (rech[2] == 3)
            {
                ShowType.text = "每日四";
            }
            if (rech[2] == 4)
            {
                ShowType.text = "主线";
            }
            if (rech[2] == 5)
            {
                ShowType.text = "限时";
            }
            if (rech[2] == 6)
            {
                ShowType.text = "进阶";
            }
            CurrentCount.text = rech[0].ToString();
            AmountsCount.text = rech[1].ToString();
        }
    }
    public void OnFinish()
    {
        Destroy(this.gameObject);
        UIManager.UnregisterUIEventHander(UIEventType.UIShowTip, OnEvent);
    }
}
