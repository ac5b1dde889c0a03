/*
 * Drives the game's features through its scenes and managers. Each test seeds PlayerPrefs or the
 * fake activity's answers, loads the Garage scene or enters a level, acts through buttons,
 * triggers or manager calls, and then checks UI state, saved prefs, Debug.Logs lines and the calls
 * recorded on the activity. Several tests expect zero coins, an empty call list or exact log
 * counts without setting them, so each test relies on starting with empty prefs, logs and recorded
 * calls. Answers such as HasInterstitial must be set before the step that queries them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a feature of the game, through the scenes as the example builds them.</summary>
public class FeatureTests : GameTest
{
    /// <summary>
    /// With 150 coins and a max unlock level of 2, levels 0 to 2 are open. So index 2 is the last
    /// button that can be clicked and shows no lock, and index 3 is the first locked one.
    /// </summary>
    [Fact]
    public void LevelSelectShowsCoinsLocksAndStartsTheClickedLevel()
    {
        PlayerPrefs.SetInt("Coins", 150);
        PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, 2);
        Load("Garage");
        MoodSelect moodSelect = Object.FindObjectOfType<MoodSelect>();
        Assert.Equal("150", moodSelect.Coins.text);
        Assert.True(moodSelect.ListBtnLevel[2].BtnClickIn.interactable);
        Assert.False(moodSelect.ListBtnLevel[2].GoUnlock.activeSelf);
        Assert.False(moodSelect.ListBtnLevel[3].BtnClickIn.interactable);
        Assert.True(moodSelect.ListBtnLevel[3].GoUnlock.activeSelf);

        // The click is expected to do several things at once: store the level index and the scene
        // to load, swap the menu for the loading object, hide the banner, send one tracking event
        // and log the level start.
        moodSelect.ListBtnLevel[2].BtnClickIn.Click();
        Assert.Equal(2, PlayerData.Instace.CurLevelIndex);
        // Level 2 and level 0 both load "Mountain" (see the slider test), so the scene name is not
        // derived from the index.
        Assert.Equal("Mountain", PlayerPrefs.GetString("LevelSceneName"));
        Assert.Equal("Mountain", SceneLoader.sceneToBeLoaded);
        Assert.False(moodSelect.gameObject.activeSelf);
        Assert.True(moodSelect.loadObj.activeSelf);
        Assert.True(Called("HideBanner"));
        Assert.True(Called("TrackAdjustEvent", "l8dtw3"));
        Assert.Contains("umeng startLevel 2", Debug.Logs);
    }

    /// <summary>
    /// With no saved unlock level, only index 0 is open. Clicking index 1 is expected to leave the
    /// menu shown and the loading object hidden, and to send no tracking event.
    /// </summary>
    [Fact]
    public void LockedLevelCannotBeClicked()
    {
        Load("Garage");
        MoodSelect moodSelect = Object.FindObjectOfType<MoodSelect>();
        moodSelect.ListBtnLevel[1].BtnClickIn.Click();
        Assert.True(moodSelect.gameObject.activeSelf);
        Assert.False(moodSelect.loadObj.activeSelf);
        Assert.False(Called("TrackAdjustEvent", "l8dtw3"));
    }

    /// <summary>
    /// The slider reads 0 one step after the click and 0.9 on the next step. The level scene
    /// becomes active and the truck exists on the third step.
    /// </summary>
    [Fact]
    public void LoadingSliderFollowsTheLoad()
    {
        Load("Garage");
        Object.FindObjectOfType<MoodSelect>().ListBtnLevel[0].BtnClickIn.Click();
        Step();
        Slider slider = Object.FindObjectOfType<SceneLoader>().sldProgress;
        Assert.Equal(0f, slider.value);
        Step();
        Assert.Equal(0.9f, slider.value);
        Step();
        Assert.Equal("Mountain", SceneManager.GetActiveScene().name);
        Assert.NotNull(Truck);
    }

    /// <summary>
    /// Checks level 1's layout: the spawn pose, the finish trigger and its scale, the win effect,
    /// the cargo-count zone, the first item trigger and the stage list {2, 4, 6}. The truck is
    /// expected to spawn exactly on the spawn point's position and rotation, with a
    /// RecordResurgencePos attached.
    /// </summary>
    [Fact]
    public void LevelSetupPlacesTheLevelsRowAndSpawnsTheTruck()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, 1);
        EnterLevel(1);
        LevelConfig levelConfig = Object.FindObjectOfType<LevelConfig>();
        Assert.Equal(new Vector3(40f, 2f, -110f), levelConfig.SpawnPoint.position);
        Assert.Equal(new Vector3(0f, 45f, 0f), levelConfig.SpawnPoint.eulerAngles);
        Assert.Equal(new Vector3(70f, 0f, 145f), levelConfig.FinishTrigger.localPosition);
        Assert.Equal(new Vector3(10f, 6f, 2f), levelConfig.FinishTrigger.localScale);
        Assert.Equal(new Vector3(70f, 5f, 145f), levelConfig.WinEffect.localPosition);
        Assert.Equal(new Vector3(70f, 0f, 135f), levelConfig.CalculateItems.localPosition);
        Assert.Equal(new Vector3(0f, 30f, 0f), levelConfig.CalculateItems.localEulerAngles);
        Assert.True(levelConfig.ItemTriggerRoot.Find("ItemTrigger/ItemTrigger_1").gameObject.activeInHierarchy);
        Assert.Equal(new List<float> { 2f, 4f, 6f }, Manager._stages);
        Assert.Equal(levelConfig.SpawnPoint.position, Truck.transform.position);
        Assert.Equal(levelConfig.SpawnPoint.eulerAngles, Truck.transform.eulerAngles);
        Assert.NotNull(Truck.GetComponent<RecordResurgencePos>());
    }

    /// <summary>
    /// After each 10.5-second step, the respawn point holds the pose sampled one step earlier.
    /// After the first step it is still the start, even though the truck sits at (5, 2, 0). After
    /// the second step it is (5, 2, 0), while the truck is at (9, 2, 30).
    /// </summary>
    [Fact]
    public void RespawnPointLagsOneSampleBehindUpright()
    {
        EnterLevel(0);
        RecordResurgencePos record = Truck.GetComponent<RecordResurgencePos>();
        Vector3 start = Truck.transform.position;
        Truck.transform.position = new Vector3(5f, 2f, 0f);
        Truck.transform.eulerAngles = new Vector3(10f, 90f, 5f);
        Engine.Step(10.5f);
        Assert.Equal(start, record.ResurgencePos);
        Truck.transform.position = new Vector3(9f, 2f, 30f);
        Engine.Step(10.5f);
        Assert.Equal(new Vector3(5f, 2f, 0f), record.ResurgencePos);
        // The recorded angle keeps only the yaw: the pitch of 10 and the roll of 5 from (10, 90,
        // 5) become 0, giving (0, 90, 0).
        Assert.Equal(new Vector3(0f, 90f, 0f), record.ResurgenceAngle);
    }

    /// <summary>
    /// Three items and the truck itself enter the counting zone. Only Item objects count, so the
    /// finish message shows x3 and not x4.
    /// </summary>
    [Fact]
    public void CargoCountCountsOnlyItems()
    {
        EnterLevel(0);
        foreach (Item item in Truck.GetComponentsInChildren<Item>().Take(3))
            SendTrigger("CalculateItems", item.gameObject);
        SendTrigger("CalculateItems", Truck);
        SendTrigger("FinishTrigger", Truck);
        Assert.Equal("x3  +100", Manager.txtItemsMes.text);
    }

    /// <summary>
    /// Finishes after 20 seconds with four items counted. The second finish trigger, entered by a
    /// cargo item, must not repeat the result: coins stay at 200 rather than 400, and the success
    /// count stays at 1.
    /// </summary>
    [Fact]
    public void FinishShowsTheResultOnceAndEndsTheLevel()
    {
        PlayerPrefs.SetInt("Truck0", 3);
        EnterLevel(0);
        // Set before the finish so that the end-of-level interstitial finds an ad.
        AndroidJavaObject.Activity.Answers["HasInterstitial"] = true;
        Engine.Step(20f);
        foreach (Item item in Truck.GetComponentsInChildren<Item>().Take(4))
            SendTrigger("CalculateItems", item.gameObject);
        SendTrigger("FinishTrigger", Truck);
        SendTrigger("FinishTrigger", Truck.GetComponentsInChildren<Item>()[0].gameObject);

        ItemManager manager = Manager;
        Assert.Same(manager.WinClip, manager.Alarm.clip);
        Assert.True(manager.Alarm.isPlaying);
        Assert.False(manager.BtnResurgence.activeSelf);
        Assert.Equal("SUCCESS", manager.FinishMenuText.text);
        Assert.Contains("umeng finishLevel 0", Debug.Logs);
        // There is no earlier best time, so both the best and the current time read 00:20.
        Assert.Equal("00:20", manager.bestTime.text);
        Assert.Equal("00:20", manager.currentTime.text);
        Assert.Equal("x4  +200", manager.txtItemsMes.text);
        // The coins start at 0, so the +200 cargo reward is the whole balance.
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.True(manager.finishMenu.transform.Find("Next").gameObject.activeSelf);
        Assert.True(manager.finishMenu.activeSelf);
        Assert.False(manager.Mask.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsNames.SumSuccessTimes));
        Assert.True(Called("ShowInterstitial", AlneNorAd.PAGE_SUCCESS, 0, AdManager.INTERSECT_CUSTOM_ENDLEVEL));
        Assert.True(Called("TrackEvent", "0", "200", "00:20"));
        Assert.False(Object.FindObjectOfType<VehicleController2017>().canControl);
        Assert.True(Truck.GetComponent<Rigidbody>().isKinematic);
        // Finishing level 0 raises the max unlock level from 0 to 1. Play is frozen through
        // timeScale 0, the vehicle's control switch and a kinematic rigidbody.
        Assert.Equal(1, PlayerPrefsTools.MaxUnlockLevel);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Pausing is expected to show an interstitial and a native ad, open the menu and set timeScale
    /// to 0. Resuming hides the native ad and restores timeScale to 1.
    /// </summary>
    [Fact]
    public void PauseMenuPausesResumesRetriesAndExits()
    {
        EnterLevel(0);
        AndroidJavaObject.Activity.Answers["HasInterstitial"] = true;
        Pause pause = Object.FindObjectOfType<Pause>();
        pause.SetPause();
        Assert.True(Called("ShowInterstitial", AlneNorAd.PAGE_PAUSE, 0, AdManager.INTERSECT_CUSTOM_PAUSE));
        // The panel at (960, 300) on a 1920x1080 canvas: the ad's y comes from the panel's y.
        Assert.True(Called("ShowNative", 800f, 600f, 960f, 300f, AlneNorAd.PAGE_PAUSE));
        Assert.True(pause.PauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        pause.Resume();
        Assert.True(Called("HideNative"));
        Assert.False(pause.PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        pause.ShowLevelBeginInterstitial();
        Assert.True(Called("ShowBanner", AlneNorAd.BOTTOM, AlneNorAd.PAGE_LEVEL));

        // After Retry, one step is enough to reload the level: a new Pause instance exists, and
        // the level-start line has been logged a second time.
        pause.Retry();
        Step();
        Assert.NotSame(pause, Object.FindObjectOfType<Pause>());
        Assert.Equal(2, Debug.Logs.Count(l => l == "umeng startLevel 0"));

        // Exit hides the banner at once, but the Garage scene is only active after three steps.
        Object.FindObjectOfType<Pause>().Exit("Garage");
        Assert.True(Called("HideBanner"));
        Step(3);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The seeded count of 4 becomes 5 at the finish. At that count, the first NextLv shows the
    /// review prompt instead of loading.
    /// </summary>
    [Fact]
    public void NextLevelShowsTheReviewPromptAtAMilestoneThenMovesOn()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.SumSuccessTimes, 4);
        EnterLevel(0);
        SendTrigger("FinishTrigger", Truck);
        Pause pause = Object.FindObjectOfType<Pause>();
        pause.NextLv();
        Assert.True(pause.EvaluateGuideGo.activeSelf);
        // The flag is static, so it stays set and the second NextLv skips the prompt.
        Assert.True(FinishTrigger.HavedShowEvaluatePanel);
        Assert.False(pause.LoadingObj.activeSelf);

        // Moves on to level index 1. Three steps later, the truck stands at level 1's spawn point,
        // which the setup test also checks.
        pause.NextLv();
        Assert.Equal(1, PlayerData.Instace.CurLevelIndex);
        Assert.True(pause.LoadingObj.activeSelf);
        Step(3);
        Assert.Equal(new Vector3(40f, 2f, -110f), Truck.transform.position);
    }

    /// <summary>
    /// Detaches the cargo root, moves it away, shifts one item and marks it taken, then calls
    /// RecoverItemsPos.
    /// </summary>
    [Fact]
    public void CargoResetPutsTheCargoBackThenFreesIt()
    {
        EnterLevel(0);
        ItemsRoot itemsRoot = Truck.GetComponentsInChildren<ItemsRoot>()[0];
        Item item = itemsRoot.GetComponentsInChildren<Item>()[0];
        Vector3 itemPos = item.transform.localPosition;
        itemsRoot.transform.SetParent(null);
        itemsRoot.transform.position = new Vector3(50f, 0f, 50f);
        item.transform.localPosition = new Vector3(3f, 3f, 3f);
        item.taken = true;

        itemsRoot.RecoverItemsPos();
        // The root is left unparented. Its expected position is the truck's position plus the
        // fixed world offset (0, 1.5, -1). The item gets back its saved local position and loses
        // its taken flag.
        Assert.Null(itemsRoot.transform.parent);
        Assert.Equal(Truck.transform.position + new Vector3(0f, 1.5f, -1f), itemsRoot.transform.position);
        Assert.Equal(itemPos, item.transform.localPosition);
        Assert.False(item.taken);
    }

    /// <summary>
    /// Opening the shop panel sends a tracking event, and TurnOnWatchPanel shows the free-gold
    /// panel.
    /// </summary>
    [Fact]
    public void ShopGivesFreeGoldAfterAVideo()
    {
        Load("Garage");
        GameObject shopPanel = Object.FindObjectOfType<MoodSelect>().Shop;
        shopPanel.SetActive(true);
        Assert.True(Called("TrackAdjustEvent", "oz2484"));
        Shop shop = shopPanel.GetComponent<Shop>();
        shop.TurnOnWatchPanel();
        Assert.True(shop.WatchForFreeGold_shopPanel.activeSelf);

        AndroidJavaObject.Activity.Answers["HasVideo"] = true;
        // With a video available, OnClickSure requests the add-money video on the main page. Coins
        // are granted only when the video callback fires.
        shop.OnClickSure();
        Assert.True(Called("ShowVideo", AdManager.VEDIO_CUSTOM_ADDMONEY, AlneNorAd.PAGE_MAIN));
        AdManager.instance.InvokeVedioCallback(AdManager.VEDIO_CUSTOM_ADDMONEY);
        // The callback grants 300 coins from 0, updates the gold text, closes the shop panel and
        // starts the cooldown. The cooldown may already have lost one second, hence the range.
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("300", shop.txt_gold.text);
        Assert.False(shopPanel.activeSelf);
        Assert.Equal("Get 300 coins", shop.txt_dialog.text);
        Assert.InRange(shop.mainUtility.CurCoolSecond, MainUtility.FREE_GOLD_COOL_SECOND - 1, MainUtility.FREE_GOLD_COOL_SECOND);

        shop.MainAdjust();
        shop.SureAdjust();
        Assert.True(Called("TrackAdjustEvent", "x1izd9"));
        Assert.True(Called("TrackAdjustEvent", "j7rbp1"));
    }

    /// <summary>
    /// With no video, the refusal is shown in English, the default language. With a video, but the
    /// last free gold only 60 seconds ago, the refusal is shown in Chinese under language 1, with
    /// no video and no coins. So the test expects the cooldown to be longer than 60 seconds.
    /// </summary>
    [Fact]
    public void ShopSaysNoAdWithoutAVideoOrInTheCooldown()
    {
        Load("Garage");
        Shop shop = Object.FindObjectOfType<MoodSelect>().Shop.GetComponent<Shop>();
        shop.OnClickSure();
        Assert.Equal("Sorry, there is no ad for now", shop.txt_dialog.text);

        AndroidJavaObject.Activity.Answers["HasVideo"] = true;
        PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp() - 60);
        PlayerPrefs.SetInt("Languages", 1);
        shop.OnClickSure();
        Assert.Equal("抱歉暂时没有广告", shop.txt_dialog.text);
        Assert.False(Called("ShowVideo", AdManager.VEDIO_CUSTOM_ADDMONEY, AlneNorAd.PAGE_MAIN));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    /// <summary>
    /// The step after opening the shop lets its buttons be found by path. A click while IAPManager
    /// does not pay grants nothing.
    /// </summary>
    [Fact]
    public void CoinPacksAreRefusedUnpaidAndGrantedWhenPaid()
    {
        Load("Garage");
        Object.FindObjectOfType<MoodSelect>().Shop.SetActive(true);
        Step();
        Button pack1 = GameObject.Find("Canvas/ShopPanel/Gift_1/Button").GetComponent<Button>();
        Button pack6 = GameObject.Find("Canvas/ShopPanel/Gift_6/Button").GetComponent<Button>();
        pack1.Click();
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));

        IAPManager.instance.Pays = true;
        // With payment on, pack 1 gives 4000 coins without VIP. Pack 6 adds 8000, so 4000 + 8000 =
        // 12000. Pack 6 also sets the NoAds pref, disables its own button and turns on VIP.
        pack1.Click();
        Assert.Equal("4000", GameObject.Find("CoinsTXT").GetComponent<Text>().text);
        Assert.False(AdManager.instance.VIP());
        pack6.Click();
        Assert.Equal(12000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsNames.NoAds));
        Assert.False(pack6.interactable);
        Assert.True(AdManager.instance.VIP());
        Assert.True(AdManager.instance.HasVip());
    }

    [Fact]
    public void AdManagerInitsOnceAndHandlesCallbacksNativeAndVip()
    {
        Load("Garage");
        // Six products with ids 1 to 6; the sixth has product type 1. Loading the Garage again
        // must not add more, so the count stays at 6.
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, AdManager.iapItems.Select(i => i.productId));
        Assert.Equal("no_ads_8000", AdManager.iapItems[5].idGooglePlayStore);
        Assert.Equal(1, AdManager.iapItems[5].productType);
        Load("Garage");
        Assert.Equal(6, AdManager.iapItems.Count);

        List<int> closed = new List<int>();
        // The exit interstitial's close callback passes the custom id to the delegate and also
        // quits, as the logged Application.Quit shows.
        AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_MAIN, AdManager.INTERSECT_CUSTOM_EXIT, closed.Add);
        AdManager.instance.InvokeIntersectCallback(AdManager.INTERSECT_CUSTOM_EXIT);
        Assert.Equal(new[] { AdManager.INTERSECT_CUSTOM_EXIT }, closed);
        Assert.Contains("Application.Quit", Debug.Logs);
        AdManager.instance.PlayVideo(AdManager.VEDIO_CUSTOM_REVIVE, AlneNorAd.PAGE_LEVEL, closed.Add);
        AdManager.instance.InvokeVedioCallback(AdManager.VEDIO_CUSTOM_REVIVE);
        Assert.Equal(AdManager.VEDIO_CUSTOM_REVIVE, closed.Last());

        AdManager.instance.TrackAdjustEvent("k1");
        AdManager.instance.PushNotify();
        AdManager.instance.ShowNative(1f, 2f, 3f, 4f, AlneNorAd.PAGE_PAUSE);
        Assert.True(Called("TrackAdjustEvent", "k1"));
        Assert.True(Called("PushNotification"));
        Assert.True(Called("ShowNative", 1f, 2f, 3f, 4f, AlneNorAd.PAGE_PAUSE));

        // Once NoAds is 1, the native ad and the interstitial reach the activity with no calls at
        // all. The interstitial's close callback still runs, which brings the list to two entries.
        PlayerPrefs.SetInt(PlayerPrefsNames.NoAds, 1);
        AndroidJavaObject.Activity.Calls.Clear();
        AdManager.instance.ShowNative(1f, 2f, 3f, 4f, AlneNorAd.PAGE_PAUSE);
        AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_PAUSE, AdManager.INTERSECT_CUSTOM_PAUSE, closed.Add);
        Assert.Empty(AndroidJavaObject.Activity.Calls);
        Assert.Equal(2, closed.Count);
    }

    /// <summary>
    /// Before Init, AlneNorAd forwards nothing. After Init, each call reaches the activity under
    /// its own name and arguments. HasVideo returns the activity's answer, and HasInterstitial is
    /// false when no answer is set.
    /// </summary>
    [Fact]
    public void AdBaseForwardsEachCallToTheActivity()
    {
        AlneNorAd ad = new AlneNorAd();
        ad.HideBanner();
        Assert.Empty(AndroidJavaObject.Activity.Calls);

        ad.Init();
        ad.HideBanner();
        ad.ShowVideo(1, AlneNorAd.PAGE_MAIN);
        AndroidJavaObject.Activity.Answers["HasVideo"] = true;
        Assert.True(ad.HasVideo(AlneNorAd.PAGE_MAIN));
        Assert.False(ad.HasInterstitial(AlneNorAd.PAGE_MAIN));
        ad.HasNative(AlneNorAd.PAGE_PAUSE);
        Assert.True(Called("HideBanner"));
        Assert.True(Called("ShowVideo", 1, AlneNorAd.PAGE_MAIN));
        Assert.True(Called("HasVideo", AlneNorAd.PAGE_MAIN));
        Assert.True(Called("HasNative", AlneNorAd.PAGE_PAUSE));
    }

    /// <summary>
    /// Choosing control 1 saves it and labels that slot CURRENT, with its text and parent image
    /// gray. The other slots read USE and their images stay white.
    /// </summary>
    [Fact]
    public void ControlChoiceIsSavedAndMarkedCurrent()
    {
        Load("Garage");
        ControllSelection controllSelection = Object.FindObjectOfType<ControllSelection>();
        controllSelection.SelectControl(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Controll"));
        Assert.Equal(new[] { "USE", "CURRENT", "USE" }, controllSelection.texts.Select(t => t.text));
        Assert.Equal(Color.gray, controllSelection.texts[1].color);
        Assert.Equal(Color.gray, controllSelection.texts[1].gameObject.GetComponentInParent<Image>().color);
        Assert.Equal(Color.white, controllSelection.texts[0].gameObject.GetComponentInParent<Image>().color);
    }

    /// <summary>
    /// A saved language of 1 selects the second dropdown option. SetLanguages writes the dropdown's
    /// value back, so the pref set to 0 just before becomes 1 again, and the current language is
    /// Chinese.
    /// </summary>
    [Fact]
    public void ChineseChosenInTheMenuShowsAtTheFinish()
    {
        PlayerPrefs.SetInt("Languages", 1);
        Load("Garage");
        Dropdown dropdown = Object.FindObjectOfType<Dropdown>();
        Assert.Equal(new[] { "English", "Chinese" }, dropdown.options.Select(o => o.text));
        Assert.Equal(1, dropdown.value);

        PlayerPrefs.SetInt("Languages", 0);
        dropdown.GetComponent<UIDropDownItem>().SetLanguages();
        Assert.Equal(1, PlayerPrefs.GetInt("Languages"));
        Assert.Equal("Chinese", I2.Loc.LocalizationManager.CurrentLanguage);
        EnterLevel(0);
        SendTrigger("FinishTrigger", Truck);
        // The finish menu's result text follows the chosen language.
        Assert.Equal("胜利", Manager.FinishMenuText.text);
    }

    /// <summary>
    /// Seven wins are shown against the goals 1, 5, 10 and 20. The count is not capped at the goal,
    /// so the first goal reads 7/1.
    /// </summary>
    [Fact]
    public void AchievementsShowWinsAgainstEachGoal()
    {
        PlayerPrefs.SetInt(PlayerPrefsNames.SumSuccessTimes, 7);
        Load("Garage");
        AchieveItem[] items = Object.FindObjectOfType<Achievement>().GetComponentsInChildren<AchieveItem>();
        Assert.Equal(new[] { "7/1", "7/5", "7/10", "7/20" }, items.Select(i => i.txt_Progress.text));
    }

    /// <summary>
    /// GlobalManager survives a Garage reload as the same instance and logs its start line only
    /// once.
    /// </summary>
    [Fact]
    public void AnalyticsStartOnceAndReportTheGame()
    {
        Load("Garage");
        GlobalManager first = GlobalManager.instance;
        Load("Garage");
        Assert.Same(first, GlobalManager.instance);
        Assert.Single(Debug.Logs, l => l.StartsWith("umeng start "));

        // Each report logs one line. The level reports carry the current level index, 0. Buy logs
        // the name, a count of 1 and the price, and a dictionary event is written as key=value
        // pairs.
        GlobalManager.instance.StartLevel();
        GlobalManager.instance.FailLevel();
        GlobalManager.instance.FinishLevel();
        GlobalManager.instance.Buy("truck", 500);
        GlobalManager.instance.OnEvent("e1", "label");
        GlobalManager.instance.OnEvent("e2", new Dictionary<string, string> { { "k", "v" } });
        Assert.Equal(new[] { "umeng startLevel 0", "umeng failLevel 0", "umeng finishLevel 0", "umeng buy truck 1 500",
            "umeng event e1 label", "umeng event e2 k=v" }, Debug.Logs.Skip(Debug.Logs.Count - 6));
    }
}
