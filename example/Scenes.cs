/*
 * Child objects start active and sleep only through their root, so each part that must stay hidden
 * until a script shows it (shop, dialog, loading screen, pause and finish menus) is switched off
 * explicitly and is not woken when its root activates. Behaviours on those parts first wake when a
 * script or the example activates them. The truck exists only as a prefab that VehicleSpawner
 * copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as Unity would load them from the scene files, which are not here:
/// only the objects that the scripts look up or are wired to. Inspector fields are set while the
/// roots are inactive; the roots are then activated in script order, which wakes them.
/// </summary>
public static class Scenes
{
    public const int CARGO_COUNT = 6;

    private static readonly List<GameObject> _roots = new List<GameObject>();

    /// <summary>
    /// Hand this to SceneManager.sceneLoaded: "Garage" is the menu, any other name a level.
    /// </summary>
    public static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Garage")
            BuildGarage();
        else
            BuildLevel();

        // Roots wake in the order Root created them, so in a level the Canvas wakes before
        // ItemManager, Pause, LevelConfig and VehicleSpawner.
        foreach (GameObject root in _roots)
            root.SetActive(true);
        // Cleared so the next load activates only its own roots; the old ones were unloaded before
        // sceneLoaded fired.
        _roots.Clear();
    }

    static void BuildGarage()
    {
        Root("GlobalManager").AddComponent<GlobalManager>();
        MainUtility mainUtility = Root("MainUtility").AddComponent<MainUtility>();
        GameObject canvas = Root("Canvas");
        // This one Text is both Shop.txt_gold and MoodSelect.Coins, so either script's write shows
        // on the same label.
        Text coins = Add<Text>(canvas, "CoinsTXT");
        GameObject loading = Loading(canvas);

        GameObject shopPanel = Child(canvas, "ShopPanel");
        shopPanel.SetActive(false);
        GameObject dialog = Child(canvas, "Dialog");
        dialog.SetActive(false);
        // Added while the panel is inactive, so Shop sleeps until the panel is shown.
        Shop shop = shopPanel.AddComponent<Shop>();
        shop.txt_gold = coins;
        shop.diaLogObj = dialog;
        shop.txt_dialog = dialog.AddComponent<Text>();
        shop.mainUtility = mainUtility;
        shop.WatchForFreeGold_shopPanel = Child(shopPanel, "WatchForFreeGold");
        shop.WatchForFreeGold_shopPanel.SetActive(false);
        // Packs Gift_1 to Gift_6, each with a Button and a GoodsPlay whose config id equals its
        // number; the example clicks Gift_1/Button by path.
        for (int i = 1; i <= 6; i++)
        {
            GameObject button = Child(Child(shopPanel, "Gift_" + i), "Button");
            button.AddComponent<Button>();
            button.AddComponent<GoodsPlay>().GoodsConfigId = i;
        }

        MoodSelect moodSelect = Add<MoodSelect>(canvas, "MoodSelect");
        moodSelect.loadObj = loading;
        moodSelect.Shop = shopPanel;
        moodSelect.Coins = coins;
        // Inclusive bound: GameConfig.MAX_LEVEL_INDEX + 1 level buttons, indices 0 to
        // MAX_LEVEL_INDEX.
        for (int i = 0; i <= GameConfig.MAX_LEVEL_INDEX; i++)
        {
            BtnLevel btnLevel = Add<BtnLevel>(moodSelect.gameObject, "Level_" + i);
            btnLevel.LevelIndex = i;
            btnLevel.MoodSelect = moodSelect;
            Add<Button>(btnLevel.gameObject, "bt");
            Child(btnLevel.gameObject, "UNLOCK");
        }

        ControllSelection controllSelection = Add<ControllSelection>(canvas, "ControllSelection");
        controllSelection.texts = new Text[3];
        for (int i = 0; i < controllSelection.texts.Length; i++)
            controllSelection.texts[i] = Add<Text>(Add<Image>(controllSelection.gameObject, "Controll_" + i).gameObject, "Text");

        Dropdown dropdown = Add<Dropdown>(canvas, "Languages");
        dropdown.captionText = Add<Text>(dropdown.gameObject, "Label");
        dropdown.gameObject.AddComponent<UIDropDownItem>().items = new string[] { "English", "Chinese" };

        Achievement achievement = Add<Achievement>(canvas, "Achievement");
        // One AchieveItem per goal, each Text a sibling under Achievement rather than the item's
        // child; with no wins saved, AchieveItem.Init with index 2 would show 0/10.
        achievement.needNums = new int[] { 1, 5, 10, 20 };
        for (int i = 0; i < achievement.needNums.Length; i++)
            Add<AchieveItem>(achievement.gameObject, "AchieveItem_" + i).txt_Progress = Add<Text>(achievement.gameObject, "Text_" + i);
    }

    static void BuildLevel()
    {
        GameObject canvas = Root("Canvas");
        // In this stub, adding a RectTransform replaces the Canvas's Transform.
        canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(1920f, 1080f);
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f);
        GameObject pauseMenu = Child(canvas, "PauseMenu");
        pauseMenu.SetActive(false);
        RectTransform bg = Child(pauseMenu, "bg").AddComponent<RectTransform>();
        bg.position = new Vector3(960f, 300f, 0f);
        bg.sizeDelta = new Vector2(800f, 600f);
        EvaluateGuide evaluateGuide = Add<EvaluateGuide>(canvas, "EvaluateGuide");
        evaluateGuide.gameObject.SetActive(false);
        GameObject loading = Loading(canvas);
        GameObject finishMenu = Child(canvas, "FinishMenu");
        finishMenu.SetActive(false);
        Button next = Add<Button>(finishMenu, "Next");
        GameObject mask = Child(canvas, "Mask");
        mask.SetActive(false);

        // ItemManager sits on a root, so it wakes with the scene and its Start, which fixes the
        // run's start time, runs in the same Engine.Step that performs the load.
        ItemManager manager = Root("ItemManager").AddComponent<ItemManager>();
        manager.Alarm = manager.gameObject.AddComponent<AudioSource>();
        manager.WinClip = new AudioClip();
        manager.FinishMenuText = Add<Text>(finishMenu, "Title");
        manager.bestTime = Add<Text>(finishMenu, "BestTime");
        manager.currentTime = Add<Text>(finishMenu, "CurrentTime");
        manager.txtItemsMes = Add<Text>(finishMenu, "ItemsMes");
        manager.Mask = mask;
        manager.finishMenu = finishMenu;
        manager.BtnResurgence = Add<Button>(canvas, "BtnResurgence").gameObject;

        Pause pause = Root("Pause").AddComponent<Pause>();
        pause.PauseMenu = pauseMenu;
        pause.manager = manager;
        pause.EvaluateGuideGo = evaluateGuide.gameObject;
        pause.LoadingObj = loading;

        LevelConfig levelConfig = Root("LevelConfig").AddComponent<LevelConfig>();
        levelConfig.CurItemManager = manager;
        levelConfig.ItemTriggerRoot = Child(levelConfig.gameObject, "ItemTriggerRoot").transform;
        levelConfig.SpawnPoint = Child(levelConfig.gameObject, "SpawnPoint").transform;
        // The trigger objects carry a Collider, and the example reaches them by their names
        // CalculateItems and FinishTrigger.
        CalculateItems calculateItems = Add<CalculateItems>(levelConfig.gameObject, "CalculateItems");
        calculateItems.gameObject.AddComponent<Collider>();
        levelConfig.CalculateItems = calculateItems.transform;
        FinishTrigger finishTrigger = Add<FinishTrigger>(levelConfig.gameObject, "FinishTrigger");
        finishTrigger.gameObject.AddComponent<Collider>();
        finishTrigger.FinishMenu = finishMenu;
        finishTrigger.EvaluateGuide = evaluateGuide;
        finishTrigger.NextLeveButton = next;
        levelConfig.FinishTrigger = finishTrigger.transform;
        levelConfig.WinEffect = Child(levelConfig.gameObject, "WinEffect").transform;
        // World position is LevelConfig's plus this offset, since the stub's transforms only add
        // positions; with LevelConfig at the origin that is (0, 5, 0).
        levelConfig.WinEffect.localPosition = new Vector3(0f, 5f, 0f);

        // Created last, so it wakes after the other roots.
        VehicleSpawner vehicleSpawner = Root("VehicleSpawner").AddComponent<VehicleSpawner>();
        vehicleSpawner.spawnPoint = levelConfig.SpawnPoint;
        vehicleSpawner.vehicles = new GameObject[] { BuildTruckPrefab() };
    }

    /// <summary>
    /// The truck prefab, under a holder that stays inactive: only its copies wake.
    /// </summary>
    static GameObject BuildTruckPrefab()
    {
        // Made with new GameObject instead of Root, so it is never queued, stays inactive, and
        // nothing under it wakes or is seen by the Find calls; it still goes with the scene on the
        // next load.
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        GameObject truck = Child(holder, "Truck_0");
        truck.tag = "Player";
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<Collider>();
        truck.AddComponent<VehicleController2017>();
        GameObject itemsRoot = Child(truck, "ItemsRoot");
        itemsRoot.transform.localPosition = new Vector3(0f, 1.5f, -1f);
        itemsRoot.AddComponent<ItemsRoot>();
        for (int i = 0; i < CARGO_COUNT; i++)
        {
            GameObject cargo = Child(itemsRoot, "Cargo_" + i);
            cargo.tag = "Item";
            // i / 2 is integer division: cargo 0 to 5 sit at (0,0), (1,0), (0,0.5), (1,0.5),
            // (0,1), (1,1), two columns of three rows.
            cargo.transform.localPosition = new Vector3(i % 2, i / 2 * 0.5f, 0f);
            cargo.AddComponent<Collider>();
            cargo.AddComponent<Item>();
        }
        return truck;
    }

    /// <summary>
    /// Inactive, so FindObjectOfType&lt;SceneLoader&gt; finds none until a script shows it; the
    /// example's loading loop depends on this.
    /// </summary>
    static GameObject Loading(GameObject canvas)
    {
        SceneLoader sceneLoader = Add<SceneLoader>(canvas, "Loading");
        sceneLoader.sldProgress = Add<Slider>(sceneLoader.gameObject, "Slider");
        sceneLoader.gameObject.SetActive(false);
        return sceneLoader.gameObject;
    }

    /// <summary>
    /// Inactive until OnSceneLoaded, so adding components to it or its children triggers no Awake.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        _roots.Add(root);
        return root;
    }

    /// <summary>
    /// The new child starts active; SetParent keeps its world position, here the origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }
}
