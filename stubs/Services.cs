// Stand-ins for the plug-ins and services that cannot be had here: the MasterAudio sound device,
// Google Analytics, the CnControls input, the minimap marker, the ExtensityMethodLibrary namespace and
// the publisher's ad and billing SDK (ZallalinSDK). Sounds and events are only logged; billing answers
// unpaid unless a test's own call says otherwise.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound(string soundName)
    {
        Debug.Log("MasterAudio plays " + soundName);
    }
}

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics event " + eventCategory + ": " + eventAction + " [" + eventLabel + "] " + value);
    }
}

/// <summary>A minimap marker.</summary>
public class MiniMapPoint : MonoBehaviour
{
}

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnUnityVideoAdCompleted()
    {
    }
}

public class ZallalinSDK
{
    private static ZallalinSDK sdk;

    private bool payNextBill;

    /// <summary>Whether a reward video is ready; a test may say not.</summary>
    public bool videoReady = true;

    public bool interstitialAdsOn = true;

    public bool bannerAdsOn = true;

    public static ZallalinSDK Instance()
    {
        if (sdk == null)
        {
            sdk = new ZallalinSDK();
        }
        return sdk;
    }

    /// <summary>For a test's own call only: the next bill is paid.</summary>
    public void PayNextBillForTest()
    {
        payNextBill = true;
    }

    public void BillItem(ZallalinComponent component, string key)
    {
        Debug.Log("Billing " + key + (payNextBill ? ": paid" : ": unpaid"));
        if (payNextBill)
        {
            payNextBill = false;
            component.BuySucceeded();
        }
    }

    public bool IsRewardUnityVideoAdReady()
    {
        return videoReady;
    }

    public void WatchRewardUnityVideoAd(ZallalinComponent component)
    {
        if (videoReady)
        {
            component.OnUnityVideoAdCompleted();
        }
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialAdsOn = false;
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        bannerAdsOn = false;
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}

namespace ExtensityMethodLibrary.Extensions
{
    internal static class ExtensityMethods
    {
    }
}
