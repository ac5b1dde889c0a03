/// <summary>
/// Collects the string keys under which game progress, counters and per-feature dates are kept in
/// PlayerPrefs, plus three integer constants for coin resurgence. Each date-tracked feature gets a
/// Year, Month and Day key, and several features get a Remaining...Times counter key. Of these, the
/// shown code uses only LastFreeGoldRecordStamp, from Shop.
/// </summary>
public class PlayerPrefsNames
{
    /// <summary>
    /// Values are compile-time constants, so editing one renames the stored key, and any value
    /// saved earlier under the old name is no longer found by PlayerPrefs lookups.
    /// </summary>
    public const string LastResurgenceYear = "LastResurgenceYear";
    public const string LastResurgenceMonth = "LastResurgenceMonth";
    public const string LastResurgenceDay = "LastResurgenceDay";

    public const string LastGoIntoGameYear = "LastGoIntoGameYear";
    public const string LastGoIntoGameMonth = "LastGoIntoGameMonth";
    public const string LastGoIntoGameDay = "LastGoIntoGameDay";

    public const string LastSignedYear = "LastSignedYear";
    public const string LastSignedMonth = "LastSignedMonth";
    public const string LastSignedDay = "LastSignedDay";
    public const string Signed = "Signed";

    public const string LastSignedPanelYear = "LastSignedPanelYear";
    public const string LastSignedPanelMonth = "LastSignedPanelMonth";
    public const string LastSignedPanelDay = "LastSignedPanelDay";

    public const string LastRewardYear = "LastRewardYear";
    public const string LastRewardMonth = "LastRewardMonth";
    public const string LastRewardDay = "LastRewardDay";

    public const string LastDemoYear = "LastDemoYear";
    public const string LastDemoMonth = "LastDemoMonth";
    public const string LastDemoDay = "LastDemoDay";

    public const string LastFreeGoldYear = "LastFreeGoldYear";
    public const string LastFreeGoldMonth = "LastFreeGoldMonth";
    public const string LastFreeGoldDay = "LastFreeGoldDay";
    /// <summary>
    /// Shop.OnClickSure writes the integer from PlayerData.GetTimeNowTimeStamp under this key with
    /// SetInt after a rewarded video succeeds, then saves.
    /// </summary>
    public const string LastFreeGoldRecordStamp = "LastFreeGoldDay";

    public const string LastCoinsResurgenceYear = "LastCoinsResurgenceYear";
    public const string LastCoinsResurgenceMonth = "LastCoinsResurgenceMonth";
    public const string LastCoinsResurgenceDay = "LastCoinsResurgenceDay";

    public const string LastAchievementYear = "LastAchievementYear";
    public const string LastAchievementMonth = "LastAchievementMonth";
    public const string LastAchievementDay = "LastAchievementDay";

    public const string CurrentFreeGoldDay = "";

    public const string RemainingResurgenceTimes = "RemainingResurgenceTimes";
    public const string RemainingRewardsTimes = "RemainingRewardsTimes";
    public const string RemainingDemoTimes = "RemainingDemoTimes";
    public const string RemainingFreeGoldTimes = "RemainingFreeGoldTimes";
    public const string RemainingAchievementTimes = "RemainingAchievementTimes";
    public const string RemainingSignedPanelTimes = "RemainingSignedPanelTimes";

    /// <summary>
    /// These three are ints rather than key names, so they are plain numbers for callers and not
    /// PlayerPrefs keys; the matching stored counter uses CoinsResurgenceTimes below.
    /// </summary>
    public const int CoinsResurgenceStart = 100;
    public const int CoinsResurgenceRate = 100;
    public const int CoinsResurgenceEnd = 500;
    public const string CoinsResurgenceTimes = "CoinsResurgenceTimes";


    public const string NoAds = "NoAds";

    public const string MaxUnlockLevel = "MaxUnlockLevel";

    public const string SumSuccessTimes = "SumSuccessTimes";
    public const string SumFailTimes = "SumFailTimes";

    public const string SignedNum = "SignedNum";
    public const string LastSignedTime = "SignedTime";
}
