using UnityEngine;

/// <summary>
/// The menu's helper object. Its Start sets up the ads, the goods and the store.
/// </summary>
public class MainUtility : MonoBehaviour
{
    public static bool isShowBuyTips;

    /// <summary>
    /// Seconds between two free-gold videos.
    /// </summary>
    public const int FREE_GOLD_COOL_SECOND = 300;

    /// <summary>
    /// Seconds left of the cooldown since the last free-gold video, 0 once it is over.
    /// </summary>
    public int CurCoolSecond
    {
        get
        {
            int passed = PlayerData.GetTimeNowTimeStamp() - PlayerPrefs.GetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, 0);
            return passed >= FREE_GOLD_COOL_SECOND ? 0 : FREE_GOLD_COOL_SECOND - passed;
        }
    }

    void Start()
    {
        AdManager.instance.Init();
    }
}
