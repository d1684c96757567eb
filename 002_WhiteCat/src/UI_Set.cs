/*
 * Configures and dispatches the settings menu. On show it shows the Tmall button only when
 * JavaCommunication.TmallEnable is 1, and hides the sale button once Gift_Experience_Status is
 * non-zero. Each click plays the button sound and notifies UIChangeRotate with 0 before acting,
 * then opens another UI, a gift, or a web page according to the clicked object's name.
 */
using UnityEngine;
using GameCommon;

public class UI_Set : UIBase
{
    public GameObject TmallBtn;
    public GameObject SaleBtn;

    public UI_Set()
    {

    }

    protected override void OnShow()
    {
        base.OnShow();
        Debuger.Log("UISet OnShow Tmall Enable = " + JavaCommunication.TmallEnable);
        if (JavaCommunication.TmallEnable == 1)
        {
            TmallBtn.SetActive(true);
        }
        else
        {
            TmallBtn.SetActive(false);
        }

        // Only ever deactivates here, so the sale button stays hidden for the rest of this
        // instance once the experience gift status changes.
        if (SaveDataManager.Gift_Experience_Status != 0)
        {
            SaleBtn.SetActive(false);
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);        
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
        // Branches compare GameObject names, so renaming a button in the scene silently
        // disconnects it from its action.
        if (clickedObj.name == "UI_Menu_Set")
        {
            UIManager.Instance.ShowUI("UI_Quality", null);

        }
        else if (clickedObj.name == "UI_Menu_LiBao1")
        {
        }
        else if (clickedObj.name == "UI_Menu_LiBao2")
        {
            UIManager.Instance.ShowUI("UI_ExChangeCode", null);
        }
        else if (clickedObj.name == "UI_Menu_Tmall")
        {
            Application.OpenURL("http://store.example/shop");  
        }
        else if (clickedObj.name == "UI_Set_Sale")
        {
            // Rechecked on click, so the Experience gift opens only while its status is still 0.
            if (SaveDataManager.Gift_Experience_Status == 0)
            {
                UI_Gift.Show("Experience", null);
            }
        }
    }
}
