/*
 * Scene component that owns the Facebook session. InitFacebookSDK starts the SDK, which then
 * reuses an existing login or, with AutoLogin, asks the user to log in. Each success builds the
 * current user's FUserInfo and raises onLoginFinished. Update ticks that FUserInfo every frame,
 * and LogOut invalidates and drops it.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    public bool AutoLogin;
    public string LoginToken;

    public FUserInfo UserInfo;
    public float SyncTimeout;
		
	private static SocialManager instance;
	
	public static SocialManager Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // The first instance to wake becomes Instance; later ones stay active but are never
        // returned.
        if (instance == null)
        {
            instance = this;
        }
    }
	
    private void Update()
	{
        if (UserInfo != null)
            UserInfo.Update();
	}
	
    public void InitFacebookSDK()
	{
		Social.Log("InitFacebook Called...");
		FB.Init(FB_OnInit, FB_OnHideUnity);
	}
	
	private void FB_OnInit()
	{
		Social.Log("FB_OnInit");
		if (FB.IsLoggedIn)
		{
			Social.Log("Already logged in");
			InitAfterLogin();
		}
		else if (AutoLogin)
		{
			Social.Log("Calling AutoLogin");
			Login();
		}
	}
	
	public void Login()
	{
		Social.Log("Trying Facebook Login()");
        FB.Login("publish_actions,user_friends,user_games_activity,friends_games_activity", FB_LoginCallback);	
	}
	
	public void LogOut()
	{
		Social.Log("Trying Facebook Logout()");
		FB.Logout();
        if (UserInfo != null)
            UserInfo.Invalidate();
        UserInfo = null;
	}

    public event System.Action<bool> onLoginFinished;

    private void FB_LoginCallback(FBResult result)
	{
        if (result.Error != null)
        {
            Social.LogError("Login ERROR:" + result.Error);
        }
        
		// The outcome follows FB.IsLoggedIn rather than the error, which is only logged.
		if (FB.IsLoggedIn)
		{
			InitAfterLogin();
		}
		else
		{
            if (onLoginFinished != null)
                onLoginFinished(false);
			Social.LogError("User NOT Logged in!!");
		}
	}

    private void InitAfterLogin()
    {
        // A repeat login with the same ID keeps the existing FUserInfo and its loaded data and
        // only raises the event.
        if (UserInfo != null && UserInfo.FacebookID == FB.UserId)
        {
            if (onLoginFinished != null)
                onLoginFinished(FB.IsLoggedIn);

            return;
        }
        
        Social.Log("Logged in. ID: " + FB.UserId);
        UserInfo = new FUserInfo(FB.UserId);

        if (onLoginFinished != null)
            onLoginFinished(FB.IsLoggedIn);

    }
    
	private void FB_OnHideUnity(bool isGameShown)
	{
		Social.Log("FB_OnHideUnity");
		// A timeScale of 0 makes Time.deltaTime 0, which also freezes the readers' retry timers
		// while the game is hidden. Showing the game restores normal speed and re-enables this
		// component.
		if (!isGameShown)
		{
            Time.timeScale = 0;
       	}
		else
		{
            Time.timeScale = 1;
            enabled = true;
		}
	}
	
		
    /// <summary>
    /// For example, ID 42 at 128 by 128 gives /42/picture?g&amp;width=128&amp;height=128. Without
    /// width, height and type the URL has no query string.
    /// </summary>
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : string.Empty;
        query +=       height != null ? "&height=" + height.ToString() : string.Empty;
        query +=       type != null ? "&type=" + type :  string.Empty;
        if (query != string.Empty)
            url += ("?g" + query);
        
        return url;
    }
}
