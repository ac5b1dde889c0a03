/*
 * Serves as the level-select menu: on start it shows the saved coin count and has each child level
 * button check itself against the highest unlocked level. Picking a level records its index, looks
 * up the scene name in the level config, writes a random flag and that name to PlayerPrefs, swaps
 * this panel for the loading object and starts the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoodSelect : MonoBehaviour {
    public GameObject LockInfo;
    public GameObject loadObj;
    public GameObject Shop;
    public Text Coins;
    public Text playone;
    public Text playtwo;
    public Text desertLockText;
    public BtnLevel[] ListBtnLevel;
    public int desertLockGold = 2000;

    void Awake() {
        // Collected in Awake so the buttons are present before Start refreshes them; this replaces
        // any array assigned in the inspector.
        ListBtnLevel = transform.GetComponentsInChildren<BtnLevel>();
    }

    // Use this for initialization
    void Start() {
        ReFreshMes();
    }

    void ReFreshMes() {
        Coins.text = PlayerPrefs.GetInt("Coins") + string.Empty;
        int maxUnlockLevel = PlayerPrefsTools.MaxUnlockLevel;
        for(int i = 0; i<ListBtnLevel.Length; i++) {
            ListBtnLevel[i].CheckUnlock(maxUnlockLevel);
        }
    }

    public void SelectMood(int levelIndex) {
        PlayerData.Instace.SetCurLevelIndex(levelIndex);
        StartGame(GetLevelNameByIndex(levelIndex));
    }
    private void StartGame(string moodName) {
    // The integer overload excludes the maximum, so the result is 0 or 1, each about half the
    // time.
    int isAddRain=Random.Range(0,2);
    if(isAddRain==0){
        PlayerPrefs.SetInt("ShowCarRain",3);//是0，表示不用替换，我写的3
    }else{
        PlayerPrefs.SetInt("ShowCarRain",0);//0，表示需要替换车
    }
    AdManager.instance.curAd.HideBanner(); //隐藏框
    PlayerPrefs.SetString("LevelSceneName", moodName);
    gameObject.SetActive(false);
    loadObj.SetActive(true);

    // Read back straight after being written, so the loader receives the same value as moodName.
    SceneLoader.sceneToBeLoaded=PlayerPrefs.GetString("LevelSceneName");
    GlobalManager.instance.StartLevel();
    }

    private string GetLevelNameByIndex(int levelIndex) {
        var levelConfig = ContentManager.Instance.FindContent<LevelConfigContent>(levelIndex, ContentManager.Instance.DicLevelConfigContents);
        return levelConfig.SceneName;
    }
}
