using System;

/// <summary>
/// Bridge to the phone's GDT ad SDK. Each callback, which may be null, gets whether the ad was
/// closed, or for a reward ad watched to the end.
/// </summary>
public class AndroidManager : Singleton<AndroidManager>
{
    public void showGDTRewardAd(Action<bool> callBack)
    {
        bool pRet = AdSdk.Show("GDT reward ad");
        callBack?.Invoke(pRet);
    }

    public void showGDTInterstitialFullScreenAD(Action<bool> callBack)
    {
        bool pRet = AdSdk.Show("GDT full screen interstitial ad");
        callBack?.Invoke(pRet);
    }

    public void closeGDTNativeAd()
    {
        AdSdk.Close("GDT native ad");
    }
}
