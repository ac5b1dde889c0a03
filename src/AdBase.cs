/*
 * Sends ad, analytics and notification requests to the running Android activity by calling the
 * Java method of the same name through Unity's AndroidJavaObject bridge. Init must run first on
 * Android: it stores the activity, and every later call checks that reference. A call is skipped
 * when AdManager.ENABLE is false or the platform isn't Android. In that case void calls do nothing
 * and queries return default values, so false for the bool ones.
 */
using UnityEngine;

using Hashtable = System.Collections.Hashtable;
using Debug = UnityEngine.Debug;

public class AdBase : IAd
{
    /// <summary>
    /// Stays null until Init runs on Android. While it is null, calls only log an error.
    /// </summary>
    protected AndroidJavaObject _aJavaObject;

    public bool enable{get;set;}

    /// <summary>
    /// Calls a void Java method on the activity. On other platforms, or when ads are disabled, it
    /// returns without doing anything.
    /// </summary>
    public void CallMethod(string name, params object[] agrus)
    {
        if (AdManager.ENABLE == false)
            return;

        
        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
                return;
            }
            
            // An empty params array uses the Call overload that takes no arguments.
            if (agrus.Length > 0) 
            {
                _aJavaObject.Call(name, agrus);
            }
            else
            {
                _aJavaObject.Call(name); 
            }
            Debug.Log("Call java method : " + name + " , agrus : " + agrus);
        }
    }

    /// <summary>
    /// Version for Java methods that return a value. It returns default(T) when ads are disabled,
    /// the platform isn't Android or the activity is missing.
    /// </summary>
    public T CallMethod<T>(string name, params object[] agrus)
    {
        if (AdManager.ENABLE == false)
            return default(T);
        
        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
                return default(T);
            }
            
            Debug.Log("Call java method : " + name + " , agrus : " + agrus);
            return _aJavaObject.Call<T>(name, agrus);
        }
        
        return default(T);
    }

    /// <summary>
    /// On Android it reads the static currentActivity field of com.unity3d.player.UnityPlayer. On
    /// other platforms the reference stays null and every call is skipped.
    /// </summary>
    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _aJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if(_aJavaObject == null)
            {
                Debug.LogError("Can not fetch the android java object");
            }
        }
    }

    public void ShowInterstitial()
    {   
        Debug.Log("@#adbase short");
        CallMethod("ShowInterstitial");
    }

    /// <summary>
    /// AdManager calls this overload with adType 0 and passes its own customVal through.
    /// </summary>
    public void ShowInterstitial(string pageType, int adType, int customVal)
    {   
        Debug.Log("@#Admanager long");
        CallMethod("ShowInterstitial", pageType, adType, customVal);
    }

    public void HideInterstitial()
    {
        CallMethod("HideInterstitial");
    }

    public void SetHomeInterstitial(bool state)
    {
        CallMethod("SetHomeInterstitial", state);
    }

    public void ShowSpecialInterstitial(bool isShowBefore,string pageType,int adType,int customVal)
    {
        CallMethod("ShowSpecialInterstitial", isShowBefore,pageType, adType, customVal);
    }

    /// <summary>
    /// This is the only virtual member, so a subclass can replace how banners are shown.
    /// </summary>
    public virtual void ShowBanner(int anchor, string pageType)
    {
        CallMethod("ShowBanner", anchor,pageType);
    }

    public void HideBanner()
    {
        CallMethod("HideBanner");
    }

    /// <summary>
    /// A skipped call also returns false, so callers can't tell "no banner" apart from "ads
    /// disabled".
    /// </summary>
    public bool HasBanner()
    {
        return CallMethod<bool>("HasBanner");
    }

    public void ShowVideo(int customVal, string pageType)
    {
        CallMethod("ShowVideo", customVal, pageType);
    }

    public bool HasVideo(string pageType)
    {
        return CallMethod<bool>("HasVideo", pageType);
    }

    public void ShowMore(string pageType)
    {
        CallMethod("ShowMore", pageType);
    }

    public bool HasMore(string pageType)
    {
        return CallMethod<bool>("HasMore", pageType);
    }

    public void ShowNative(float width, float height, float x, float y, string pageType)
    {
        CallMethod("ShowNative", width, height, x, y, pageType);
    }

    public bool HasNative(string pageType)
    {
        return CallMethod<bool>("HasNative", pageType);
    }

    public void HideNative()
    {
        CallMethod("HideNative");
    }

    public bool HasInterstitialGift(string pageType)
    {
        return CallMethod<bool>("HasInterstitialGift", pageType);
    }


    public void ShowGift(string pageType, int customVal)
    {
        CallMethod("ShowGift", pageType, customVal);
    }


    public bool CheckCtrl(string key)
    {
        return CallMethod<bool>("CheckCtrl", key);
    }

    public bool HasInterstitial(string pageType)
    {
        return CallMethod<bool>("HasInterstitial", pageType);
    }

    public void TrackAdjustEvent(string key)
    {
        CallMethod("TrackAdjustEvent", key);
    }

    public void ShowExit()
    {
        CallMethod("ShowExit");
    }

    public void SetNotificationText(string title, string longTimePass, string oneDayPass)
    {
        CallMethod("SetNotificationText", title, longTimePass, oneDayPass);
    }

    public void SetLevel(int level) 
    {
        CallMethod("SetLevel", level);
    }

    /// <summary>
    /// The Java name starts with a lower-case letter, unlike the other calls, and Java method
    /// lookup is case-sensitive.
    /// </summary>
    public void LogAchievedLevelEvent (string level)
    {
        CallMethod("logAchievedLevelEvent", level);
    }

    public void TrackEvent (string token, string coins, string time)
    {
        CallMethod("TrackEvent", token, coins, time);
    }

    public void ShowGoogleEvaluatePage ()
    {
        CallMethod("ShowGoogleEvaluatePage");
    }

    public void PushNotification ()
    {
        CallMethod("PushNotification");
    }
}
