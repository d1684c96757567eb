/*
 * End-of-run results screen. OnShow fills score, distance, high score and coins from an integer
 * dictionary passed as the show parameter, and hides the again button while FingerGuide_Task is
 * 111. Menu and again clicks both divert to the rank result screen when the rank went up and
 * GuideProgress is 0. Otherwise they go to the menu or back to the ready screen, unloading this
 * screen. Hiding returns the flow to the wait state and reports the score to the task system.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public class UI_Balance : UIBase
{
    public UILabel Score;
    public UILabel Meter;
    public UILabel HighScore;
    public UILabel Coin;
    public UILabel GetNum1;
    public UILabel GetNum2;
    public UIButton againBtn;

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false); 
        if (clickedObj.name == "MenuButton")
        {
            if (gameObject.GetComponent<UI_Rank_ResultData>().IsRankUp() && SaveDataManager.GuideProgress == 0)
            {
                ShowRank();
            }
            else
            {
                ShowMenu();
            }
        }
        else if (clickedObj.name == "AgainButton")
        {
            if (gameObject.GetComponent<UI_Rank_ResultData>().IsRankUp() && SaveDataManager.GuideProgress == 0)
            {
                ShowRank();
            }
            else
            {
                ShowAgain();
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Needs the keys finalScore, finalMeter, highScore and goldCoin; a missing key throws.
        Dictionary<string, int> dic = (Dictionary<string, int>)_parameterExtend;
        Score.text = dic["finalScore"].ToString();
        Meter.text = dic["finalMeter"].ToString();
        HighScore.text = dic["highScore"].ToString();
        Coin.text = dic["goldCoin"].ToString();

        if (SaveDataManager.FingerGuide_Task == 111)
            againBtn.gameObject.active = false;
        else
            againBtn.gameObject.active = true;
    }

    protected override void OnHide()
    {
        GameFlow.Instance.SetState((long)GameState.Wait);
        // Once the parameter is cleared, the task system gets its score from the Score label text.
        _parameterExtend = null;
        // 用于任务系统
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.AttainGrade, int.Parse(Score.text));
        base.OnHide();
    }


    private void ShowRank()
    {
        // Closing with unload destroys this screen before the rank result opens.
        UIManager.Instance.CloseUI(typeof(UI_Balance).Name,true);
        UIManager.Instance.ShowUI(typeof(UI_Rank_Result).Name);
    }
    private void ShowMenu()
    {
        UIManager.Instance.ShowUI("UI_Menu");
        UIManager.Instance.CloseUI("UI_Balance", true);
        GameFlow.Instance.SetState((long)GameState.Wait);
    }
    private void ShowAgain()
    {
        UIManager.Instance.ShowUI("UI_Ready");
        UIManager.Instance.ShowUI("UI_Coin");
        UIManager.Instance.CloseUI("UI_Balance", true);
        GameFlow.Instance.SetState((long)GameState.Wait);
    }
  
}
