/*
 * Shows one tutorial overlay step at a time in response to UIGuideFinger events. Init registers
 * the handler and Dispose removes it. Each event first hides every finger, collider and
 * background, then turns on only the set named by the string parameter, so steps never stack. Most
 * finger steps also write a status value to SaveDataManager recording that the step was shown,
 * while tip steps only change visuals.
 */
using UnityEngine;


public class UI_Guide_Finger : UIBase
{
    public GameObject LeftFinger;
    public GameObject RightFinger;
    public GameObject LeftGuideCollider;
    public GameObject RightGuideCollider;
    public GameObject MenuFinger;
    public GameObject TaskFinger;
    public GameObject MenuCollider;
    public GameObject TaskCollider;
    public GameObject SkillFinger;
    public GameObject SkillCollider;
    public UISprite leftBg;
    public UISprite RightBg;
    public UISprite TipsBigBg;
    public UISprite TipsBg;
    public UISprite SkillBg;


   

    /// <summary>
    /// Registering here ties the handler to the panel's lifetime; Dispose must unregister the same
    /// event type and method, or a disposed panel would still receive guide events.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        UIManager.RegisterUIEventHander(UIEventType.UIGuideFinger, OnEvent);
       
    }


    protected override void Dispose()
    {
        UIManager.UnregisterUIEventHander(UIEventType.UIGuideFinger, OnEvent);
        base.Dispose();
       
    }

    /// <summary>
    /// The parameter is compared through ToString, so callers may pass any object whose string form
    /// matches a step name. An unrecognised name, like CleanTips, leaves the overlay fully hidden.
    /// </summary>
    private void OnEvent(UIEventType eventType, object parma)
    {
            // Everything is reset first so that a new step replaces the previous one rather than
            // adding to it.
            MenuCollider.SetActive(false);
            TaskCollider.SetActive(false);
            TaskFinger.SetActive(false);
            MenuFinger.SetActive(false);
            LeftGuideCollider.SetActive(false);
            RightGuideCollider.SetActive(false);
            LeftFinger.SetActive(false);
            RightFinger.SetActive(false);
        SkillFinger.SetActive(false);
        SkillCollider.SetActive(false);
            leftBg.gameObject.SetActive(false);
            RightBg.gameObject.SetActive(false);
            TipsBigBg.gameObject.SetActive(false);
            TipsBg.gameObject.SetActive(false);
            SkillBg.gameObject.SetActive(false);

            // Jump steps show the right finger and enable the left guide collider; the Slide step
            // uses the opposite pairing.
            if (parma.ToString() == "Jump1")
            {
                SaveDataManager.FingerGuide_Jump1Status = 1;
				RightFinger.active=true;
				LeftGuideCollider.active=true;
                RightBg.gameObject.SetActive(true);
                // The text sprite sits under a child named UI_Guide_Text inside the shared right
                // background, so each jump step swaps that sprite rather than using separate
                // objects.
                Helper.FindChildByName(RightBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_jump1";
            }
            else if (parma.ToString() == "Jump2_1")
            {
                SaveDataManager.FingerGuide_Jump2Status = 1;
                RightFinger.active = true;
                LeftGuideCollider.active = true;
                RightBg.gameObject.SetActive(true);
                Helper.FindChildByName(RightBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_jump2_1";
            }
            else if (parma.ToString() == "Jump2_2")
            {
                // Jump2_2 writes 2 over the 1 set by Jump2_1, so the saved value tracks how far
                // the player got through the two-part jump guide.
                SaveDataManager.FingerGuide_Jump2Status = 2;
                RightFinger.active = true;
                LeftGuideCollider.active = true;
                RightBg.gameObject.SetActive(true);
                Helper.FindChildByName(RightBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_jump2_2";
            }
            else if (parma.ToString() == "Slide")
            {
                SaveDataManager.FingerGuide_SlideStatus = 1;
				LeftFinger.active=true;
				RightGuideCollider.active=true;
                leftBg.gameObject.SetActive(true);
            }
            else if (parma.ToString() == "Skill")
            {
                SaveDataManager.FingerGuide_SkillStatus = 1;
                SkillFinger.active = true;
                SkillCollider.active = true;
                SkillBg.gameObject.SetActive(true);
            }
            else if (parma.ToString() == "TipsBig")
            {
                TipsBigBg.gameObject.SetActive(true);
            }
            else if (parma.ToString() == "CleanTips")
            {
            }
            else if (parma.ToString() == "TipsHello")
            {
                TipsBg.gameObject.SetActive(true);
                Helper.FindChildByName(TipsBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_zhizhigui";
            }
            else if (parma.ToString() == "TipsZhiGuiZhan")
            {
                TipsBg.gameObject.SetActive(true);
                Helper.FindChildByName(TipsBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_zhiguizhan";
            }
            else if (parma.ToString() == "SkillZhiGuiZhan")
            {
                // This uses the same flag and objects as the Skill step, plus a different text
                // sprite on the skill background.
                SaveDataManager.FingerGuide_SkillStatus = 1;
                SkillFinger.active = true;
                SkillCollider.active = true;
                SkillBg.gameObject.SetActive(true);
                Helper.FindChildByName(SkillBg.transform, "UI_Guide_Text").GetComponentInChildren<UISprite>().spriteName = "UI_Guide_try";
            }
            else if (parma.ToString() == "Menu")
            {
					MenuFinger.SetActive(true);
					MenuCollider.SetActive(true);
            }
            else if (parma.ToString() == "Task")
            {
					TaskFinger.SetActive(true);
					TaskCollider.SetActive(true);
            }
    }
    

    protected override void OnShow()
    {
        base.OnShow();
    }
}
