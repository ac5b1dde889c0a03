/*
 * Shop panel that grants watchVedioGold coins for watching a rewarded video. OnClickSure plays the
 * video only when an ad is available, PlayerData allows free gold and the cool-down from
 * mainUtility has reached zero. The success callback credits the coins, closes the panel, shows a
 * dialog and records the time. In any other case the panel closes with a no-ad message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public Text txt_gold;
    public GameObject diaLogObj;
    public Text txt_dialog;
    public Button _btnFreeGold;
    public MainUtility mainUtility;
    public GameObject WatchForFreeGold_shopPanel;

    private  int watchVedioGold = 300;

    /// <summary>
    /// OnEnable runs on every activation, so this event is sent each time the panel is opened, not
    /// just once.
    /// </summary>
    private void OnEnable()
    {
        AdManager.instance.TrackAdjustEvent("oz2484");
        Debug.Log("Adjust:oz2484");

    }
    // Use this for initialization
    void Awake () {
	    
	}

    void Start()
    {
       
    }

    public void TurnOnWatchPanel () 
    {
        //打开面板
        Debug.Log("打开观看 视频面板 ");
        WatchForFreeGold_shopPanel.SetActive(true);
    }
    
    public  void OnClickSure()
    {
        if (AdManager.instance.curAd.HasVideo(AlneNorAd.PAGE_MAIN) && PlayerData.Instace.CanFreeGold && mainUtility.CurCoolSecond <= 0)
        {
            AdManager.instance.PlayVideo(AdManager.VEDIO_CUSTOM_ADDMONEY, AlneNorAd.PAGE_MAIN,
               (succ) =>
               {
                   // Coins are read when the callback runs and increased by watchVedioGold, so
                   // 1200 coins become 1500.
                   PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + watchVedioGold); //加一点金币
                   txt_gold.text = PlayerPrefs.GetInt("Coins") + "";
                   this.gameObject.SetActive(false); //关掉它
                   diaLogObj.SetActive(true); //出现一个提示
                   // A Languages value of 0 gives English text; any other value gives Chinese.
                   txt_dialog.text = PlayerPrefs.GetInt("Languages") == 0 ? "Get " + watchVedioGold + " coins" : "获得 " + watchVedioGold + " 金币";
                   PlayerData.Instace.FreeGoldSuccess();
                   //记录 播放视频成功记录时间
                   PlayerPrefs.SetInt(PlayerPrefsNames.LastFreeGoldRecordStamp, PlayerData.GetTimeNowTimeStamp());
                   PlayerPrefs.Save();
               }
            );
        }
        else
        {
            this.gameObject.SetActive(false); //关掉它
            diaLogObj.SetActive(true); //出现一个提示
            txt_dialog.text = PlayerPrefs.GetInt("Languages") == 0 ? "Sorry, there is no ad for now" : "抱歉暂时没有广告";
            return;
        }
    }

    public void MainAdjust()
    {
        AdManager.instance.TrackAdjustEvent("x1izd9");
        Debug.Log("Adjust:x1izd9");
    }

    public void SureAdjust()
    {
        AdManager.instance.TrackAdjustEvent("j7rbp1");
        Debug.Log("Adjust:j7rbp1");
    }
}
