using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Keeps the level's run: its time from Start, the cargo counted in the count zone, and the
/// result that the finish shows.
/// </summary>
public class ItemManager : MonoBehaviour {

	public AudioSource Alarm;
	public AudioClip WinClip;
	public Text FinishMenuText;
	public Text bestTime;
	public Text currentTime;
	public Text txtItemsMes;
	public GameObject Mask;
	public GameObject finishMenu;
	public GameObject BtnResurgence;

	/// <summary>
	/// The level's FlagList: each mark the counted cargo reaches earns STAGE_GOLD.
	/// </summary>
	[HideInInspector]
	public List<float> _stages = new List<float>();

	public const int STAGE_GOLD = 100;

	int itemsCount;
	float startTime;

	void Start () {
		startTime = Time.time;
	}

	public void CalculItems () {
		itemsCount++;
	}

	public void HideBtnResurgence () {
		BtnResurgence.SetActive (false);
	}

	float RunTime {
		get { return Time.time - startTime; }
	}

	string BestTimeKey {
		get { return "BestTime" + PlayerData.Instace.CurLevelIndex; }
	}

	public string ReadCurrentTIme () {
		return FormatTime (RunTime);
	}

	public string ReadBestTime () {
		return FormatTime (PlayerPrefs.GetFloat (BestTimeKey));
	}

	/// <summary>
	/// Keeps this run's time for the level when it is lower than the saved best.
	/// </summary>
	public void SaveBestTime () {
		if (RunTime < PlayerPrefs.GetFloat (BestTimeKey, float.MaxValue)) {
			PlayerPrefs.SetFloat (BestTimeKey, RunTime);
		}
	}

	public int GetAddGold () {
		int gold = 0;
		for (int i = 0; i < _stages.Count; i++) {
			if (itemsCount >= _stages[i]) {
				gold += STAGE_GOLD;
			}
		}
		return gold;
	}

	/// <summary>
	/// Shows the cargo count and, on success, the gold earned, which is added to the coins.
	/// </summary>
	public void SetItemsMes (bool isSuccess) {
		int gold = isSuccess ? GetAddGold () : 0;
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + gold);
		txtItemsMes.text = "x" + itemsCount + "  +" + gold;
	}

	static string FormatTime (float seconds) {
		return string.Format ("{0:00}:{1:00}", (int)seconds / 60, (int)seconds % 60);
	}
}
