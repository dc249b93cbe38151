// G2–G4: lives, currency and the store, through the managers the boot scene makes.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks lives, currency and the store through the managers that the boot scene creates. Each test
/// starts from a save written beforehand or from a fresh one. The wait timer is read back from the
/// save after pause and quit, since those two events write it.
/// </summary>
public class AcrossGameTests : GameTest
{
    static LivesManager Lives { get { return LivesManager.instance; } }

    [Fact]
    public void LivesComeFromTheSaveAndComeBackAfterEachWaitCountingTheTimeClosed()
    {
        // Worked: closed for 25 minutes against a 600 s wait gives a life at 10 and at 20 minutes,
        // so 15 becomes 17 with 300 s left. Hence no life at 299 s and one at 300 s.
        Start("World Map", save => { save.currentLives = 15; save.currentWaitLifeTime = 600; save.savedExitTime = DateTime.Now.AddMinutes(-25); });
        Assert.Equal(17, Lives.currentLives);
        Assert.Equal(17, Save.currentLives);

        Run(299f);
        Assert.Equal(17, Lives.currentLives);
        Run(1f);
        Assert.Equal(18, Lives.currentLives);
        Assert.Contains("[GameAnalytics] design Lives:Gained:timer = 1", Logs);

        Run(10f);
        // The 18th life restarted the 600 s wait, so pause 10 s later writes 590, and quitting 5 s
        // after that writes 585.
        EngineHost.SendApplicationPause(true);
        Assert.Equal(590, Save.currentWaitLifeTime);
        Run(5f);
        EngineHost.SendApplicationQuit();
        SaveManager.instance.Load();
        Assert.Equal(585, Save.currentWaitLifeTime);
        Assert.True(DateTime.Now - Save.savedExitTime < TimeSpan.FromSeconds(5));

        // No life is granted for an ad until a network reachability is set.
        Lives.AddLivesWithAd(1);
        Assert.Equal(18, Save.currentLives);
        EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Lives.AddLivesWithAd(1);
        Assert.Equal(19, Save.currentLives);
        Assert.Contains("[GameAnalytics] design Lives:Gained:ad = 1", Logs);

        Click("Add Heart Button");
        Assert.Equal(20, Save.currentLives);
        Assert.Equal(20, Lives.currentLives);
        Assert.Equal("20", Find("Heart Num").GetComponent<Text>().text);

        int restarts = 0;
        // Expects the ad check to pass after four to eight restarts and to fail again on the very
        // next check.
        while (!Lives.CanViewAdAfterRestarts())
        {
            Lives.AddRestartCount();
            restarts++;
        }
        Assert.InRange(restarts, 4, 8);
        Assert.False(Lives.CanViewAdAfterRestarts());
    }

    [Fact]
    public void CurrencyManagerAddsAndSubtractsOnTheSavedCurrency()
    {
        Start("World Map");
        // From a fresh save of 200 collectables: 200 + 5 - 10 = 195, while coins and stars both
        // end at 2.
        CurrencyManager.instance.AddCurrency(new Currency(5, 3, 2));
        CurrencyManager.instance.SubtractCurrency(new Currency(10, 1, 0));
        SaveManager.instance.Load();
        Assert.Equal(195, Save.currency.collectables);
        Assert.Equal(2, Save.currency.coins);
        Assert.Equal(2, Save.currency.stars);
    }

    [Fact]
    public void APurchaseIsAnsweredUnpaidAndOnlyACompletedOneGrants100Collectables()
    {
        Start("World Map");
        Click("Store Button");
        Assert.Contains("[GameAnalytics] design IAP:Begun:World Map:purchase_coins_100 = 1", Logs);
        Assert.Contains("[GameAnalytics] error Error: IAP purchase_coins_100: PaymentDeclined", Logs);
        Assert.Equal(200, Save.currency.collectables);

        PurchaseManager store = UnityEngine.Object.FindObjectOfType<PurchaseManager>();
        Product coins = new Product(new ProductDefinition(PurchaseManager.PRODUCT_ID_BUY100COINS, ProductType.Consumable));
        // The button's purchase was declined. Only a completed purchase passed straight to
        // ProcessPurchase adds the 100, taking 200 to 300.
        Assert.Equal(PurchaseProcessingResult.Complete, store.ProcessPurchase(new PurchaseEventArgs(coins)));
        Assert.Equal(300, Save.currency.collectables);
        Assert.Contains("[GameAnalytics] business CoinPack:purchase_coins_100 99 USD at World Map", Logs);

        Click("Restore Purchases Button");
        Assert.Contains("No IAP restore action available for this platform.", Logs);
        // Restore is refused with a log on the default platform and runs, reporting false, only as
        // an iPhone player.
        EngineHost.Platform = RuntimePlatform.IPhonePlayer;
        Click("Restore Purchases Button");
        Assert.Contains("restore purchase result: False", Logs);
    }
}
