using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh start of the app: empty PlayerPrefs, no scene, the game's
/// singletons new. Scenes are built by the example's Scenes, as the program builds them.
/// </summary>
public abstract class GameTest
{
    const float FRAME = 1f / 30f;

    static GameTest()
    {
        SceneManager.sceneLoaded += Scenes.OnSceneLoaded;
    }

    protected GameTest()
    {
        Engine.Reset();
        typeof(AdManager).GetField("_instace", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AdManager.iapItems.Clear();
        IAPManager.instance = new IAPManager();
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
    }

    protected static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            Engine.Step(FRAME);
    }

    protected static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Step();
    }

    /// <summary>From the menu into an open level, as the player goes.</summary>
    protected static void EnterLevel(int levelIndex)
    {
        Load("Garage");
        Object.FindObjectOfType<MoodSelect>().ListBtnLevel[levelIndex].BtnClickIn.Click();
        Step(3);
    }

    protected static GameObject Truck
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    protected static ItemManager Manager
    {
        get { return Object.FindObjectOfType<ItemManager>(); }
    }

    protected static void SendTrigger(string target, GameObject other)
    {
        GameObject.Find(target).SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    protected static bool Called(string method, params object[] args)
    {
        return AndroidJavaObject.Activity.Calls.Any(c => c.Method == method && c.Args.SequenceEqual(args));
    }
}
