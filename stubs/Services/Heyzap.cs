// Stand-in for the Heyzap ad network: no ad is ever available, and Show only logs.
using UnityEngine;

namespace Heyzap
{
    public static class HZVideoAd
    {
        public static bool IsAvailable() { return false; }
        public static void Show() { Debug.Log("[Heyzap stand-in] video ad requested; none shown"); }
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable() { return false; }
        public static void Show() { Debug.Log("[Heyzap stand-in] interstitial ad requested; none shown"); }
    }
}
