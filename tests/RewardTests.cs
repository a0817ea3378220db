using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

public class RewardTests
{
    [Fact]
    public void DailyWheelPaysOncePerSpinAndWaitsADay()
    {
        string data = Play.NewData();
        string output = Play.Host(data, "wheelObj.SetActive true|spinBtn.interactable|tap 300 400|Wheel.SpinNow|Arrow.enabled|wait 40|Arrow.enabled"
            + "|touch Reward500 Arrow|show|touch Reward1000 Arrow|GSL.coins|wait 3|notifObj.activeSelf");
        Assert.Contains("spinBtn.interactable = True", output);
        Assert.Contains("Arrow.enabled = False", output);
        Assert.Contains("Arrow.enabled = True", output);
        Assert.Contains("rewardTxt: 500", output);
        Assert.Contains("coinTxt: 5,500", output);
        Assert.Contains("coinTxtinBetMenu: 5,500", output);
        Assert.Matches("timeLeftTxt: Next Free Turn: 23h : 59m : [0-9]{2}s", output);
        Assert.Contains("GSL.coins = 5500", output);
        Assert.Contains("notifObj.activeSelf = False", output);

        string again = Play.Host(data, "wheelObj.SetActive true|wait 0.1|spinBtn.interactable|GSL.coins");
        Assert.Contains("spinBtn.interactable = False", again);
        Assert.Contains("GSL.coins = 5500", again);
    }

    [Fact]
    public void RewardedAdsGiveGoldAndAFreeSpin()
    {
        string output = Play.Host(Play.NewData(), "Ads.ShowRewardedVideo freeGold|coinTxt.text|wheelObj.SetActive true|tap 300 400|Wheel.SpinNow|wait 0.1|spinBtn.interactable"
            + "|Ads.SetTempObj Wheel|Ads.ShowRewardedVideo spinner|wait 0.1|spinBtn.interactable|timeLeftTxt.enabled");
        Assert.Contains("coinTxt.text = 5,500", output);
        Assert.Contains("spinBtn.interactable = True\ntimeLeftTxt.enabled = False", output);
    }

    [Fact]
    public void ShopAnswersUnpaid()
    {
        string output = Play.Host(Play.NewData(), "Shop.SetCoin 1000|Shop.BuyConsumable coins_1000|GSL.coins|Shop.BuyConsumable coins_9|Shop.BuyNonConsumable|Shop.BuySubscription|Shop.RestorePurchases");
        Assert.Contains("OnInitialized: PASS", output);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'coins_1000', PurchaseFailureReason: PaymentDeclined", output);
        Assert.Contains("GSL.coins = 5000", output);
        Assert.Contains("BuyProductID: FAIL", output);
        Assert.Equal(3, Regex.Matches(output, "PaymentDeclined").Count);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", output);
    }

    // The one job in the test's own process: only a test's own call lets a purchase through.
    [Fact]
    public void PaidPurchaseAddsTheCoins()
    {
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Play.NewData());
        System.Environment.SetEnvironmentVariable("IMAGES_URL", "file:///no-portraits/");
        Host.Boot();
        Host.Run("Shop.SetCoin 1000");
        UnityPurchasing.ApproveNextPurchase();
        Host.Run("Shop.BuyConsumable coins_5000");
        Assert.Equal(6000, GSL.gsl.coins);
        Assert.Equal("6,000", MainMenuScript.instance.coinTxt.text);
    }
}
