/*
 * Runs one scripted session: the garage, one level driven to its finish, the next level, pause and
 * exit, then the shop, language and controls. Each step acts through the game's own scripts the
 * way input would (Button.Click, trigger messages), then advances the stub engine with
 * Engine.Step, which performs any pending scene load before Start and Update. Scenes.OnSceneLoaded
 * is hooked before the first load because it builds every scene's objects.
 */
using Console = System.Console;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game as a player would, with this program in Unity's place, and prints what the
/// screens show. The first argument is the level to click (0 when none).
/// </summary>
public static class Program
{
    const float FRAME = 1f / 30f;

    public static void Main(string[] args)
    {
        // int.Parse throws on an argument that is not a whole number.
        int levelIndex = args.Length > 0 ? int.Parse(args[0]) : 0;
        SceneManager.sceneLoaded += Scenes.OnSceneLoaded;
        // The state that the Next button asks of the truck; the truck garage that saves it is not
        // among these scripts.
        PlayerPrefs.SetInt("Truck0", 3);

        SceneManager.LoadScene("Garage");
        // One frame is enough: SceneManager.Update performs the pending load, the handler builds
        // and wakes the garage, and the same Step then runs Start and Update.
        Engine.Step(FRAME);
        ShowGarage();

        BtnLevel btnLevel = Object.FindObjectOfType<MoodSelect>().ListBtnLevel[levelIndex];
        // Button.Click would ignore a non-interactable button anyway; checking first lets the run
        // report the lock and stop.
        if (!btnLevel.BtnClickIn.interactable)
        {
            Say("Level " + levelIndex + " is locked: its button can't be clicked, so the menu stays.");
            return;
        }
        Say("Click level " + levelIndex);
        btnLevel.BtnClickIn.Click();
        StepWhileLoading();

        PlayLevel();
        Say("Next");
        Object.FindObjectOfType<Pause>().NextLv();
        StepWhileLoading();
        Say("Level " + PlayerData.Instace.CurLevelIndex + " in " + SceneManager.GetActiveScene().name);

        Pause pause = Object.FindObjectOfType<Pause>();
        pause.SetPause();
        Say("Paused: menu shown " + pause.IsShowPausePanel() + ", time scale " + Time.timeScale);
        pause.Resume();
        Say("Resumed: menu shown " + pause.IsShowPausePanel() + ", time scale " + Time.timeScale);
        Say("Exit");
        pause.Exit("Garage");
        StepWhileLoading();
        ShowGarage();

        GameObject shopPanel = Object.FindObjectOfType<MoodSelect>().Shop;
        Say("Open the shop");
        shopPanel.SetActive(true);
        Engine.Step(FRAME);
        Shop shop = shopPanel.GetComponent<Shop>();
        shop.TurnOnWatchPanel();
        Say("Free-gold panel open: " + shop.WatchForFreeGold_shopPanel.activeSelf + "; ask for free gold");
        shop.OnClickSure();
        Say("Dialog: " + shop.txt_dialog.text);
        // GameObject.Find sees only active objects and Click ignores buttons not active in the
        // hierarchy, so the panel is made active before the pack button is looked up.
        shopPanel.SetActive(true);
        Say("Buy pack 1");
        GameObject.Find("Canvas/ShopPanel/Gift_1/Button").GetComponent<Button>().Click();
        Say("Coins: " + Object.FindObjectOfType<MoodSelect>().Coins.text);

        Dropdown dropdown = Object.FindObjectOfType<Dropdown>();
        Say("Languages: " + string.Join(", ", dropdown.options.Select(o => o.text)) + "; choose Chinese");
        // Index 1 of the options; setting value raises no event in the stub Dropdown, so
        // SetLanguages is called by hand to apply it.
        dropdown.value = 1;
        dropdown.GetComponent<UIDropDownItem>().SetLanguages();
        ControllSelection controllSelection = Object.FindObjectOfType<ControllSelection>();
        controllSelection.SelectControl(1);
        Say("Controls: " + string.Join(" | ", controllSelection.texts.Select(t => t.text)));
    }

    static void ShowGarage()
    {
        MoodSelect moodSelect = Object.FindObjectOfType<MoodSelect>();
        Say("Garage. Coins: " + moodSelect.Coins.text + "; open levels: "
            + string.Join(" ", moodSelect.ListBtnLevel.Where(b => b.BtnClickIn.interactable).Select(b => b.LevelIndex)));
    }

    static void StepWhileLoading()
    {
        // At least one frame always runs. The loop ends after the first frame with no active
        // SceneLoader: a load unloads the old scene's loader, and each new scene's loader starts
        // inactive.
        do
        {
            Engine.Step(FRAME);
            SceneLoader sceneLoader = Object.FindObjectOfType<SceneLoader>();
            if (sceneLoader)
                Say("Loading " + SceneLoader.sceneToBeLoaded + ": " + sceneLoader.sldProgress.value);
        }
        while (Object.FindObjectOfType<SceneLoader>());
    }

    static void PlayLevel()
    {
        GameObject truck = GameObject.FindGameObjectWithTag("Player");
        Say("Level " + PlayerData.Instace.CurLevelIndex + " in " + SceneManager.GetActiveScene().name + ": truck at " + truck.transform.position);
        // Fifty half-second frames advance Time.time by 25 seconds at a time scale of 1;
        // ItemManager measures the run from its Start, so FormatTime would show it as 00:25.
        for (int i = 0; i < 50; i++)
            Engine.Step(0.5f);

        Item[] cargo = truck.GetComponentsInChildren<Item>();
        Say("Drive " + (cargo.Length - 1) + " of " + cargo.Length + " cargo items into the count zone, then the truck into the finish");
        GameObject countZone = GameObject.Find("CalculateItems");
        // Skipping the first item leaves one cargo item uncounted; SendMessage calls
        // OnTriggerEnter directly, standing in for the physics.
        foreach (Item item in cargo.Skip(1))
            countZone.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
        GameObject.Find("FinishTrigger").SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());

        ItemManager manager = Object.FindObjectOfType<ItemManager>();
        Say(manager.FinishMenuText.text + ". Best " + manager.bestTime.text + ", this run " + manager.currentTime.text
            + ", cargo and gold " + manager.txtItemsMes.text + ", Next shows " + manager.finishMenu.transform.Find("Next").gameObject.activeSelf);
    }

    static void Say(string line)
    {
        Console.WriteLine(line);
    }
}
