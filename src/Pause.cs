/*
 * Drives the pause and level-end menus. It publishes itself as the static Instance and sizes a
 * native ad to the menu's "bg" panel. SetPause freezes time and shows ads; Resume, Retry, Exit and
 * EnterNextLevel each set Time.timeScale back to 1. NextLv and FinishMenuExit may show an
 * evaluation guide first, and IsOpenEva lets the following call continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
	private const float DESIGN_SCRREN_HEIGHT = 1080f;
	private const float DESIGN_SCRREN_WIDTH = 1920f;
	private const float BG_WIDTH_RATIO = 4f;
	private const float BG_HEIGHT_RATIO = 3f;
	public GameObject PauseMenu;
	public GameObject MainCanvas;
	public ItemManager manager;
	public GameObject EvaluateGuideGo;
	public GameObject LoadingObj;
	RectTransform bgRectTran;
	bool IsOpenEva;
	private float NativeAdX;
	private float NativeAdY;
	private float bgHeight;
	private float bgWith;

	public static Pause Instance;

	private void Awake()
	{
		Instance = this;
	}
	
	void Start ()
	{
		MainCanvas = GameObject.Find("Canvas");
		bgRectTran = PauseMenu.transform.Find ("bg").GetComponent<RectTransform> ();
		// Scales bg's world x from reference resolution to canvas size: x 960, reference 1920,
		// canvas 2400 gives 960 / 1920 * 2400 = 1200.
		NativeAdX = bgRectTran.position.x / MainCanvas.GetComponent<CanvasScaler> ().referenceResolution.x  * MainCanvas.GetComponent<RectTransform> ().sizeDelta.x;
		NativeAdY = bgRectTran.position.y / MainCanvas.GetComponent<CanvasScaler> ().referenceResolution.y * MainCanvas.GetComponent<RectTransform> ().sizeDelta.y;
		bgHeight = bgRectTran.sizeDelta.y;
		// Width follows a 4:3 ratio from the panel height: a height of 600 gives 600 / 3 * 4 =
		// 800.
		bgWith = bgHeight / BG_HEIGHT_RATIO * BG_WIDTH_RATIO;
	}
	
    public void SetPause()
	{
        if (AdManager.instance.curAd.HasInterstitial(AlneNorAd.PAGE_PAUSE) && !AdManager.instance.VIP())
        {
            AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_PAUSE, AdManager.INTERSECT_CUSTOM_PAUSE, null);
        }
        Debug.Log("暂停");
        if (!AdManager.instance.VIP())
        {
            AdManager.instance.ShowNative(bgWith, bgHeight, NativeAdX, NativeAdY, AlneNorAd.PAGE_PAUSE);
        }
        PauseMenu.SetActive(true);
		// A time scale of 0 also stops every scaled-time wait, such as the one in ItemsRoot, until
		// it is set back to 1.
		Time.timeScale = 0f;
	}

	private IEnumerator ShowInterstitial_Pause()
	{
 
        if (AdManager.instance.curAd.HasInterstitial(AlneNorAd.PAGE_PAUSE) && !IsShowPausePanel() && !AdManager.instance.VIP())
        {
            AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_PAUSE, AdManager.INTERSECT_CUSTOM_PAUSE, null);
		}
		yield return new WaitForSeconds(2f);
    }

    public void ShowLevelBeginInterstitial()
    {
        if (!AdManager.instance.VIP())
        {

            Time.timeScale = 1f;
            AdManager.instance.curAd.ShowBanner(AlneNorAd.BOTTOM, AlneNorAd.PAGE_LEVEL);
        }
    }

	public void Resume()
	{
        Debug.Log("继续游戏，关闭原生广告");
        AdManager.instance.HideNative();
		Time.timeScale = 1f;
		PauseMenu.SetActive(false);
	}


	public void Retry()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		GlobalManager.instance.StartLevel();
	}

	public void NextLv()
	{
		int sumSucTimes = PlayerPrefs.GetInt("SumSuccessTimes",0);
		// At success counts 5, 9, 15, 20, 25 or 30 with the award unclaimed, the first call only
		// opens the guide and returns. The next call clears IsOpenEva and advances, so a count of
		// 9 takes two calls to reach the next level.
		if (!IsOpenEva)
		{
			if ((sumSucTimes == 5)||(sumSucTimes==9)||(sumSucTimes==15)
			    ||(sumSucTimes==20)||(sumSucTimes==25)||(sumSucTimes==30))
			{
				if (PlayerPrefs.GetInt("IsGetEvaluateAward",0)==0)
				{
					EvaluateGuideGo.SetActive(true);
					FinishTrigger.HavedShowEvaluatePanel = true;
					IsOpenEva = true;
					return;
				}		
			}
			EnterNextLevel();
		}
		else
		{
			EnterNextLevel();
			IsOpenEva = false;
		}
	
	}
	
	public void Exit(string name)
	{
        AdManager.instance.curAd.HideNative();
        AdManager.instance.curAd.HideBanner();
        Time.timeScale = 1f;
		// The name argument is unused. The target is always "Garage", set before LoadingObj is
		// activated.
		SceneLoader.sceneToBeLoaded = "Garage";
		LoadingObj.SetActive(true);
	}

	public void FinishMenuExit(string name)
	{
		int sumSucTimes = PlayerPrefs.GetInt("SumSuccessTimes",0);
		if (!IsOpenEva)
		{
			// Unlike NextLv, this does not check IsGetEvaluateAward, so the guide opens at these
			// counts even after the award was claimed.
			if ((sumSucTimes == 5)||(sumSucTimes==9)||(sumSucTimes==15)
			    ||(sumSucTimes==20)||(sumSucTimes==25)||(sumSucTimes==30))
			{
				EvaluateGuideGo.SetActive(true);
				FinishTrigger.HavedShowEvaluatePanel = true;
				IsOpenEva = true;
			}
			else
			{
				Exit(name);	
			}
		}
		else
		{
			Exit(name);	
			IsOpenEva = false;
		}

	}
	
	public bool IsShowPausePanel()
	{
		if(PauseMenu.activeSelf)
		{
			return true;
		}
		return false;
	}
	
	public void EnterNextLevel()
	{
		Time.timeScale = 1f;
		int nextLevelIndex = PlayerData.Instace.CurLevelIndex + 1;
		LevelConfigContent levelContent = ContentManager.Instance.FindContent<LevelConfigContent>(nextLevelIndex,ContentManager.Instance.DicLevelConfigContents);

		string nextLevelSceneName = levelContent.SceneName;
		PlayerData.Instace.SetCurLevelIndex(nextLevelIndex);
        // The int overload of Random.Range excludes its maximum, so this yields 0 or 1.
        // ShowCarRain is therefore 3 or 0 with roughly equal chance.
        int ranNumber = UnityEngine.Random.Range(0, 2);
        if (ranNumber == 0)
        {
            PlayerPrefs.SetInt("ShowCarRain", 3);
        }
        else
        {
            PlayerPrefs.SetInt("ShowCarRain", 0);
        }
        PlayerPrefs.SetString("LevelSceneName",nextLevelSceneName);
        // The scene name is read back from PlayerPrefs after being written there, so the chosen
        // level also persists.
        SceneLoader.sceneToBeLoaded = PlayerPrefs.GetString("LevelSceneName");
        LoadingObj.SetActive(true);
		GlobalManager.instance.StartLevel();
    }
}
