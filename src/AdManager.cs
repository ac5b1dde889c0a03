/*
 * Gives the game one place for ads and purchases. The lazily built singleton holds an IAd, which
 * is an AlneNorAd unless curAd is replaced, and forwards requests to it. Init registers one
 * IAPItem per goods config row with IAPManager, starts the ad backend and records the start time
 * that the interstitial throttle uses. Close and video callbacks are stored when a request is made
 * and fired later through the Invoke methods. A successful purchase turns the goods id into coins
 * kept in PlayerPrefs, and one pack also sets the NoAds flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton created on first access. It routes ad calls to AlneNorAd, throttles interstitials per
/// customVal and applies coin pack purchases.
/// </summary>
public class AdManager
{
    /// <summary>
    /// The instance is built on first read, and the private constructor makes this the only way to
    /// get one.
    /// </summary>
    public static AdManager instance
    {
        get
        {
            if (_instace == null)
                _instace = new AdManager();

            return _instace;
        }
    }

    private static AdManager _instace;
    /// <summary>
    /// AdBase.CallMethod checks this switch and skips every bridged call when it is false.
    /// </summary>
    public static bool ENABLE = true;
    private Text sumCoins;
    private Button vipButton;

    public static int VEDIO_CUSTOM_REVIVE = 0;
    public static int VEDIO_CUSTOM_ADDMONEY = 1;

    /// <summary>
    /// InvokeIntersectCallback quits the application when an interstitial reports back with this
    /// value.
    /// </summary>
    public static int INTERSECT_CUSTOM_EXIT = 1;
    public static int INTERSECT_CUSTOM_FIRST = 2;
    public static int INTERSECT_CUSTOM_STARTLEVEL = 3;
    public static int INTERSECT_CUSTOM_PAUSE = 4;
    public static int INTERSECT_CUSTOM_ENDLEVEL = 5;

    public static bool isVip = false;

    /// <summary>
    /// Init fills this static list once, and a non-empty list makes later Init calls return early.
    /// </summary>
    public static List<IAPItem> iapItems = new List<IAPItem>();

    /// <summary>
    /// Maps each interstitial customVal to the Time.time it was last shown. Entries are never
    /// removed.
    /// </summary>
    private Dictionary<int, float> _mapIntesectTime = new Dictionary<int, float>();

    private IAd _curAd;
    private float _startTime;
    /// <summary>
    /// Only one pending callback of each kind is kept, so a new request replaces the previous one.
    /// </summary>
    private System.Action<int> _onCallback;
    private System.Action<int> _onIntersectCallback;

    private AdManager()
    {
        _curAd = new AlneNorAd();
    }

    void Start()
    {
    }

    /// <summary>
    /// 初始化广告
    /// </summary>
    public void Init()
    {
        // If the config has no goods rows, the list stays empty and every call runs the full setup
        // again.
        if (iapItems.Count > 0)
            return;

        AddPurchasingItem(iapItems);

        IAPManager.instance.Init(iapItems);

        // Anchors the 240-second window in ShowInterstitial.
        _startTime = Time.time;
        _curAd.Init();
    }

    public IAd curAd
    {
        get
        {
            return _curAd;
        }
        set
        {
            _curAd = value;
        }
    }

    /// <summary>
    /// 调用视频播放回调
    /// </summary>
    /// <param name="customVal"></param>
    public void InvokeVedioCallback(int customVal)
    {
        // The callback isn't cleared after it runs, so a repeated call fires it again.
        if (_onCallback != null)
        {
            _onCallback(customVal);
        }
    }

    /// <summary>
    /// 调用插屏回调
    /// </summary>
    /// <param name="customVal"></param>
    public void InvokeIntersectCallback(int customVal)
    {
        if (_onIntersectCallback != null)
        {
            _onIntersectCallback(customVal);
        }

        // The user callback runs first, then the application quits.
        if (customVal == INTERSECT_CUSTOM_EXIT)
        {
            Application.Quit();
        }
    }

    public void TrackAdjustEvent(string key)
    {
        _curAd.TrackAdjustEvent(key);
    }

    public void PushNotify()
    {
        _curAd.PushNotification();
    }

    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="customVal"></param>
    public void PlayVideo(int customVal, string pagetype, System.Action<int> onFinish)
    {
        _onCallback = onFinish;
        _curAd.ShowVideo(customVal, pagetype);
    }

    /// <summary>
    /// 显示插屏
    /// </summary>
    public void ShowInterstitial(string pageType, int customVal, System.Action<int> onClosed)
    {
        Debug.Log("@#Admanager showini");

        // NoAds users return here without onClosed being called.
        if (VIP())
            return;

        // The first request for a customVal is shown at once and its time is recorded.
        if (!_mapIntesectTime.ContainsKey(customVal))
        {
            _onIntersectCallback = onClosed;
            _mapIntesectTime[customVal] = Time.time;

            _curAd.ShowInterstitial(pageType, 0, customVal);

            return;
        }

        // In the first 240 seconds after Init, the same customVal needs more than 90 seconds
        // between shows, and after that more than 120. Example: start 0, last shown 200, request
        // at 260, so 260 > 240 and the gap of 60 is not over 120, and it is skipped.
        if (Time.time - _startTime > 240)
        {
            if (Time.time - _mapIntesectTime[customVal] > 120)
            {
                _onIntersectCallback = onClosed;
                _mapIntesectTime[customVal] = Time.time;

                _curAd.ShowInterstitial(pageType, 0, customVal);
            }
            else
            {
                // When throttled, onClosed runs immediately so the caller carries on as if the ad
                // had closed. The stored callback is left unchanged.
                if (onClosed != null)
                    onClosed(customVal);
            }
        }
        else
        {
            if (Time.time - _mapIntesectTime[customVal] > 90)
            {
                _onIntersectCallback = onClosed;
                _mapIntesectTime[customVal] = Time.time;

                _curAd.ShowInterstitial(pageType, 0, customVal);
            }
            else
            {
                if (onClosed != null)
                    onClosed(customVal);
            }
        }
    }

    /// <summary>
    /// 隐藏插屏
    /// </summary>
    public void HideInterstitial()
    {
        _curAd.HideInterstitial();
    }

    public void SetHomeInterstitial(bool state)
    {
        _curAd.SetHomeInterstitial(state);
    }


    public bool HasNative(string pageType)
    {
        return _curAd.HasNative(pageType);
    }


    public void ShowNative(float width, float height, float x, float y, string pageType)
    {
        // NoAds users get no native ads either. Videos have no such check here.
        if (VIP())
            return;

        _curAd.ShowNative(width, height, x, y, pageType);
    }

    public void HideNative()
    {
        _curAd.HideNative();
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="ProductId"></param>
    public void BuyProduct(string ProductId)
    {
        // On success the product is credited, on failure a message is logged, and the third
        // callback sets MainUtility.isShowBuyTips.
        IAPManager.instance.BuyProductID(ProductId.ToString(),
        (IAPItem onSuccess) =>
        {
            PurchaseSuccess(onSuccess);
        },
        () =>
        {
            Debug.Log("购买失败，请检查网络");
        },
        () =>
        {
            MainUtility.isShowBuyTips = true;
        });
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="item"></param>
    private void PurchaseSuccess(IAPItem item)
    {
        // Finds the goods row whose Id as text equals item.productId, the same string that
        // AddPurchasingItem stored. With no match, nothing is credited.
        GoodsConfigContent contentGC = null;
        List<GoodsConfigContent> setGC = ContentManager.Instance.DataToList<GoodsConfigContent>(ContentManager.Instance.DicGoodsConfigContents);
        for (int i = 0; i < setGC.Count; i++)
        {
            if (setGC[i].Id.ToString() == item.productId)
            {
                contentGC = setGC[i];
                break;
            }
        }

        UnityEngine.Debug.Log("@#Find productContent");

        if (contentGC != null)
        {
            // Pack ids map to coins as 1 to 4000, 2 to 9000, 3 to 14500, 4 to 21000, 5 to 30000
            // and 6 to 8000. Any other id credits nothing.
            switch (contentGC.Id)
            {
                case 1:
                    AddCoins(4000);
                    break;
                case 2:
                    AddCoins(9000);
                    break;
                case 3:
                    AddCoins(14500);
                    break;
                case 4:
                    AddCoins(21000);
                    break;
                case 5:
                    AddCoins(30000);
                    break;
                case 6:
                    AddCoins(8000);
                    break;
            }
        }
    }
    /// <summary>
    /// 添加购买项
    /// </summary>
    /// <param name="iapItems"></param>
    public static void AddPurchasingItem(List<IAPItem> iapItems)
    {
        // Each row becomes one IAPItem, and the same ProductId serves as both the Google Play and
        // the Apple store id.
        List<GoodsConfigContent> setGC = ContentManager.Instance.DataToList<GoodsConfigContent>(ContentManager.Instance.DicGoodsConfigContents);

        for (int i = 0; i < setGC.Count; i++)
        {
            IAPItem Int = new IAPItem();
            Int.productId = setGC[i].Id.ToString();
            Int.idGooglePlayStore = setGC[i].ProductId;
            Int.idAppleStore = setGC[i].ProductId;
            Int.productType = setGC[i].ProductType;
            iapItems.Add(Int);
        }
    }

    //添加金币
    private void AddCoins(int coinsNum)
    {
        // Finds the UI by name on each call, so CoinsTXT must exist in the scene when a purchase
        // completes.
        sumCoins = GameObject.Find("CoinsTXT").GetComponent<Text>();
        Debug.Log("@#coinsNum:" + coinsNum);
        // GetInt returns 0 when Coins was never set, so the first purchase starts from zero.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coinsNum);
        Debug.Log(PlayerPrefs.GetInt("Coins", 0));
        // The 8000 amount marks pack 6, which also disables its shop button and saves NoAds. Only
        // this branch calls PlayerPrefs.Save.
        if (coinsNum == 8000)
        {
            vipButton = GameObject.Find("Canvas/ShopPanel/Gift_6/Button").GetComponent<Button>();
            vipButton.interactable = false;
            PlayerPrefs.SetInt("NoAds", 1);
            PlayerPrefs.Save();
        }
        sumCoins.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        Debug.Log(sumCoins.text);
    }

    public bool VIP()
    {
        // Any stored value other than 1 counts as not VIP.
        int result = PlayerPrefs.GetInt("NoAds", 0);
        if (result == 1)
            return true;

        return false;
    }

    /// <summary>
    /// VIP reads the local flag, while this asks IAPManager about productId "6", the pack that
    /// grants NoAds.
    /// </summary>
    public bool HasVip()
    {
        return IAPManager.instance.IsVip("6");
    }
}
