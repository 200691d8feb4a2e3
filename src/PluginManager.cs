/*
 * Picks one of three Inspector-set feature profiles based on deployment platform and starts only
 * the plugins that profile enables. Initialize stores the chosen profile in the static
 * activeProfile, where other code can read it, then calls the singleton managers for sound,
 * analytics, ads, social and dialogs. Awake keeps the first instance as Instance.
 */
using UnityEngine;

public class PluginManager : MonoBehaviour {
    [System.Serializable]
    public class PluginActivation
    {
        public bool flurry;
        public bool facebook;
        public bool nativeDialog;
        /// <summary>
        /// Controls the menu quit button rather than a plugin.
        /// </summary>
        public bool quitButton;
        public bool interstitials;
        public bool socialGame;
    }

    private static PluginManager instance = null;
    public static PluginManager Instance { get { return instance; } }

    public string androidPublicKey;

    public PluginActivation androidProfile = new PluginActivation();
    public PluginActivation iOSProfile = new PluginActivation();
    public PluginActivation desktopProfile = new PluginActivation();

    public static PluginActivation activeProfile;
	
	void Awake () 
	{
		if( instance == null ) 
			instance = this;	
	}
	
	public void Initialize( GameManager.DeploymentPlatform platform )
    {

        // Any other platform value leaves activeProfile as an earlier call set it.
        switch( platform )
        {
            case GameManager.DeploymentPlatform.GooglePlay:
                activeProfile = androidProfile;
                break;

            case GameManager.DeploymentPlatform.AppleAppStore:
                activeProfile = iOSProfile;
                break;

            case GameManager.DeploymentPlatform.Web:
                activeProfile = desktopProfile;
                break;	
        }

        SoundManager.SetIgnoreLevelLoad(true);

        if( activeProfile.flurry )
            FlurryManager.Instance.Initialize();

        // Applied on every platform, whatever else the profile enables.
        LevelManager.Instance.menuController.quitBtnEnabled = activeProfile.quitButton;

        if( activeProfile.interstitials )
        {
            InterstitialManager.Instance.Init();
        }

        if( activeProfile.flurry )
            FlurryManager.Instance.Initialize();

        if( activeProfile.facebook )
            SocialManager.Instance.InitFacebookSDK();

        if( activeProfile.socialGame )
        {
            SocialGameController.Instance.Initialize();
            // Refreshes the menu's social button after the social controller starts.
            LevelManager.Instance.menuController.gPlus.Refresh();
        }

        if( activeProfile.nativeDialog )
            NativeDialogManager.Instance.Initialize();

    }


}
