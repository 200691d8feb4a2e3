using System;
using UnityEngine;

/// <summary>
/// The game's scene as Unity holds it: its objects, their components and inspector values.
/// </summary>
public static class Scene
{
    // Unity sets a component's inspector values before it wakes.
    static T Add<T>(string name, Action<T> inspector = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        if (inspector != null)
            inspector(component);
        gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// Loads the scene on the device of the given store.
    /// </summary>
    public static void Build(GameManager.DeploymentPlatform store)
    {
        Application.platform = store == GameManager.DeploymentPlatform.GooglePlay ? RuntimePlatform.Android
            : store == GameManager.DeploymentPlatform.AppleAppStore ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WebGLPlayer;

        Add<GameManager>("GameManager", game => { game.platform = store; game.debugMode = true; });
        Add<PluginManager>("PluginManager", plugins =>
        {
            plugins.androidProfile = new PluginManager.PluginActivation { flurry = true, facebook = true, nativeDialog = true, quitButton = true, interstitials = true, socialGame = true };
            plugins.iOSProfile = new PluginManager.PluginActivation { flurry = true, facebook = true, nativeDialog = true, interstitials = true };
            plugins.desktopProfile = new PluginManager.PluginActivation { facebook = true };
        });
        Add<SoundManager>("SoundManager");
        Add<FlurryManager>("FlurryManager");
        Add<SocialManager>("SocialManager", social => social.AutoLogin = true);
        Add<InterstitialManager>("InterstitialManager", ads =>
        {
            ads.primaryService = InterstitialManager.eAdService.AdMob;
            ads.secondaryService = InterstitialManager.eAdService.Chartboost;
            ads.adMobSettings.adMobUnitID = "YOUR_ADMOB_UNIT_ID";
            ads.adMobSettings.testDevices = new string[0];
            ads.chartboostSettings.appID_Android = "YOUR_CHARTBOOST_APP_ID";
            ads.chartboostSettings.appSignature_Android = "YOUR_CHARTBOOST_APP_SIGNATURE";
            ads.chartboostSettings.appID_iOS = "YOUR_CHARTBOOST_IOS_APP_ID";
            ads.chartboostSettings.appSignature_iOS = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
        });
        Add<SocialGameController>("SocialGameController");
        Add<NativeDialogManager>("NativeDialogManager");
        GPlusButton gPlus = Add<GPlusButton>("GPlusButton");
        MenuController menu = Add<MenuController>("Menu", m => m.gPlus = gPlus);
        Add<LevelManager>("LevelManager", level => level.menuController = menu);
    }

    /// <summary>
    /// Runs frames at 30 a second for the given seconds of real time.
    /// </summary>
    public static void Run(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
            Host.Frame(1f / 30);
    }
}
