/// <summary>
/// The ad service that AdManager talks to. AdBase forwards each call to the Android side.
/// </summary>
public interface IAd
{
    void Init();
    void ShowInterstitial(string pageType, int adType, int customVal);
    void HideInterstitial();
    void SetHomeInterstitial(bool state);
    void ShowBanner(int anchor, string pageType);
    void HideBanner();
    void ShowVideo(int customVal, string pageType);
    bool HasVideo(string pageType);
    bool HasInterstitial(string pageType);
    void ShowNative(float width, float height, float x, float y, string pageType);
    void HideNative();
    bool HasNative(string pageType);
    void TrackAdjustEvent(string key);
    void TrackEvent(string token, string coins, string time);
    void PushNotification();
}
