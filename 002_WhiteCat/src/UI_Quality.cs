/*
 * Settings panel for graphics quality and audio. On show it sends the AudioRolePauseBtn event and
 * closes UI_TaskAndAchieve. It then syncs the quality toggle to RuntimeGlobalValue.QALevel and the
 * two audio toggles to AudioController's flags. Each click is dispatched by object name: the
 * quality buttons write QALevel, the about button swaps this panel for UI_AboutGame, and the audio
 * toggles switch background music or sound effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Quality : UIBase
{
	public GameObject MusicToggle;
	public GameObject MusicEffectToggle;
    public List<UIToggle> toggles = new List<UIToggle>();

    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();

        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

        int index = (int)RuntimeGlobalValue.QALevel;
        // The guard skips selection when the enum value has no toggle; toggles must be listed in
        // QualityLevel order.
        if (index < toggles.Count)
        {
            toggles[index].value = true; 
        }
        MusicToggle.GetComponent<UIToggle>().isChecked = AudioController.Instance.IsPlayBackAudio;
        MusicEffectToggle.GetComponent<UIToggle>().isChecked = AudioController.Instance.IsPlayPlayerAudio;
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        // Plays on every click, including quality and audio toggles.
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if ("CloseButton" == clickedObj.name)
        {
            // Sent before Hide, so the UIChangeRotate event is raised before this panel hides.
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            Hide();
        }
        else if ("UI_Quality_Low" == clickedObj.name)
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.Low;
        }
        else if ("UI_Quality_Normal" == clickedObj.name)
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.Normal;
        }
        else if ("UI_Quality_High" == clickedObj.name)
        {
            RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QualityLevel.High;
        }
        else if ("UI_Quality_AboutGame" == clickedObj.name)
        {
            UIManager.Instance.CloseUI("UI_Quality", false);
            UIManager.Instance.ShowUI("UI_AboutGame");
        }
        else if ("UI_Quality_Music" == clickedObj.name)
        {
            // Reads the toggle's new state. Enabling sets the flag before playing, so Play sees
            // music as allowed.
            if (clickedObj.GetComponent<UIToggle>().isChecked)
            {
                AudioController.Instance.IsPlayBackAudio = true;
                AudioController.Instance.Play(GameCommon.SoundID.Background_UI, true);
				Debuger.Log("开音乐了么？");
            }
            else
            {
                // Stop(true) goes with background music here and Stop(false) with player sound
                // effects below; each clears its flag after stopping.
                AudioController.Instance.Stop(true);
                AudioController.Instance.IsPlayBackAudio = false;
            }
        }
        else if ("UI_Quality_MusicEffect" == clickedObj.name)
        {
            if (clickedObj.GetComponent<UIToggle>().isChecked)
            {
                // Enabling effects only sets the flag; nothing is played immediately.
                AudioController.Instance.IsPlayPlayerAudio = true;
            }
            else
            {
                AudioController.Instance.Stop(false);
                AudioController.Instance.IsPlayPlayerAudio = false;
            }
        }
    }
}
