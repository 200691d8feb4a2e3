/*
 * Checks which ad network serves the main interstitial on each store and when it may be shown,
 * reading the network lines and Flurry events from the log. Scene.Run(150) moves time past the
 * interval between ads before any show is tried.
 */
using UnityEngine;
using Xunit;

public class InterstitialTests : SceneTest
{
    const InterstitialManager.eInterstitialIDs Main = InterstitialManager.eInterstitialIDs.Interstitial_main;

    [Fact]
    public void AndroidShowsALoadedAdMobAdOnlyOnceTheIntervalHasPassed()
    {
        Start(GameManager.DeploymentPlatform.GooglePlay);
        Scene.Run(150);
        // With interstitials disabled nothing is shown. Once they are enabled, the second of two
        // back-to-back tries is expected to be refused by the interval.
        InterstitialManager.EnableInterstitials = false;
        InterstitialManager.TryShowInterstitial(Main, "menu");
        Assert.Equal(0, Count("[AdMob] interstitial shown"));

        InterstitialManager.EnableInterstitials = true;
        InterstitialManager.TryShowInterstitial(Main, "menu");
        InterstitialManager.TryShowInterstitial(Main, "menu");
        Assert.Equal(1, Count("[AdMob] interstitial shown"));
        Assert.Equal(1, Count("Flurry Event logged: SHOWING_INTERSTITIAL_menu"));

        // ShowInterstitialImmediate shows an ad even though the interval has just restarted.
        InterstitialManager.ShowInterstitialImmediate(Main, "pause");
        Assert.Equal(2, Count("[AdMob] interstitial shown"));
        Assert.Contains("Flurry Event logged: SHOWING_INTERSTITIAL_pause", Log);
    }

    [Fact]
    public void AndroidFallsBackToAChartboostAdThatPausesTheGameUntilClosed()
    {
        // Both changes run before the first frame. The blank AdMob unit id makes its load fail,
        // leaving Chartboost to serve the ad, which pauses the game until close.
        Start(GameManager.DeploymentPlatform.GooglePlay, () =>
        {
            InterstitialManager.Instance.adMobSettings.adMobUnitID = "";
            PluginManager.Instance.androidProfile.facebook = false;
        });
        Assert.Contains("Flurry Event logged: INTERSTITIAL_LOAD_FAILED", Log);
        Assert.Equal(0, Count("[Chartboost] interstitial shown"));
        Assert.Equal(1, Time.timeScale);

        Scene.Run(150);
        InterstitialManager.TryShowInterstitial(Main, "menu");
        Assert.Equal(1, Count("[Chartboost] interstitial shown"));
        Assert.Equal(0, Time.timeScale);

        Chartboost.CBBinding.close();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void IOSShowsAnAdOnceChartboostHasCachedOne()
    {
        Start(GameManager.DeploymentPlatform.AppleAppStore);
        Assert.Contains("[Chartboost] init YOUR_CHARTBOOST_IOS_APP_ID", Log);
        Scene.Run(150);
        InterstitialManager.TryShowInterstitial(Main, "menu");
        Assert.Contains("[Chartboost] interstitial shown", Log);
        Assert.Equal(0, Time.timeScale);
        Chartboost.CBBinding.close();

        InterstitialManager.ShowMoreGames();
        Assert.Contains("[Chartboost] more apps shown", Log);
        // Pausing the application is expected to pass on to Chartboost.
        Host.ApplicationPause(true);
        Assert.True(Chartboost.CBBinding.paused);
    }
}
