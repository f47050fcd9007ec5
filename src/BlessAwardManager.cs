using System;

/// <summary>
/// Reward ads through the phone's other ad SDK. The callback, which may be null, gets whether the
/// ad was watched to the end.
/// </summary>
public class BlessAwardManager : Singleton<BlessAwardManager>
{
    public void ShowRewardAd(Action<bool> callBack)
    {
        bool pRet = AdSdk.Show("reward ad");
        callBack?.Invoke(pRet);
    }
}
