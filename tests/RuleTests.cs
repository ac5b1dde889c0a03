/*
 * Checks single game rules against a fresh start of the app, which GameTest gives each test: empty
 * PlayerPrefs and new singletons. Some tests call static helpers straight from PlayerPrefs; others
 * load the Garage, open a level through EnterLevel, and then call ItemManager, AdManager or Pause
 * by hand. Time only moves when Engine.Step is called, so a test sets time gaps exactly by how far
 * it steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the features rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TableRowsAreReadIntoTheirFieldsAndAMissingIdIsNull()
    {
        ContentManager contents = ContentManager.Instance;
        // Rows are found by Id, so 9 here is the level's Id and not its position in the table.
        LevelConfigContent level = contents.FindContent<LevelConfigContent>(9, contents.DicLevelConfigContents);
        Assert.Equal(new Vector3(40f, 2f, -110f), level.SpawnPointPos);
        Assert.Equal("ItemTrigger/ItemTrigger_9", level.ItemTriggerPath);
        Assert.Equal(new List<float> { 2f, 4f, 6f }, level.FlagList);
        Assert.Equal("Desert", level.SceneName);
        Assert.Null(contents.FindContent<LevelConfigContent>(GameConfig.MAX_LEVEL_INDEX + 1, contents.DicLevelConfigContents));
        // The goods table must list Ids 1 to 6 in that order, with none missing or repeated.
        Assert.Equal(Enumerable.Range(1, 6), contents.DataToList(contents.DicGoodsConfigContents).Select(g => g.Id));
    }

    [Fact]
    public void UnlockOpensTheNextLevelButNotPastTheLastNorLower()
    {
        // With empty prefs the unlocked level starts at 0, so finishing level 0 raises it to 1.
        PlayerPrefsTools.CheckToUnlockNextLevel(0);
        Assert.Equal(1, PlayerPrefsTools.MaxUnlockLevel);
        PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, 5);
        // Finishing level 2 while 5 is already unlocked must leave it at 5 and not lower it to 3.
        PlayerPrefsTools.CheckToUnlockNextLevel(2);
        Assert.Equal(5, PlayerPrefsTools.MaxUnlockLevel);
        PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, GameConfig.MAX_LEVEL_INDEX);
        PlayerPrefsTools.CheckToUnlockNextLevel(GameConfig.MAX_LEVEL_INDEX);
        Assert.Equal(GameConfig.MAX_LEVEL_INDEX, PlayerPrefsTools.MaxUnlockLevel);
    }

    [Fact]
    public void FreeGoldRunsOutForTheDayAndComesBackOnANewDay()
    {
        for (int i = 0; i < PlayerData.FREE_GOLD_TIMES; i++)
        {
            Assert.True(PlayerData.Instace.CanFreeGold);
            PlayerData.Instace.FreeGoldSuccess();
            // Stamping each claim with the current time keeps every claim inside the same day.
            PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp());
        }
        Assert.False(PlayerData.Instace.CanFreeGold);
        // Moving the last claim back 86400 s, one whole day, makes it a new day, so claims are
        // open again.
        PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp() - 86400);
        Assert.True(PlayerData.Instace.CanFreeGold);
    }

    [Fact]
    public void FreeGoldCooldownCountsDownFromTheLastVideo()
    {
        MainUtility mainUtility = new GameObject("MainUtility").AddComponent<MainUtility>();
        // With no claim stamp stored, there is no cooldown left.
        Assert.Equal(0, mainUtility.CurCoolSecond);
        PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp() - 100);
        // A claim made 100 s ago leaves FREE_GOLD_COOL_SECOND − 100 seconds. The range allows one
        // second less in case the clock ticks between writing and reading.
        Assert.InRange(mainUtility.CurCoolSecond, MainUtility.FREE_GOLD_COOL_SECOND - 101, MainUtility.FREE_GOLD_COOL_SECOND - 100);
        PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp() - MainUtility.FREE_GOLD_COOL_SECOND - 1);
        Assert.Equal(0, mainUtility.CurCoolSecond);
    }

    [Fact]
    public void BestTimeIsKeptOnlyWhenLower()
    {
        EnterLevel(0);
        // Thirty seconds of level time pass, so this run's time is 30.
        Engine.Step(30f);
        PlayerPrefs.SetFloat("BestTime0", 10f);
        Manager.SaveBestTime();
        // A stored 10 s beats the run's 30 s, so it is kept and shown as "00:10".
        Assert.Equal("00:10", Manager.ReadBestTime());
        PlayerPrefs.SetFloat("BestTime0", 40f);
        Manager.SaveBestTime();
        // A stored 40 s is worse than 30 s, so it is replaced and "00:30" is shown.
        Assert.Equal("00:30", Manager.ReadBestTime());
    }

    [Fact]
    public void GoldIsEarnedForEachMarkTheCargoReaches()
    {
        EnterLevel(0);
        ItemManager manager = Manager;
        // Gold is read before each CalculItems call, so gold[n] is the reward for n pieces. The
        // expected values rise by 100 for every second piece.
        int[] gold = new int[Scenes.CARGO_COUNT + 1];
        for (int count = 0; count <= Scenes.CARGO_COUNT; count++)
        {
            gold[count] = manager.GetAddGold();
            manager.CalculItems();
        }
        Assert.Equal(new[] { 0, 0, 100, 100, 200, 200, 300 }, gold);
    }

    [Fact]
    public void InterstitialsAreThrottledPerCustomValue()
    {
        Load("Garage");
        List<int> skipped = new List<int>();
        int pause = AdManager.INTERSECT_CUSTOM_PAUSE;
        // Each value is a time in seconds after the first call. The gaps are 60 (blocked), 100
        // (shown), 150 past 240 s (shown), then 100 (blocked) and 130 (shown).
        int[] shownAt = { 0, 60, 100, 250, 350, 380 };
        List<bool> shown = new List<bool>();
        float now = Time.time;
        foreach (int at in shownAt)
        {
            Engine.Step(at - (Time.time - now));
            // Counting activity calls before and after shows whether this call got past the
            // throttle.
            int before = AndroidJavaObject.Activity.Calls.Count(c => c.Method == "ShowInterstitial");
            AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_PAUSE, pause, skipped.Add);
            shown.Add(AndroidJavaObject.Activity.Calls.Count(c => c.Method == "ShowInterstitial") > before);
        }
        // Gaps over 90 s at first, over 120 s once 240 s have passed since Init.
        Assert.Equal(new[] { true, false, true, true, false, true }, shown);
        // Each blocked call hands its own custom value to the callback, once.
        Assert.Equal(new[] { pause, pause }, skipped);
        AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_SUCCESS, AdManager.INTERSECT_CUSTOM_ENDLEVEL, null);
        // The activity call carries the page, 0 and the custom value.
        Assert.True(Called("ShowInterstitial", AlneNorAd.PAGE_SUCCESS, 0, AdManager.INTERSECT_CUSTOM_ENDLEVEL));
    }

    [Fact]
    public void NextShowsOnlyBelowTheLastLevelWithTheTruckAtState3()
    {
        // Every level is unlocked, so a locked next level cannot be the reason Next is hidden.
        PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, GameConfig.MAX_LEVEL_INDEX);
        EnterLevel(0);
        SendTrigger("FinishTrigger", Truck);
        // Truck 0 is not at state 3 by default, so Next stays hidden.
        Assert.False(Manager.finishMenu.transform.Find("Next").gameObject.activeSelf);

        PlayerPrefs.SetInt("Truck0", 3);
        EnterLevel(GameConfig.MAX_LEVEL_INDEX);
        SendTrigger("FinishTrigger", Truck);
        // Even with the truck at state 3, the last level hides Next.
        Assert.False(Manager.finishMenu.transform.Find("Next").gameObject.activeSelf);
    }

    [Fact]
    public void ClaimedReviewAwardSkipsThePromptOnNextButNotOnExit()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.SumSuccessTimes, 5);
        PlayerPrefs.SetInt("IsGetEvaluateAward", 1);
        EnterLevel(0);
        Pause pause = Object.FindObjectOfType<Pause>();
        // The first exit shows the review prompt instead of loading. The second exit goes on to
        // load the Garage.
        pause.FinishMenuExit("Garage");
        Assert.True(pause.EvaluateGuideGo.activeSelf);
        Assert.False(pause.LoadingObj.activeSelf);
        pause.FinishMenuExit("Garage");
        Assert.Equal("Garage", SceneLoader.sceneToBeLoaded);

        EnterLevel(0);
        pause = Object.FindObjectOfType<Pause>();
        // With the award already claimed, Next skips the prompt and goes straight to loading.
        pause.NextLv();
        Assert.False(pause.EvaluateGuideGo.activeSelf);
        Assert.True(pause.LoadingObj.activeSelf);
    }
}
