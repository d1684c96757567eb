/*
 * Shows a progress bar fed by UIProgress events and, once progress reaches 1, swaps it for a
 * touch-to-start prompt. After that prompt is visible, any touch reported by EasyTouch closes the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class UI_LoadingStart : UIBase
{
    public UISlider LoadingBar;
    public GameObject TouchStart;
    public GameObject LoadingFont;

    private float percent;


    void Start()
    {
        LoadingBar.active = true;
        LoadingFont.active = true;
        TouchStart.active = false;
       
    }
    void Update()
    {
    }

   
   

    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.UIProgress, OnEvent);
        // Dispose removes this subscription; without that, EasyTouch would keep calling into a
        // disposed panel.
        EasyTouch.On_TouchDown += On_TouchDown;
    }

    protected override void OnShow()
    {
        base.OnShow();
        StopCoroutine("OnLoading");
        StartCoroutine("OnLoading");
    }

    public void CheckSound()
    {
    }

    protected override void Dispose()
    {
        base.Dispose();
        UIManager.UnregisterUIEventHander(UIEventType.UIProgress, OnEvent);
        EasyTouch.On_TouchDown -= On_TouchDown;
    }

    void On_TouchDown(Gesture gesture)
    {
        // TouchStart's visibility doubles as the ready flag, so touches made during loading are
        // ignored.
        if (TouchStart.active)
        {
            UIManager.Instance.CloseUI("UI_LoadingStart", false);
        }
    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.UIProgress)
        {
            // The parameter must be a boxed float because the cast unboxes it; a value such as
            // 0.5f fills half the slider.
            percent = (float)parma;
            LoadingBar.value = percent;
            Debuger.Log(LoadingBar.value + "" + percent);
            if (percent>=1)
            {
                LoadingBar.active = false;
                LoadingFont.active = false;
                TouchStart.active = true;
            }
        }
    }

    IEnumerator OnLoading()
    {
        while (IsShowing)
        {
            yield return new WaitForSeconds(0.1f);

        }
    }

    void LoadBar()
    {
        LoadingBar.value += 0.01f;

        if (LoadingBar.value >= 1)
        {
            LoadingBar.value = 0;
        }
    }

    

}
