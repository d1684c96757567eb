using UnityEngine;
using System.Collections.Generic;
using GameCommon;

[RequireComponent(typeof(UI_Rank_NetWorkLoader))]
[RequireComponent(typeof(UI_Rank_LocalLoader))]
public class UI_Rank_ResultData : MonoBehaviour
{
    /// <summary>
    /// 保存排名数据的脚本
    /// </summary>
    private UI_Rank_LocalLoader mLocalLoader;
    /// <summary>
    /// 网络请求排名数据的脚本
    /// </summary>
    private UI_Rank_NetWorkLoader mNetWorkLoader;

    /// <summary>
    /// 自己的名次
    /// </summary>
    private int mMyRank;
    private void Start()
    {
        mLocalLoader = GetComponent<UI_Rank_LocalLoader>();
        mNetWorkLoader = GetComponent<UI_Rank_NetWorkLoader>();
        mLocalLoader.GetDataList();
        mMyRank = mLocalLoader.GetMyRank();
        //先拿出缓的名次，然后再和此时的名次比较，计算出进度。
    }

    /// <summary>
    /// 获取前后名次之差的绝对值
    /// </summary>
    /// <returns></returns>
    public int GetRankOffset()
    {
        return Mathf.Abs(mMyRank - GetBeforeRank());
    }

    /// <summary>
    /// 获取排名是否上涨
    /// </summary>
    /// <returns></returns>
    public bool IsRankUp()
    {
        return mMyRank < GetBeforeRank();
    }

    /// <summary>
    /// 获取当前名次
    /// </summary>
    /// <returns></returns>
    public int GetMyRank()
    {
        return mMyRank;
    }

    /// <summary>
    /// 保存当前名次
    /// </summary>
    public void SaveNewRank()
    {
        SaveDataManager.HistoryHighestRank = mMyRank;
    }

    /// <summary>
    /// 获取之前的名次
    /// </summary>
    /// <returns></returns>
    public int GetBeforeRank()
    {
        return SaveDataManager.HistoryHighestRank;
    }
}
