/*
 * Arena result screen. It shows the player's final and best score from the show parameter beside
 * the rival picked by UI_ArenaVS, and uses SaveDataManager.ArenaResult to choose the outcome. On 0
 * it shows a loss, with a rival score slightly above the player's. Otherwise it shows a win,
 * credits the prize for the chosen entrance to the saved coin or diamond balance, and gives the
 * rival a score slightly below. Hiding returns the game to the wait state and reports the shown
 * score to the task system.
 */
using UnityEngine;
using GameCommon;
using System.Collections.Generic;
using System;

public class UI_ArenaResult : UIBase
{
    public UISprite _WinResult;
    public UISprite _LoseResult;
 
    public UILabel _LeftUserName;
    public UILabel _RightUserName;
   
    public UISprite _LeftUserIcon;
    public UISprite _RightUserIcon;
    //左侧是玩家的数据，右侧是机器人的数据

    public UILabel _LeftScoreLabel;
    public UILabel _RightScoreLabel;
    public UILabel _HighestScore;
    public UISprite _PrizeType;
    public UILabel _PrizeNum;

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false); 
        if (clickedObj.name == "UI_ArenaResult_YesBtn")
        {
            // The rank screen takes precedence only when the rank went up and GuideProgress is 0.
            if (gameObject.GetComponent<UI_Rank_ResultData>().IsRankUp() && SaveDataManager.GuideProgress == 0)
            {
                ShowRank();
            }
            else
            {
                ShowMenu();
            }
            // Closed with unload, so its GameObject is destroyed and unused assets are released.
            UIManager.Instance.CloseUI(typeof(UI_ArenaResult).Name, true);
        }
    }
    protected override void OnShow()
    {
        base.OnShow();

        // Expects the keys finalScore and highScore; a missing key throws.
        Dictionary<string, int> dic = (Dictionary<string, int>)_parameterExtend;
        _LeftScoreLabel.text = dic["finalScore"].ToString();
        _HighestScore.text = dic["highScore"].ToString();

        _LeftUserName.text = SaveDataManager.EndLessModePlayerName;
        _LeftUserIcon.spriteName = "UI_ArenaResult_Role_" + SaveDataManager.CurrentRoleID;

        _RightUserName.text = SaveDataManager.ArenaPlayerName;
        _RightUserIcon.spriteName = "UI_ArenaResult_Role_" + SaveDataManager.ArenaPlyerRoleID;

        if(SaveDataManager.ArenaResult == 0)
        {
            _WinResult.active = false;
            _LoseResult.active = true;
            _PrizeType.active = false;
            _PrizeNum.text = "0";
            int floatRange = UnityEngine.Random.Range(1, 11);
            // The rival beats the player by 1 to 10 percent: 500 with a roll of 4 gives (int)(500
            // * 104 * 0.01) = 520.
            _RightScoreLabel.text =((int)(dic["finalScore"] * (100 + floatRange) * 0.01f)).ToString();
        }
        else
        {
            _WinResult.active = true;
            _LoseResult.active = false;
            _PrizeType.active = true;
            if (SaveDataManager.ArenaType == ArenaConstant.ArenaType_Coin)
            {
                _PrizeType.spriteName = "UI_ArenaResult_Coin";
                int prizeNum = ArenaConstant.CoinPrize[SaveDataManager.ArenaEntranceID - 1];
                _PrizeNum.text = prizeNum.ToString();
                // The prize is credited each time a win is shown.
                SaveDataManager.CoinCount += prizeNum;
            }
            else
            {
                _PrizeType.spriteName = "UI_ArenaResult_Diamond";
                int prizeNum = ArenaConstant.DiamondPrize[SaveDataManager.ArenaEntranceID - 1];
                _PrizeNum.text =prizeNum.ToString();
                SaveDataManager.DiamondCount += prizeNum;
            }
            // Range(-15, -1) yields -15 to -2, so for a score of 500 the rival shows 485 to 498.
            _RightScoreLabel.text = (dic["finalScore"] + UnityEngine.Random.Range(-15, -1)).ToString();
        }
    }

    protected override void OnHide()
    {
        GameFlow.Instance.SetState((long)GameState.Wait);
        // The parameter is cleared before the task notification below, which reads the score back
        // from the left label instead.
        _parameterExtend = null;  
        // 用于任务系统
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.AttainGrade, int.Parse(_LeftScoreLabel.text));
        base.OnHide();
    }

    private void ShowRank()
    {
        // Closes UI_Balance rather than this screen; the caller closes this one afterwards.
        UIManager.Instance.CloseUI(typeof(UI_Balance).Name, true);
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
        // Returns to the ready screen with the coin bar, and unloads UI_Balance.
        UIManager.Instance.ShowUI("UI_Ready");
        UIManager.Instance.ShowUI("UI_Coin");
        UIManager.Instance.CloseUI("UI_Balance", true);
        GameFlow.Instance.SetState((long)GameState.Wait);
    }
}
