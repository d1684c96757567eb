/*
 * Pre-match VS screen for the arena. Show packs the entrance type, entrance id and callback into
 * the show parameter. OnShow reads them, fills the player's side and the prize line, picks a
 * random rival from the ArenaPlayerList data, and rolls the match outcome into save data for
 * UI_ArenaResult. Meanwhile a coroutine animates a loading label for three seconds, then unpauses,
 * resets the arena state and moves the game flow to RunReady.
 */
using UnityEngine;
using System;
using System.Collections;
using GameCommon;
using System.Collections.Generic;

public class UI_ArenaVS : UIBase
{
    public UILabel _LeftUserLabel;
    public UILabel _RightUserLabel;
    public UILabel _PrizeContentLabel;
    public UISprite _LeftUserIcon;
    public UISprite _RightUserIcon;

    public UILabel _LoadingLabel;
    private string _entranceType;
    private int _entranceId;
    private Action<bool> _callback = null;
    public static void Show(string entranceType, int etranceId, Action<bool> callback = null)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["entranceType"] = entranceType;
        // The key is spelled "etranceId", and OnShow reads the same spelling.
        dic["etranceId"] = etranceId;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI("UI_ArenaVS", dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Runs up to its first yield right away, after setting the label once, and then continues
        // alongside the rest of OnShow.
        StartCoroutine("OnArenaVSLoad");
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        _entranceType = dic["entranceType"].ToString();
        _entranceId = int.Parse(dic["etranceId"].ToString());
        _callback = (Action<bool>)dic["callback"];
         
        _LeftUserLabel.text = SaveDataManager.EndLessModePlayerName;
        _LeftUserIcon.spriteName = "UI_ArenaResult_Role_" + SaveDataManager.CurrentRoleID;
        if(ArenaConstant.ArenaType_Coin ==_entranceType)
        {
            // The prize count comes from a 0-based table, so entrance 1 reads slot 0; the text
            // after the count names the currency.
            _PrizeContentLabel.text =ArenaConstant.CoinPrize[_entranceId - 1] +"萌萌贝";
        }
        else if (ArenaConstant.ArenaType_Diamond == _entranceType)
        {
            _PrizeContentLabel.text = ArenaConstant.DiamondPrize[_entranceId - 1] + "凤凰石";
        }
        // The rival's name and role go into save data so that UI_ArenaResult can show them.
        getArenaPlayer();
        getArenaResult();
    }

    IEnumerator OnArenaVSLoad()
    {
            _LoadingLabel.text = "Loading.";
            yield return new WaitForSeconds(0.5f);
            _LoadingLabel.text = "Loading..";
            yield return new WaitForSeconds(0.5f);
            _LoadingLabel.text = "Loading...";
            yield return new WaitForSeconds(0.5f);
            _LoadingLabel.text = "Loading.";
            yield return new WaitForSeconds(0.5f);
            _LoadingLabel.text = "Loading..";
            yield return new WaitForSeconds(0.5f);
            _LoadingLabel.text = "Loading...";
            yield return new WaitForSeconds(0.5f);
        // Six half-second steps make the wait three seconds before the run starts.
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            // An arena run starts with the robot revive and arena revive counts at 0 and the
            // endless mode not invincible, entering RunReady with the arena tag set to 1.
            SaveDataManager.FitRobotRivive = 0;
            (GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
         GameFlow.Instance.SetState((long)GameState.RunReady);
        SaveDataManager.GameArenaTag = 1;
        SaveDataManager.ArenaReviveTimes = 0;
        StopCoroutine("OnArenaVSLoad");
    }

    private void  getArenaPlayer()
    {
        List<ArenaPlayer> arenaPlayerList =DataFileManager.Instance.GetData<ArenaPlayer>("ArenaPlayerList");
        int arenaPlayerCount = arenaPlayerList.Count;
        // Integer Range excludes the upper bound, so the index runs from 0 to count-1.
        int randomIndex = UnityEngine.Random.Range(0, arenaPlayerCount);
        Debuger.Log("Arena Player List Count = " + arenaPlayerCount);
        Debuger.Log("Arena Player randomIndex " + randomIndex);
        ArenaPlayer arenaPlayerRandom = arenaPlayerList[randomIndex];
        SaveDataManager.ArenaPlayerName = arenaPlayerRandom.PlayerName;
        SaveDataManager.ArenaPlyerRoleID = arenaPlayerRandom.RoleID;
        _RightUserLabel.text = arenaPlayerRandom.PlayerName;
       _RightUserIcon.spriteName =  "UI_ArenaResult_Role_" + arenaPlayerRandom.RoleID;
    }

    private void  getArenaResult()
    {

        // The first arena play leaves ArenaResult as it is saved; every later play gets a fresh
        // roll.
        if (SaveDataManager.ArenaFirstPlay == 0)
        {
            SaveDataManager.ArenaFirstPlay = 1;
        }
        else
        {
            int randomRange = UnityEngine.Random.Range(0, 100);
           // The roll is 0 to 99, so a loss (0) and a win (1) each have 50 chances in 100.
           SaveDataManager.ArenaResult = (randomRange < 50) ? 0 : 1;
        }
    }

    private void  getArenaPlayerScores()
    {
        if (SaveDataManager.ArenaFirstPlay == 0)
        {
            SaveDataManager.ArenaFirstPlay = 1;
            // On the first play the rival gets a fixed score of 288.
            SaveDataManager.ArenaPlyerScore = 288;
        }
        else
        {
            int randomRange = UnityEngine.Random.Range(0, 100);
            string[] arrayScores = SaveDataManager.RecentGameScores;
            int sumItem = 0;
            int arrayCount = arrayScores.Length;
            for (int i = 0; i < arrayCount; ++i)
            {
                sumItem = sumItem + int.Parse(arrayScores[i]);
            }
            // Integer average of the saved recent scores, each one parsed from text.
            int averageScore = sumItem / arrayCount;
            // Half the time the rival scores 1 to 10 percent above the average, otherwise 5 to 20
            // percent below: an average of 1000 gives 1010 to 1100 or 800 to 950.
            if (randomRange < 50)
            {
                SaveDataManager.ArenaPlyerScore = (int)(averageScore * (100 + UnityEngine.Random.Range(1, 11)) * 0.01f);
            }
            else
            {
                SaveDataManager.ArenaPlyerScore =(int)(averageScore * (100 - UnityEngine.Random.Range(5, 21)) * 0.01f);
            }
        }
        Debuger.Log("GetArenaPlayerScores = " + SaveDataManager.ArenaPlyerScore);

    }
    protected override void OnHide()
    {
        base.OnHide();
    }
}
