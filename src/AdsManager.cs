using UnityEngine;
using Heyzap;

/// <summary>
/// Shows the rewarded video and interstitial ads when the ad network has one.
/// </summary>
public class AdsManager : SingletonSerialized<AdsManager>
{
    public bool IsInternetConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void ShowVideoAds()
    {
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
        }
    }

    public void ShowInterstial()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
    }
}
