/*
 * Purchase panel: the close button hides it, "Initial" calls InitSDK through JavaCommunication,
 * and "Buy1" starts purchase 0.
 */
using UnityEngine;

public class UI_Buy : UIBase
{

    protected override void OnShow()
    {
        base.OnShow();
    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "CloseButton")
        {
            Hide();
        }
        else if (clickedObj.name == "Initial")
        {
            JavaCommunication.Instance.InitSDK();
        }
        else if (clickedObj.name == "Buy1")
        {
            JavaCommunication.Instance.Purchase(0);
        }
        else if (clickedObj.name == "Buy2")
        {
        }
    }
}
