/*
 * Turns level, tutorial, lives and purchase moments into GameAnalytics events. Level start, fail
 * and complete become progression events, and most other moments become design events whose IDs
 * are colon-separated parts built with the World and Level helpers. Completed purchases become a
 * business event, and purchase errors become error events. No state is kept, so each call sends
 * its events at once and calls can come in any order.
 */
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// Turns the game's level, lives, tutorial and purchase moments into analytics events.
/// </summary>
public class AnalyticsManager : Singleton<AnalyticsManager>
{
    public class IAPReceiptData
    {
        public string AndroidReceipt;
        public string AndroidSignature;
    }

    /// <summary>
    /// Builds the world part of an ID, e.g. World(3) gives "World_3".
    /// </summary>
    static string World(int world)
    {
        return "World_" + world;
    }

    /// <summary>
    /// Builds the level part of an ID, e.g. Level(12) gives "Level_12".
    /// </summary>
    static string Level(int level)
    {
        return "Level_" + level;
    }

    #region Levels
    public void LevelStart(int world, int level)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, World(world), Level(level));
    }

    public void LevelFail(int world, int level, int deathCount, float timeTaken)
    {
        // The death count is sent as the progression event's score.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, World(world), Level(level), deathCount);
        // For world 2, level 5 the ID is "Level:Fail:Time:World_2:Level_5", with the seconds as
        // its value.
        GameAnalytics.NewDesignEvent("Level:Fail:Time:" + World(world) + ":" + Level(level), timeTaken);
    }

    public void LevelCompleted(int world, int level, int stars, int jumps, int collectables, int deathCount, float timeTaken)
    {
        // The star count is the score; each design event below carries one statistic under the
        // same world and level parts.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, World(world), Level(level), stars);
        GameAnalytics.NewDesignEvent("Level:Complete:Jumps:" + World(world) + ":" + Level(level), jumps);
        GameAnalytics.NewDesignEvent("Level:Complete:Collectables:" + World(world) + ":" + Level(level), collectables);
        GameAnalytics.NewDesignEvent("Level:Complete:Deaths:" + World(world) + ":" + Level(level), deathCount);
        GameAnalytics.NewDesignEvent("Level:Complete:Time:" + World(world) + ":" + Level(level), timeTaken);
    }

    public void LevelFirstComplete(int world, int level)
    {
        // The value is 1, so summing the event counts how many times it happened.
        GameAnalytics.NewDesignEvent("Level:FirstComplete:" + World(world) + ":" + Level(level), 1);
    }

    public void LevelRetry(int world, int level)
    {
        GameAnalytics.NewDesignEvent("Level:Retry:" + World(world) + ":" + Level(level), 1);
    }

    /// <summary>
    /// Sends no progression event, only the two design events with deaths and time.
    /// </summary>
    public void LevelGiveUp(int world, int level, int deathCount, float timeTaken)
    {
        GameAnalytics.NewDesignEvent("Level:GiveUp:Deaths:" + World(world) + ":" + Level(level), deathCount);
        GameAnalytics.NewDesignEvent("Level:GiveUp:Time:" + World(world) + ":" + Level(level), timeTaken);
    }
    #endregion

    #region Lives
    public void LevelLifeUsed(int amount, string reason)
    {
        // The reason becomes the last part of the ID, so each reason is tallied on its own.
        GameAnalytics.NewDesignEvent("Lives:Used:" + reason, amount);
    }

    public void LifeGained(int amount, string reason)
    {
        GameAnalytics.NewDesignEvent("Lives:Gained:" + reason, amount);
    }

    /// <summary>
    /// Sends the lives used in the session as one total under a fixed ID.
    /// </summary>
    public void LivesUsedSession(int amount)
    {
        GameAnalytics.NewDesignEvent("Lives:UsedSession", amount);
    }
    #endregion

    #region Tutorial
    public void TutorialStart(int world, int level)
    {
        // The value is 1, so summing the event counts how many tutorials started.
        GameAnalytics.NewDesignEvent("Tutorial:Start:" + World(world) + ":" + Level(level), 1);
    }

    public void TutorialFail(int world, int level, int deathCount)
    {
        GameAnalytics.NewDesignEvent("Tutorial:Fail:" + World(world) + ":" + Level(level), deathCount);
    }

    public void TutorialRestart(int world, int level)
    {
        GameAnalytics.NewDesignEvent("Tutorial:Restart:" + World(world) + ":" + Level(level), 1);
    }

    public void TutorialCompleted(int world, int level, float timeTaken)
    {
        GameAnalytics.NewDesignEvent("Tutorial:Complete:" + World(world) + ":" + Level(level), timeTaken);
    }
    #endregion

    #region Purchases
    public void IAPPurchaseBegun(string productId, string storeLocation)
    {
        GameAnalytics.NewDesignEvent("IAP:Begun:" + storeLocation + ":" + productId, 1);
    }

    public void IAPPurchaseComplete(string productId, string currencyCode, decimal price, string itemType, string storeLocation, IAPReceiptData receipt)
    {
        // The price goes in cents and the cast truncates, so 0.99 gives 99 and 1.999 gives 199.
        GameAnalytics.NewBusinessEvent(currencyCode, (int)(price * 100), itemType, productId, storeLocation);
    }

    public void IAPPurchaseCancelled(string productId)
    {
        GameAnalytics.NewDesignEvent("IAP:Cancelled:" + productId, 1);
    }

    public void IAPPurchaseError(string productId, string error)
    {
        // The message reads "IAP <productId>: <error>" at Error severity.
        GameAnalytics.NewErrorEvent(GAErrorSeverity.Error, "IAP " + productId + ": " + error);
    }

    public void IAPPurchaseCoins(int amount, string productId)
    {
        // The coin amount is the value, under an ID that ends with the product ID.
        GameAnalytics.NewDesignEvent("IAP:Coins:" + productId, amount);
    }

    public void LogError(GAErrorSeverity severity, string message)
    {
        // Passes the caller's severity and message straight through.
        GameAnalytics.NewErrorEvent(severity, message);
    }
    #endregion
}
