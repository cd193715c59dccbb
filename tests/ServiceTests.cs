using System.IO;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void TapPointsQueryAndSpendGoThroughTheOffersService()
    {
        TapjoyUtils tapjoy = new GameObject("Tapjoy").AddComponent<TapjoyUtils>();
        tapjoy.Initialise();
        tapjoy.QueryTapPoints();
        Assert.Equal(0, tapjoy.UpdateQueryTapPoints());
        tapjoy.SpendTapPoints(5);
        Assert.Equal(-999, tapjoy.UpdateQueryTapPoints());
        tapjoy.SpendTapPoints();
        Assert.Equal(0, tapjoy.UpdateQueryTapPoints());
    }

    [Fact]
    public void PurchaseIsLeftUnpaidAndQuittingStopsBilling()
    {
        IABAndroid.serviceRunning = false;
        IABAndroid.requestedProducts.Clear();
        IABAndroid.purchasedProducts.Clear();
        AndroidInAppBillingUtils.InitialiseIAB("PUBLIC_KEY");
        AndroidInAppBillingUtils.PurchaseIABProduct("fpro");
        Assert.Equal(new[] { "fpro" }, IABAndroid.requestedProducts);
        Assert.Empty(IABAndroid.purchasedProducts);
        Assert.True(IABAndroid.serviceRunning);

        // The splash asks for the menus after 2.4 s (72 frames).
        host.Run(new StringReader("scene splash\nframes 100"));
        Assert.Contains("LoadLevel(1)", output.ToString());
        Assert.False(IABAndroid.serviceRunning);
    }

    [Fact]
    public void SplashStartsOneAnalyticsSession()
    {
        int before = com.flurry.android.FlurryAgent.sessionCount;
        Do("scene splash\nframes 30");
        Assert.Equal(before + 1, com.flurry.android.FlurryAgent.sessionCount);
    }

    [Fact]
    public void OnADeviceTheGameHidesTheAdBannerAtStartAndWhenAnAdLoads()
    {
        MobclixAndroid.hideBanner(false);
        Do("device\nscene game");
        Assert.True(MobclixAndroid.bannerHidden);
        MobclixAndroid.hideBanner(false);
        MobclixAndroidManager.adDidLoad();
        Assert.True(MobclixAndroid.bannerHidden);
    }

    [Fact]
    public void InTheEditorTheGameLeavesTheAdBannerAlone()
    {
        MobclixAndroid.hideBanner(false);
        Do("scene game");
        MobclixAndroidManager.adDidLoad();
        Assert.False(MobclixAndroid.bannerHidden);
    }
}
