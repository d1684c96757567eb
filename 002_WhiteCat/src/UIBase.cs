/*
 * Base of every screen. A screen registers itself with UIManager under its class name when its
 * view is instantiated and runs Init at once, so ShowUI can show it right after LoadUI. The clicks
 * of the buttons below a screen (objects with a collider, UIButton, UIImageButton or UIToggle) go
 * to OnClickEventEntry of the nearest UIBase above the clicked object, so list items that are
 * screens get their own.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    protected object _parameterExtend;

    public bool IsShowing { get; protected set; }

    #region MonoBehaviour

    protected virtual void Awake()
    {
        UIManager.Instance.AddUI(this);

        UIManager.UnregisterUIEventHander(UIEventType.OnCloseUI, OnCloseUI);
        UIManager.RegisterUIEventHander(UIEventType.OnCloseUI, OnCloseUI);

        Init();
        JoinButtons();
    }

    protected virtual void OnDestroy()
    {
        Dispose();

        if (UIManager.Instance != null && UIManager.Instance.GetUI(GetType().ToString()) == this)
        {
            UIManager.Instance.RemoveUI(this);
        }
    }

    #endregion

    #region API

    public void Show(object param)
    {
        _parameterExtend = param;
        gameObject.SetActive(true);
        IsShowing = true;

        OnShow();

        //OnShow may add list items
        JoinButtons();
    }

    public void Hide()
    {
        OnHide();
    }

    public virtual void OnClickEventEntry(GameObject clickedObj)
    {
    }

    #endregion

    protected virtual void Init()
    {
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
        IsShowing = false;
        gameObject.SetActive(false);
    }

    protected virtual void Dispose()
    {
    }

    private void JoinButtons()
    {
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            if (t.GetComponent<Collider>() != null || t.GetComponent<UIButton>() != null
                || t.GetComponent<UIImageButton>() != null || t.GetComponent<UIToggle>() != null)
            {
                UIEventListener.Get(t.gameObject).onClick = OnButtonClick;
            }
        }
    }

    private static void OnButtonClick(GameObject clickedObj)
    {
        UIBase ui = NGUITools.FindInParents<UIBase>(clickedObj);
        if (ui != null)
        {
            ui.OnClickEventEntry(clickedObj);
        }
    }

    //a tip frame without callback sends its own transform to be closed
    private static void OnCloseUI(UIEventType eventType, object param)
    {
        Transform trans = param as Transform;
        if (trans == null) return;

        UIBase ui = trans.GetComponent<UIBase>();
        if (ui != null)
        {
            UIManager.Instance.CloseUI(ui.GetType().ToString(), true);
        }
    }
}
