/*
 * Pause overlay: OnShow pauses the background audio and sets Time.timeScale to 0, and each menu
 * button restores timeScale to 1 first. Continue resumes audio only when IsPlayBackAudio is set.
 * Again ends the run and shows the ready and coin screens. Return ends the run, shows the menu and
 * moves GameFlow to Wait.
 */
using UnityEngine;
using GameCommon;

public class UI_PauseMenu : UIBase
{
    public GameObject pauseBtn;
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_PauseMenu_ContinueGamebg")
        {
            if (AudioController.Instance.IsPlayBackAudio == true)
                AudioController.Instance.BackgroundAS.Play();

            Time.timeScale = 1;
            UIManager.Instance.CloseUI("UI_PauseMenu", false);

        }
        else if (clickedObj.name == "UI_PauseMenu_AgainGamebg")
        {
            Time.timeScale = 1;
            GameFlow.Instance.SetState((long)GameState.RunEnd);
            UIManager.Instance.CloseUI("UI_PauseMenu", false);
            UIManager.Instance.CloseUI("UI_Main", false);
            UIManager.Instance.ShowUI("UI_Ready", null);
            UIManager.Instance.ShowUI("UI_Coin", null);
        }
        else if (clickedObj.name == "UI_PauseMenu_ReturnMenubg")
        {
            Time.timeScale = 1;

            GameFlow.Instance.SetState((long)GameState.RunEnd);
            UIManager.Instance.CloseUI("UI_PauseMenu", false);
            UIManager.Instance.CloseUI("UI_Main", false);
            UIManager.Instance.ShowUI("UI_Menu", null);
            GameFlow.Instance.SetState((long)GameState.Wait);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // pauseBtn is hidden while SaveDataManager.GameArenaTag equals 1.
        pauseBtn.active = SaveDataManager.GameArenaTag != 1;
        AudioController.Instance.BackgroundAS.Pause();
        Time.timeScale = 0;
    }
}
