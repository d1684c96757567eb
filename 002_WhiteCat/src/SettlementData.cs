/*
 * Holds the tallies a single run accumulates, such as coins, distance, monsters and fragments;
 * Clear sets every counter back to zero for the next run.
 */
using UnityEngine;

public class SettlementData
{
    public int coins{ get; private set;}
    bool _isRewardTime;
    public bool isRewardTime
    {
        get
        {
            return _isRewardTime; 
        }
        // Every assignment counts as an entry, setting false included. Clear resets this count but
        // leaves the flag's value.
        set
        {
            _isRewardTime = value;
            _enterRewardTimes++;
        }
    }
    int _coinsForReward;
    int _enterRewardTimes;
    public void AddCoin(int value)
    {
        coins += value;
    }

    public int silverCoins { get; set; }
    public int copperCoins { get; set; }
    public int meters { get; set; }
    public int monsters { get; set; }
    public int luckyCoins { get; set; }
    public int petDebris { get; set; }

    public void Clear()
    {
        coins = 0;
        _coinsForReward = 0;
        _enterRewardTimes = 0;
        silverCoins = 0;
        copperCoins = 0;
        meters = 0;
        monsters = 0;
        luckyCoins = 0;
        petDebris = 0;
    }
}
