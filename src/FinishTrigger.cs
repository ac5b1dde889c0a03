/*
 * Runs the level-finish sequence the first time the player or an item enters this trigger: it
 * plays the win sound, sets localized result text, saves and shows times, and picks next-level
 * button visibility. A coroutine then waits, opens the finish menu, may show an ad, reports
 * results, locks the vehicle, unlocks the next level and pauses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FinishTrigger : MonoBehaviour {

	public GameObject FinishMenu;
	bool Entered;
	public ItemManager manager;

	string levelName;
	string level;
	public EvaluateGuide EvaluateGuide;

	public static bool HavedShowEvaluatePanel = false;

	public Button NextLeveButton;


	void Start () {
		if (!manager) {
			manager = FindObjectOfType<ItemManager> ();
		}
	}
	 
	 void OnEnable()
	{
	}

	void OnTriggerEnter(Collider col)

	{
		if (col.CompareTag("Player") || col.CompareTag("Item") )

		{
			// Entered is never reset here, so the sequence runs only once per trigger instance.
			if (!Entered)
			{
				manager.Alarm.clip = manager.WinClip;
				manager.Alarm.Play();

				manager.HideBtnResurgence();
                if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese")
                {
                    manager.FinishMenuText.text = "胜利";
                }
                else
                {
                    manager.FinishMenuText.text = "SUCCESS";
                }

				// This static flag is shared by every FinishTrigger instance.
				HavedShowEvaluatePanel = false;
				Entered = true;

				GlobalManager.instance.FinishLevel();
				manager.SaveBestTime();
				manager.bestTime.text = manager.ReadBestTime();
				manager.currentTime.text = manager.ReadCurrentTIme();

				manager.SetItemsMes(true);

				//显示下一关的按钮ShowNexLevelBtn
				ShowNexLevelBtn();
				manager.Mask.SetActive(true);
				StartCoroutine(Finishing(manager.Mask));
			}
		}
	}

	IEnumerator Finishing(GameObject mask)
	{

		// Waits in scaled time, so this must finish before timeScale is zeroed below.
		yield return new WaitForSeconds(2.0f);
		manager.finishMenu.SetActive(true);
		mask.SetActive(false);

		PlayerData.Instace.ToatalWinSuccess();

        if (AdManager.instance.curAd.HasInterstitial(AlneNorAd.PAGE_SUCCESS) && !AdManager.instance.VIP())
        {
            AdManager.instance.ShowInterstitial(AlneNorAd.PAGE_SUCCESS, AdManager.INTERSECT_CUSTOM_ENDLEVEL, null);
        }

        string time = manager.ReadCurrentTIme();
        string coins = manager.GetAddGold().ToString();
        AdManager.instance.curAd.TrackEvent(PlayerData.Instace.CurLevelIndex.ToString(), coins, time);

        FindObjectOfType<VehicleController2017>().canControl = false;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ().isKinematic=true;
		//解锁下一关

		PlayerPrefsTools.CheckToUnlockNextLevel (PlayerData.Instace.CurLevelIndex);

		// Pausing comes last so that every step above runs first.
		Time.timeScale = 0f;
    }


	//显示下一关的按钮
	public void ShowNexLevelBtn(){
		int ID = PlayerPrefs.GetInt ("TruckID", 0);
		Debug.Log (ID);
		// At CurLevelIndex 15 the button stays hidden; below 15, the saved value for the current
		// truck must equal 3.
		if (PlayerData.Instace.CurLevelIndex<GameConfig.MAX_LEVEL_INDEX && PlayerPrefs.GetInt ("Truck" + ID.ToString()) == 3) {
			NextLeveButton.gameObject.SetActive (true);
		} else {
			NextLeveButton.gameObject.SetActive (false);
		}

	}
}
