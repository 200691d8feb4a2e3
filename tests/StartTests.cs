/*
 * Starts GooglePlay and then Web in one test to check each store's profile. GooglePlay brings up
 * Flurry, the quit button, AdMob, Facebook login, Play Games and native dialogs. Web drops the
 * quit button and Play Games and starts no further Flurry session or AdMob load.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void EachStoreStartsWhatItsProfileSays()
    {
        Start(GameManager.DeploymentPlatform.GooglePlay);
        Assert.Contains("[FlurryManager]: Session started", Log);
        Assert.True(LevelManager.Instance.menuController.quitBtnEnabled);
        Assert.Contains("[InterstitialManager]: OnAdMobInterstitial_Loaded", Log);
        Assert.Contains("Logged in. ID: 1001", Log);
        Assert.True(LevelManager.Instance.menuController.gPlus.signedIn);
        Assert.Contains("[NativeDialogManager]: Initialized", Log);
        int flurryStarts = Count("Session started");

        // Unloading keeps the captured log, so the second start's lines are counted on top of the
        // first's.
        Host.Unload();
        Start(GameManager.DeploymentPlatform.Web);
        Assert.False(LevelManager.Instance.menuController.quitBtnEnabled);
        Assert.Null(SocialGameController.Instance.PlayServices);
        Assert.Equal(flurryStarts, Count("Session started"));
        Assert.Equal(1, Count("OnAdMobInterstitial_Loaded"));
        Assert.Equal(2, Count("Logged in. ID: 1001"));
    }
}
