// Stand-in for the GameAnalytics service: logs each event and sends nothing.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }

    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    /// <summary>
    /// Each method here only logs through Debug.Log, while the real SDK sends its events to the
    /// GameAnalytics service.
    /// </summary>
    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score = 0)
        {
            Debug.Log("[GameAnalytics] progression " + status + " " + progression01 + ":" + progression02 + " score " + score);
        }

        public static void NewDesignEvent(string eventName, float value)
        {
            Debug.Log("[GameAnalytics] design " + eventName + " = " + value);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Debug.Log("[GameAnalytics] business " + itemType + ":" + itemId + " " + amount + " " + currency + " at " + cartType);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            Debug.Log("[GameAnalytics] error " + severity + ": " + message);
        }
    }
}
