using System;
using UnityEngine;

/// <summary>
/// Singleton created on first access. The player's progress, kept in PlayerPrefs.
/// </summary>
public class PlayerData
{
    public static PlayerData Instace
    {
        get
        {
            if (_instace == null)
                _instace = new PlayerData();

            return _instace;
        }
    }

    private static PlayerData _instace;

    /// <summary>
    /// Free-gold videos a day.
    /// </summary>
    public const int FREE_GOLD_TIMES = 5;

    public int CurLevelIndex
    {
        get { return PlayerPrefs.GetInt("CurLevelIndex", 0); }
    }

    public void SetCurLevelIndex(int levelIndex)
    {
        PlayerPrefs.SetInt("CurLevelIndex", levelIndex);
    }

    public void ToatalWinSuccess()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.SumSuccessTimes, PlayerPrefs.GetInt(PlayerPrefsNames.SumSuccessTimes, 0) + 1);
    }

    public bool CanFreeGold
    {
        get { return RemainingFreeGoldTimes > 0; }
    }

    /// <summary>
    /// Takes one video of the day's allowance. Shop records the new stamp right after this.
    /// </summary>
    public void FreeGoldSuccess()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.RemainingFreeGoldTimes, RemainingFreeGoldTimes - 1);
    }

    /// <summary>
    /// The allowance is full again on a day other than that of the last free-gold stamp.
    /// </summary>
    private int RemainingFreeGoldTimes
    {
        get
        {
            DateTime lastDay = DateTimeOffset.FromUnixTimeSeconds(PlayerPrefs.GetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, 0)).LocalDateTime.Date;
            if (lastDay != DateTime.Now.Date)
                return FREE_GOLD_TIMES;

            return PlayerPrefs.GetInt(PlayerPrefsNames.RemainingFreeGoldTimes, FREE_GOLD_TIMES);
        }
    }

    /// <summary>
    /// Unix time now, in seconds.
    /// </summary>
    public static int GetTimeNowTimeStamp()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
