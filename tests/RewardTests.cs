/*
 * The daily wheel, rewarded ads and the shop are each checked through the coins and controls the
 * host prints, mostly in separate processes. The last test instead boots the game inside the test
 * process, where it can approve a purchase itself.
 */
using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

public class RewardTests
{
    [Fact]
    public void DailyWheelPaysOncePerSpinAndWaitsADay()
    {
        string data = Play.NewData();
        // The arrow is disabled while the wheel spins and enabled again after a 40-second wait.
        // Only the first reward touched counts: 5,000 plus 500 gives 5,500, and the later
        // Reward1000 touch leaves GSL.coins at 5500.
        string output = Play.Host(data, "wheelObj.SetActive true|spinBtn.interactable|tap 300 400|Wheel.SpinNow|Arrow.enabled|wait 40|Arrow.enabled"
            + "|touch Reward500 Arrow|show|touch Reward1000 Arrow|GSL.coins|wait 3|notifObj.activeSelf");
        Play.Shows(output,
            "spinBtn.interactable = True",
            "Arrow.enabled = False",
            "Arrow.enabled = True",
            "rewardTxt: 500",
            "coinTxt: 5,500",
            "coinTxtinBetMenu: 5,500",
            "GSL.coins = 5500",
            "notifObj.activeSelf = False");
        // The seconds depend on how long the run takes, so only the hours and minutes are fixed.
        Assert.Matches("timeLeftTxt: Next Free Turn: 23h : 59m : [0-9]{2}s", output);

        // In a new run on the same day, the spin button stays disabled and no coins are added.
        string again = Play.Host(data, "wheelObj.SetActive true|wait 0.1|spinBtn.interactable|GSL.coins");
        Play.Shows(again,
            "spinBtn.interactable = False",
            "GSL.coins = 5500");
    }

    [Fact]
    public void RewardedAdsGiveGoldAndAFreeSpin()
    {
        // The freeGold ad adds 500 coins to the starting 5,000. After the wheel is spent, the
        // spinner ad re-enables the spin button and hides the countdown, and the two lines must
        // print one after the other.
        string output = Play.Host(Play.NewData(), "Ads.ShowRewardedVideo freeGold|coinTxt.text|wheelObj.SetActive true|tap 300 400|Wheel.SpinNow|wait 0.1|spinBtn.interactable"
            + "|Ads.SetTempObj Wheel|Ads.ShowRewardedVideo spinner|wait 0.1|spinBtn.interactable|timeLeftTxt.enabled");
        Play.Shows(output,
            "coinTxt.text = 5,500",
            "spinBtn.interactable = True\ntimeLeftTxt.enabled = False");
    }

    [Fact]
    public void ShopAnswersUnpaid()
    {
        // SetCoin 1000 leaves the balance at 5000. Three of the four buy commands print
        // PaymentDeclined and one prints BuyProductID: FAIL.
        string output = Play.Host(Play.NewData(), "Shop.SetCoin 1000|Shop.BuyConsumable coins_1000|GSL.coins|Shop.BuyConsumable coins_9|Shop.BuyNonConsumable|Shop.BuySubscription|Shop.RestorePurchases");
        Play.Shows(output,
            "OnInitialized: PASS",
            "OnPurchaseFailed: FAIL. Product: 'coins_1000', PurchaseFailureReason: PaymentDeclined",
            "GSL.coins = 5000",
            "BuyProductID: FAIL");
        Assert.Equal(3, Regex.Matches(output, "PaymentDeclined").Count);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", output);
    }

    // The one job in the test's own process: only a test's own call lets a purchase through.
    [Fact]
    public void PaidPurchaseAddsTheCoins()
    {
        // These mirror the variables Play.Host gives a child process, here set on the test process
        // itself.
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Play.NewData());
        System.Environment.SetEnvironmentVariable("IMAGES_URL", "file:///no-portraits/");
        Host.Boot();
        Host.Run("Shop.SetCoin 1000");
        // Without this approval the purchase is declined, as in ShopAnswersUnpaid.
        UnityPurchasing.ApproveNextPurchase();
        Host.Run("Shop.BuyConsumable coins_5000");
        // The starting 5,000 plus 1,000 gives 6,000, and the menu shows it with a thousands
        // separator.
        Assert.Equal(6000, GSL.gsl.coins);
        Assert.Equal("6,000", MainMenuScript.instance.coinTxt.text);
    }
}
