/*
 * Shared analytics hub. The first instance to wake becomes the static instance and starts an
 * analytics session. Its methods forward level start, fail and finish, purchases and custom events
 * to the analytics SDK.
 */
using UnityEngine;
using Umeng;
using System.Collections.Generic;

public class  GlobalManager: MonoBehaviour
{
    #region 字段属性
    private static GlobalManager _instance;
    public static GlobalManager instance { get { return _instance; } }
    private string umengAppKey = "xxxxxxxxxxxxxxxxxxxxxxxxxxx";  //友盟AppKey
    public bool IsTryOnCar;
    #endregion

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            //友盟数据统计
            Analytics.StartWithAppKeyAndChannelId(umengAppKey, "Google Play");
        }
    }

    #region 一些埋点的方法
    public void StartLevel()
    {
        // The current level index is sent as text as the level name, for example 3 becomes "3".
        // FailLevel and FinishLevel build the same name.
        GA.StartLevel(PlayerData.Instace.CurLevelIndex + string.Empty);
    }

    public void FailLevel()
    {
        GA.FailLevel(PlayerData.Instace.CurLevelIndex + string.Empty);
    }

    public void FinishLevel()
    {
        GA.FinishLevel(PlayerData.Instace.CurLevelIndex + string.Empty);
    }

    public void Buy(string sth, int price)
    {
        GA.Buy(sth, 1, price);
    }

    public void Pay(string sth)
    {
    }

    public void OnEvent(string eventId, string sth)
    {
        Analytics.Event(eventId, sth);
    }

    public void OnEvent(string sth, Dictionary<string, string> dic)
    {
        Analytics.Event(sth, dic);
    }
    #endregion

}
