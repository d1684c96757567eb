/*
 * Keeps a registry of UI views keyed by name and loads a view's prefab under UIRoot when ShowUI
 * asks for one that is not registered yet. It then shows, hides, unloads or destroys views on
 * request. Views enter the registry through AddUI, usually keyed by their type name, so the name
 * passed to ShowUI must match that key. A separate static table holds one multicast handler per
 * UIEventType: views register and unregister callbacks there, and any code can broadcast through
 * UIEventNotify. Awake sets Instance and clears the handler table, so registrations must come
 * after this component wakes.
 */
using System;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake; the last UIManager to wake is the one every caller reaches.
    /// </summary>
    public static UIManager Instance = null;

    /// <summary>
    /// Indexed by the integer value of UIEventType; each slot holds a multicast delegate, or null
    /// when nothing listens.
    /// </summary>
    public static Action<UIEventType, object>[] AllUIEventHandlerList = new Action<UIEventType, object>[(int)UIEventType.UIEventTypeCount];

    private string _LastShowUI;

    public Transform UIRoot;
    private readonly Dictionary<string, UIBase> _ViewList = new Dictionary<string, UIBase>();
    /// <summary>
    /// Optional name-to-resource-path aliases consulted by LoadUI.
    /// </summary>
    private readonly Dictionary<string, string> _UIResMap = new Dictionary<string, string>();

    #region MonoBehaviour

    private void Awake()
    {
        Instance = this;

        for (int i = 0; i < (int)UIEventType.UIEventTypeCount; i++)
        {
            AllUIEventHandlerList[i] = null;
        }
    }

    #endregion

    #region API

    public bool IsShowing(string name)
    {
        UIBase ui = GetUI(name);
        if (ui == null) return false;

        return ui.IsShowing;
    }

    public UIBase GetUI(string name)
    {
        if (_ViewList == null || string.IsNullOrEmpty(name) || !_ViewList.ContainsKey(name)) return null;

        return _ViewList[name];
    }

    public bool AddUI(UIBase ui)
    {
        if (_ViewList == null || ui == null) return false;
        // For a type outside any namespace, ToString gives the bare class name, so a UI_Balance
        // view is keyed "UI_Balance", the same string other views pass to ShowUI.
        return AddUI(ui.GetType().ToString(), ui);
    }

    public bool AddUI(string name, UIBase ui)
    {
        // A duplicate name is refused and the first registration stays.
        if (_ViewList == null || ui == null || string.IsNullOrEmpty(name) || _ViewList.ContainsKey(name)) return false;

        _ViewList.Add(name, ui);

        return true;
    }

    public void RemoveUI(string name, bool destoryUI = false)
    {
        if (_ViewList == null || string.IsNullOrEmpty(name) || !_ViewList.ContainsKey(name)) return;

        if (destoryUI)
        {
            UIBase ui = _ViewList[name];
            // Destroy here removes only the UIBase component; UnLoadUI destroys the whole
            // GameObject.
            Destroy(ui);
        }

        _ViewList.Remove(name);
    }

    public void RemoveUI(UIBase ui, bool destoryUI = false)
    {
        if (_ViewList == null || ui == null) return;
        RemoveUI(ui.GetType().ToString(), destoryUI);
    }

    public void DestoryUI(string name)
    {
        UIBase ui = GetUI(name);

        if (ui != null)
        {
            Destroy(ui);
            _ViewList.Remove(name);
        }
    }

    public bool ShowUI(string name, object param = null)
    {
        UIBase ui = null;
        return ShowUI(name, param, ref ui);
    }

    public bool ShowUI(string name, object param, ref UIBase ui)
    {
        if (_ViewList == null || string.IsNullOrEmpty(name))
        {
            return false;
        }

        // LoadUI adds nothing to _ViewList itself, so the lookup below needs the instantiated
        // prefab to have registered under this name while it was created; otherwise the dictionary
        // indexer throws KeyNotFoundException.
        if (!_ViewList.ContainsKey(name))
        {
            LoadUI(name);
            Debuger.Log(string.Format("UI resource {0} is loaded.", name));
        }

        ui = _ViewList[name];
        ui.Show(param);
        return true;
    }

    public bool CloseUI(string name, bool unload = false)
    {
        if (_ViewList == null || string.IsNullOrEmpty(name) || !_ViewList.ContainsKey(name)) return false;

        _ViewList[name].Hide();

        if (unload)
        {
            UnLoadUI(name);
        }
        return true;
    }

    public bool LoadUI(string path)
    {
        if (string.IsNullOrEmpty(path) || UIRoot == null) return false;

        // With an alias entry the name is replaced by its mapped resource path; without one the
        // name itself is used as the path.
        if (_UIResMap.ContainsKey(path)) path = _UIResMap[path];

        GameObject uiBasePrefab = AssetLoader.Instance.LoadUI(path);
        NGUITools.AddChild(UIRoot.gameObject, uiBasePrefab);

        return true;
    }

    public void UnLoadUI(string name)
    {
        // There is no key check here; CloseUI calls this only after confirming the name is
        // registered.
        Destroy(_ViewList[name].transform.gameObject);
        _ViewList.Remove(name);

        // Unloading unreferenced assets and then forcing a collection lets the memory held by the
        // destroyed view be reclaimed.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void UnLoadAllUI()
    {
        List<string> keys = new List<string>(_ViewList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            Destroy(_ViewList[keys[i]].gameObject);
        }

        _ViewList.Clear();

        Resources.UnloadUnusedAssets();
    }


    public static void RegisterUIEventHander(UIEventType teventType, Action<UIEventType, object> hander)
    {
        // Values at or below Unknown and at or beyond UIEventTypeCount are ignored, which keeps
        // the index inside the array.
        if (teventType == UIEventType.Unknown || (int)teventType >= (int)UIEventType.UIEventTypeCount) return;

        int type = (int)teventType;
        if (type <= (int)UIEventType.Unknown) return;

        if (AllUIEventHandlerList[type] == null)
        {
            AllUIEventHandlerList[type] = hander;
        }
        else
        {
            // += appends, so several views can listen to one event; they run in registration
            // order.
            AllUIEventHandlerList[type] += hander;
        }
    }

    public static void UnregisterUIEventHander(UIEventType teventType, Action<UIEventType, object> hander)
    {
        if (teventType == UIEventType.Unknown || (int)teventType >= (int)UIEventType.UIEventTypeCount) return;

        int type = (int)teventType;
        if (type <= (int)UIEventType.Unknown) return;

        if (AllUIEventHandlerList[type] == null)
        {
            return;
        }

        // -= drops the last matching handler; removing the only one leaves the slot null.
        AllUIEventHandlerList[type] -= hander;
    }

    public static void UIEventNotify(UIEventType teventType, object param)
    {
        if (teventType == UIEventType.Unknown || (int)teventType >= (int)UIEventType.UIEventTypeCount) return;

        int type = (int)teventType;
        if (type <= (int)UIEventType.Unknown) return;

        if (AllUIEventHandlerList[type] != null)
        {
            // Invokes every listener synchronously with the same type and payload.
            AllUIEventHandlerList[type](teventType, param);
        }
    }

    public static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        obj.layer = newLayer;

        // Walks child transforms depth-first, so every descendant gets the layer.
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    #endregion
}
