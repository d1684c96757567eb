/*
 * Offers a timed prompt for a relay, ghost or sprint action, or for relay and ghost together, and
 * reports the player's choice through a string callback. ShowPro packs the type and callback into
 * the show parameter. OnShow reads them and closes at once if that action has already been used;
 * otherwise it reveals the matching button group and starts a countdown that drains the sliders.
 * Static counters record use across every show until ClearUserCount resets them, and OnHide stops
 * the countdown and hides all groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UI_ActionPro : UIBase
{
    public UIButton actionRelay;
    public UIButton actionGhost;
    public UIButton actionSprint;
    public UIGrid itemGrid;
    public UISlider[] slider;

    /// <summary>
    /// Each counter stays 0 until its action is taken, then becomes 1. Relay and ghost are checked
    /// together, so using either one blocks both.
    /// </summary>
    private static int ghostCount;
    private static int relayCount = 0;
    private static int sprintCount;

    Action<string> _callback;

    protected override void OnShow() {
        base.OnShow();

        actionRelay.enabled = true;
        actionGhost.enabled = true;
        actionSprint.enabled = true;

        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        _callback = (Action<string>) dic["callback"];

        if (dic["type"] .ToString()== "actionSprint") {

            if (UI_ActionPro.sprintCount == 1)
                UIManager.Instance.CloseUI("UI_ActionPro");
            else {
                actionSprint.transform.parent.gameObject.SetActive(true);
                // The sprint prompt gets a 156 by 156 collider, while the other prompts get a
                // 10000 by 10000 one.
                gameObject.GetComponent<BoxCollider>().size = new Vector3(156, 156, 1);
            }
        }
        else if (dic["type"].ToString() == "actionGhost") {
            if (UI_ActionPro.ghostCount == 1 || UI_ActionPro.relayCount == 1)
              UIManager.Instance.CloseUI("UI_ActionPro");
            else {
                actionGhost.transform.parent.gameObject.SetActive(true);
                gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }
        else if (dic["type"].ToString() == "actionRelay") {
            if (UI_ActionPro.ghostCount == 1 || UI_ActionPro.relayCount == 1)
                UIManager.Instance.CloseUI("UI_ActionPro");
            else {
                actionRelay.transform.parent.gameObject.SetActive(true);
                gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }
        else if (dic["type"].ToString() == "both") {
            if (UI_ActionPro.ghostCount == 1 || UI_ActionPro.relayCount == 1)
                UIManager.Instance.CloseUI("UI_ActionPro");
            else {
                actionRelay.transform.parent.gameObject.SetActive(true);
                actionGhost.transform.parent.gameObject.SetActive(true);
                gameObject.GetComponent<BoxCollider>().size = new Vector3(10000, 10000, 1);
            }
        }

        itemGrid.repositionNow = true;

        // Every show starts all sliders full at 1.0.
        for (int i = 0; i < slider.Length; i++) {
            slider[i].value = 1.0f;
        }

        // Calls ProProgress every 0.07 seconds from now on, until OnHide cancels it.
        InvokeRepeating("ProProgress",0.0f,0.07f);
    }

    public static void ShowPro(string type, Action<string> callback = null) {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["type"] = type;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI("UI_ActionPro", dic);
    }

    protected override void OnHide() {
        base.OnHide();
        CancelInvoke("ProProgress");

        actionSprint.transform.parent.gameObject.SetActive(false);
        actionGhost.transform.parent.gameObject.SetActive(false);
        actionRelay.transform.parent.gameObject.SetActive(false);
    }

    public override void OnClickEventEntry(GameObject clickedObj) {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name == "ActionRelay") {
            // The callback receives "relay", "sprint" or "ghost" for the chosen action, or an
            // empty string on timeout.
            if (_callback != null)
                _callback("relay");
            Hide();
            UI_ActionPro.relayCount = 1;
        }
        else if (clickedObj.name == "StartSprint") {
            if (_callback != null)
                _callback("sprint");
            Hide();
            UI_ActionPro.sprintCount = 1;
        }
        else if (clickedObj.name == "GhostDrug") {
            if (_callback != null)
                _callback("ghost");
            Hide();
            UI_ActionPro.ghostCount = 1;
        }

    }

    void ProProgress() {
        for (int i = 0; i < slider.Length; i++) {
            // Each tick drains 0.01, so a slider starting at 1.0 takes about 95 ticks, roughly
            // 6.65 seconds, to reach the 0.05 cut-off.
            slider[i].value -= 0.01f;
            if (slider[i].value <= 0.05) {
                if (_callback != null)
                    _callback("");
                actionRelay.enabled = false;
                actionGhost.enabled = false;
                actionSprint.enabled = false;
                // A timeout marks sprint as used, whatever prompt type was shown.
                UI_ActionPro.sprintCount = 1;
                Hide();
                // One slider reaching the cut-off ends the prompt for all of them.
                break;
            }
        }
    }

    /// <summary>
    /// Resets all three counters to 0 so each action can be offered again.
    /// </summary>
    public static void ClearUserCount() {
        UI_ActionPro.relayCount = 0;
        UI_ActionPro.ghostCount = 0;
        UI_ActionPro.sprintCount = 0;
    }
}
