/*
 * About-game panel: on show it fills the vendor label from JavaCommunication.CompanyName, and its
 * close button reopens UI_Quality before closing itself.
 */
using GameCommon;
using UnityEngine;

public class UI_AboutGame : UIBase
{
    [SerializeField]
    public UILabel _name;//厂商

    protected override void OnShow()
    {
        base.OnShow();
        _name.text = JavaCommunication.CompanyName;
 
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false); 
        if (clickedObj.name == "AbountCloseBtn")
        {
            UIManager.Instance.ShowUI("UI_Quality", null);
            UIManager.Instance.CloseUI("UI_AboutGame");
        }
    }
}
