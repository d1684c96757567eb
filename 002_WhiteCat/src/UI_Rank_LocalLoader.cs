/*
 * Builds the local leaderboard on each GetDataList call. If the day changed or no cache exists, it
 * loads the Rank config table, appends the player with ID -1, and gives every other row a random
 * 0–199 bonus. Otherwise it rebuilds rows from the cache with the player's current high score.
 * Rows are then sorted by score, ranked, cached only when new, and trimmed to the top 100.
 * Neighbours around the player are appended when needed, and null separator rows are inserted. The
 * result stays in mResult for GetMyIndex and GetMyRank.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using GameCommon;

public class UI_Rank_LocalLoader : MonoBehaviour
{

    /// <summary>
    /// Cached rows are stored under "Rank_List0", "Rank_List1" and so on, with the row count under
    /// the second key.
    /// </summary>
    private const string KEY_RANK_LIST = "Rank_List";
    private const string KEY_RANK_LIST_COUNT = "Rank_List_Count";

    /// <summary>
    /// Separates the fields of a cached row, which ParseCacheData reads back by position.
    /// </summary>
    private const char KEY_CACHE_DATA_SPLIT = '_';

    private List<UI_Rank_ListItem.UI_Rank_ListItemData> mResult;

    public List<UI_Rank_ListItem.UI_Rank_ListItemData> GetDataList()
    {
        Handle();
        return mResult;
    }

    private void Handle()
    {
        // Evaluated once per call; its date check also records today's day value.
        bool creatNewRankList = IsNeedResetRank();
        List<Rank> list = creatNewRankList ? LoadFromConfigTable() : LoadFromCache();
        List<UI_Rank_ListItem.UI_Rank_ListItemData> result = new List<UI_Rank_ListItem.UI_Rank_ListItemData>();
        if (creatNewRankList)
        {
            CalculateRandomScore(list, result);
        }
        else
        {
            CalculateScore(list, result);
        }

        // Order matters. Ranks follow the sorted order, the cache stores those ranks, and it
        // stores the full list before MatchBefore100 trims it and adds nulls.
        Sort(result);

        SetRank(result);

        if (creatNewRankList)
        {
            UpdateCache(result);
        }

        MatchBefore100(result);

        mResult = result;
    }

    private void OnDestroy()
    {
        if (mResult != null)
        {
            mResult.Clear();
        }
        mResult = null;
    }

    private List<Rank> LoadFromConfigTable()
    {
        List<Rank> tlist = DataFileManager.Instance.GetData<Rank>("Rank");
        AddMeToList(tlist);
        return tlist;
    }

    private List<Rank> LoadFromCache()
    {
        List<Rank> list = new List<Rank>();
        // Only the saved count is read, so keys left over from an older, longer list are ignored.
        int cachecount = SaveDataManager.GetSavaData(KEY_RANK_LIST_COUNT);
        for (int j = 0; j < cachecount; j++)
        {
            string key = KEY_RANK_LIST + j;
            string[] cacheData = ParseCacheData(key);
            Rank rank = new Rank();
            rank.PlayerName = cacheData[2];
            rank.ID = int.Parse(cacheData[0]);
            // The player's cached score is replaced with the current high score, so a new best
            // shows up the same day while other scores stay fixed until the next reset.
            if (IsMe(rank.ID))
            {
                rank.PlayerName = GetMyName;
                rank.BaseScore = GetMyScore;
            }
            else
            {
                rank.BaseScore = int.Parse(cacheData[3]);
            }
            list.Add(rank);
        }
        return list;
    }

    private void UpdateCache(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        int j = 0;
        foreach (UI_Rank_ListItem.UI_Rank_ListItemData data in result)
        {
            string lastKey = KEY_RANK_LIST + j;
            // Each old key is deleted before the new value is saved, and the text is URL-escaped
            // so ParseCacheData can unescape it.
            if (SaveDataManager.IsExistKey(lastKey))
            {
                SaveDataManager.DeleteKey(lastKey);
            }
            string save = this.CreateSaveCacheData(data.id, data.rank, data.name, data.score);
            SaveDataManager.SaveData(KEY_RANK_LIST + j, WWW.EscapeURL(save));
            j++;
        }
        if (SaveDataManager.IsExistKey(KEY_RANK_LIST_COUNT))
        {
            SaveDataManager.DeleteKey(KEY_RANK_LIST_COUNT);
        }
        SaveDataManager.SetSaveData(KEY_RANK_LIST_COUNT, result.Count);
    }


    private void MatchPoint(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        // The loop runs i from 0 to 102 (100 rows plus 3 separator slots), but IsPoint matches
        // only 10 and 51. Inserting at 10 first shifts later rows, so the second null lands right
        // after rank 50.
        int pointcount = (mPointIndex == null ? 0 : mPointIndex.Length);
        for (int i = 0, j = mMaxCount + pointcount; i < j; i++)
        {
            if (IsPoint(i))
            {
                result.Insert(i, null);
            }
        }

        UI_Rank_ListItem.UI_Rank_ListItemData target = result.Where(x => x != null && IsMe(x.id)).ToArray().First();

        // Adds a third separator at index 102, between the top block and the appended neighbours,
        // when the player is outside the top 100.
        if (!Before100(result[mMaxCount].score) || target.rank > mMaxCount)
        {
            result.Insert(mPointIndex[2], null);
        }
    }

    private void Sort(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        // Sorts descending by score. List.Sort is not stable, so the order of tied scores is not
        // guaranteed.
        result.Sort((UI_Rank_ListItem.UI_Rank_ListItemData r1, UI_Rank_ListItem.UI_Rank_ListItemData r2) =>
        {
            return r2.score.CompareTo(r1.score);
        }
        );
    }

    private void SetRank(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        for (int j = 0, k = result.Count; j < k; j++)
        {
            UI_Rank_ListItem.UI_Rank_ListItemData data = result[j];
            // Rank is position plus one and index equals position in the full sorted list.
            // FindSimilarPlayer relies on that index.
            data.rank = j + 1;
            data.index = j;
        }
    }

    public int GetMyRank()
    {
        if (mResult != null && mResult.Count > 0)
        {
            // Null separator rows are skipped; First throws if no player row is present.
            UI_Rank_ListItem.UI_Rank_ListItemData target = mResult.Where(x => x != null && IsMe(x.id)).ToArray().First();
            return target.rank;
        }
        return -1;
    }

    public int GetMyIndex()
    {
        if (mResult != null && mResult.Count > 0)
        {
            UI_Rank_ListItem.UI_Rank_ListItemData target = mResult.Where(x => x != null && IsMe(x.id)).ToArray().First();
            // The index counts separator rows, which is the position the scroll list uses.
            return mResult.IndexOf(target);
        }
        return -1;
    }

    private void CalculateRandomScore(List<Rank> list, List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        for (int j = 0, k = list.Count; j < k; j++)
        {
            Rank rank = list[j];
            UI_Rank_ListItem.UI_Rank_ListItemData data = new UI_Rank_ListItem.UI_Rank_ListItemData();
            data.name = rank.PlayerName;
            data.id = rank.ID;
            if (IsMe(data.id))
            {
                data.score = rank.BaseScore;
                data.isMe = true;
            }
            else
            {
                // Random.Range with integers excludes the maximum, so the bonus is 0 to 199.
                data.score = rank.BaseScore + UnityEngine.Random.Range(0, 200);
            }
            result.Add(data);
        }
    }

    private void CalculateScore(List<Rank> list, List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        for (int j = 0, k = list.Count; j < k; j++)
        {
            Rank rank = list[j];
            UI_Rank_ListItem.UI_Rank_ListItemData data = new UI_Rank_ListItem.UI_Rank_ListItemData();
            data.name = rank.PlayerName;
            data.score = rank.BaseScore;
            data.id = rank.ID;
            data.isMe = IsMe(data.id);
            result.Add(data);
        }
    }

    /// <summary>
    /// mPointIndex is {10, 51, 102} because it is initialised after mMaxCount (100) in declaration
    /// order. Moving it above mMaxCount would compute it from 0.
    /// </summary>
    private bool IsPoint(int index)
    {
        return index == mPointIndex[0] || index == mPointIndex[1];
    }

    private bool IsNeedResetRank()
    {
        // IsDateChange runs first, so the day is recorded even when the cache is missing.
        return IsDateChange() || !IsExistCacheData();
    }

    private bool IsRankChange()
    {
        return false;
    }

    private bool IsExistCacheData()
    {
        return SaveDataManager.IsExistKey(KEY_RANK_LIST_COUNT);
    }

    private bool IsDateChange()
    {
        DateTime currentTime = DateTime.Now;
        // Encodes the day as year × 1000 + day of year, so day 45 gives year×1000+45 and any
        // change of day or year alters the value.
        float currentDay = currentTime.Year * 1000 + currentTime.DayOfYear;

        if (SaveDataManager.IsExistKey("Key_Date"))
        {
            if (SaveDataManager.DateDay != currentDay)
            {
                SaveDataManager.DateDay = currentDay;
                return true;
            }
            return false;
        }
        else
        {
            SaveDataManager.DateDay = currentDay;
            return true;
        }
    }

    private bool IsMe(int id)
    {
        // Every row with ID -1 counts as the player, so config rows must use other IDs.
        return id == -1;
    }

    private void AddMeToList(List<Rank> list)
    {
        Rank rank = new Rank();
        rank.PlayerName = GetMyName;
        rank.BaseScore = GetMyScore;
        rank.ID = -1;
        list.Add(rank);
    }

    private bool Before100(int score)
    {
        // Strict comparison: a tie with the given score returns false.
        return GetMyScore > score;
    }

    private void MatchBefore100(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        if (result.Count > 0)
        {
            // If the player beats the 100th score, only the top 100 are kept. Otherwise the rest
            // is cut and the player's neighbours are appended after the top 100.
            if (Before100(result[mMaxCount - 1].score))
            {
                result.RemoveRange(mMaxCount, result.Count - mMaxCount);
            }
            else
            {
                List<UI_Rank_ListItem.UI_Rank_ListItemData> target = FindSimilarPlayer(result);
                result.RemoveRange(mMaxCount, result.Count - mMaxCount);
                result.AddRange(target);
            }

            MatchPoint(result);

        }
    }

    private string CreateSaveCacheData(int id, int rank, string name, int score)
    {
        // Produces id_rank_name_score. For example, ID 7, rank 3, name "Cat" and score 450 give
        // "7_3_Cat_450".
        return id.ToString() + KEY_CACHE_DATA_SPLIT + rank.ToString() + KEY_CACHE_DATA_SPLIT + name + KEY_CACHE_DATA_SPLIT + score;
    }

    private string[] ParseCacheData(string key)
    {
        string data = WWW.UnEscapeURL(SaveDataManager.GetData(key));
        return data.Split(new char[] { KEY_CACHE_DATA_SPLIT });
    }

    private int GetMyScore
    {
        get { return SaveDataManager.HighScore; }
    }

    private string GetMyName
    {
        get { return SaveDataManager.EndLessModePlayerName; }
    }

    private List<UI_Rank_ListItem.UI_Rank_ListItemData> FindSimilarPlayer(List<UI_Rank_ListItem.UI_Rank_ListItemData> result)
    {
        List<UI_Rank_ListItem.UI_Rank_ListItemData> list = new List<UI_Rank_ListItem.UI_Rank_ListItemData>();
        // Needs more than 104 rows; otherwise an empty list is returned. Only indices above 100
        // are taken. With the player at index 120 of 150, it returns 118, 119, 120, 121 and 122.
        // At index 149 it returns 145 to 149, because the last loop fills from above when too few
        // rows follow.
        if (result.Count > mMaxCount + mSimilarPlayerCount)
        {
            UI_Rank_ListItem.UI_Rank_ListItemData target = result.Where(x => x != null && IsMe(x.id)).ToArray().First();
            for (int j = target.index - mSimilarPlayerCount / 2; j < target.index; j++)
            {
                if (j != target.index && j > mMaxCount)
                {
                    list.Add(result[j]);
                }
            }

            list.Add(target);

            for (int j = target.index; j < result.Count && list.Count < mSimilarPlayerCount + 1; j++)
            {
                if (!list.Contains(result[j]))
                {
                    list.Add(result[j]);
                }
            }

            for (int j = target.index; j > mMaxCount && list.Count < mSimilarPlayerCount + 1; j--)
            {
                if (!list.Contains(result[j]))
                {
                    list.Insert(0, result[j]);
                }
            }
        }

        return list;
    }

    //The maximum number of list.
    private static int mMaxCount = 100;
    //BelowMe player count
    private static int mSimilarPlayerCount = 4;
    //point count founctiong in the list
    private static int[] mPointIndex = { 10, mMaxCount / 2 + 1, mMaxCount / 1 + 2 };
}
