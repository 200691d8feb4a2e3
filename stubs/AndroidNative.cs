// Stand-in for the Android plugin's Google Play Games, AdMob and native message parts (sign-in
// and ad services and a device: not rebuilt). Its singletons live on GameObjects, as the
// plugin's do, so they go with the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
    public CEvent(string name, object data)
    {
        this.name = name;
        this.data = data;
    }

    public string name;
    public object data;
}

/// <summary>
/// Sends each event to its listeners, which take the CEvent or nothing.
/// </summary>
public class EventDispatcher : MonoBehaviour
{
    private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    private List<Delegate> Listeners(string eventName)
    {
        if (!listeners.ContainsKey(eventName))
            listeners[eventName] = new List<Delegate>();
        return listeners[eventName];
    }

    public void addEventListener(string eventName, Action handler) { Listeners(eventName).Add(handler); }
    public void addEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Add(handler); }
    public void removeEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Remove(handler); }

    protected void dispatch(string eventName, object data = null)
    {
        foreach (Delegate handler in Listeners(eventName).ToArray())
        {
            if (handler is Action plain)
                plain();
            else
                ((Action<CEvent>)handler)(new CEvent(eventName, data));
        }
    }

    protected static T Singleton<T>(ref T current) where T : EventDispatcher, new()
    {
        if (current == null)
            current = new GameObject(typeof(T).Name).AddComponent<T>();
        return current;
    }
}

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public class GooglePlayConnection : EventDispatcher
{
    public const string PLAYER_CONNECTED = "player_connected";

    private static GooglePlayConnection current;
    private GPConnectionState connection;

    public static GooglePlayConnection instance { get { return Singleton(ref current); } }
    public static GPConnectionState state { get { return instance.connection; } }

    public void start(int clients) { connect(); }

    public void connect()
    {
        if (connection == GPConnectionState.STATE_CONNECTED)
            return;
        connection = GPConnectionState.STATE_CONNECTED;
        Debug.Log("[GooglePlayConnection] player signed in");
        dispatch(PLAYER_CONNECTED);
    }

    public void disconnect()
    {
        connection = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("[GooglePlayConnection] player signed out");
    }
}

public class GooglePlayResult
{
    public GooglePlayResult(bool isSuccess, string message)
    {
        this.isSuccess = isSuccess;
        this.message = message;
        response = isSuccess ? 0 : 1;
    }

    public bool isSuccess;
    public string message;
    public int response;
}

public class GooglePlayerTemplate
{
    public string name;
}

public enum GPAchievementState
{
    HIDDEN,
    REVEALED,
    UNLOCKED
}

public class GPAchievement
{
    public string id;
    public GPAchievementState state;
    public int currentSteps;
}

public class GooglePlayManager : EventDispatcher
{
    public const string PLAYER_LOADED = "player_loaded";
    public const string SCORE_SUBMITED = "score_submited";
    public const string ACHIEVEMENTS_LOADED = "achievements_loaded";
    public const string LEADERBOARDS_LOADED = "leaderboards_loaded";

    private static GooglePlayManager current;
    public static GooglePlayManager instance { get { return Singleton(ref current); } }

    public GooglePlayerTemplate player;
    public List<GPAchievement> achievements = new List<GPAchievement>();
    public Dictionary<string, int> scores = new Dictionary<string, int>();

    // Loads and submissions need the player signed in.
    private GooglePlayResult Result()
    {
        bool signedIn = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
        return new GooglePlayResult(signedIn, signedIn ? "SUCCESS" : "SIGN_IN_REQUIRED");
    }

    private GPAchievement Achievement(string id)
    {
        GPAchievement achievement = achievements.Find(a => a.id == id);
        if (achievement == null)
            achievements.Add(achievement = new GPAchievement { id = id });
        return achievement;
    }

    public void loadPlayer()
    {
        GooglePlayResult result = Result();
        if (result.isSuccess)
            player = new GooglePlayerTemplate { name = Environment.UserName };
        dispatch(PLAYER_LOADED, result);
    }

    public void loadAchivments() { dispatch(ACHIEVEMENTS_LOADED, Result()); }
    public void loadLeaderBoards() { dispatch(LEADERBOARDS_LOADED, Result()); }

    public void reportAchievement(string id) { Achievement(id).state = GPAchievementState.UNLOCKED; }
    public void incrementAchievement(string id, int steps) { Achievement(id).currentSteps += steps; }

    public void revealAchievement(string id)
    {
        GPAchievement achievement = Achievement(id);
        if (achievement.state == GPAchievementState.HIDDEN)
            achievement.state = GPAchievementState.REVEALED;
    }

    public void submitScore(string leaderboardID, int score)
    {
        GooglePlayResult result = Result();
        if (result.isSuccess)
            scores[leaderboardID] = score;
        dispatch(SCORE_SUBMITED, result);
    }

    public void showAchivmentsUI() { Debug.Log("[GooglePlayManager] achievements screen: " + achievements.Count + " achievements"); }
    public void showLeaderBoardsUI() { Debug.Log("[GooglePlayManager] leaderboards screen"); }
    public void showLeaderBoard(string leaderboardID) { Debug.Log("[GooglePlayManager] leaderboard screen: " + leaderboardID); }
}

public static class AndroidNative
{
    public static void showMessage(string title, string message) { Debug.Log("[AndroidNative] message: " + title + " " + message); }
}

public class AndroidAdMobController : EventDispatcher
{
    public const string ON_INTERSTITIAL_AD_OPENED_EVENT = "interstitial_opened";
    public const string ON_INTERSTITIAL_AD_FAILED_LOADING_EVENT = "interstitial_failed_loading";
    public const string ON_INTERSTITIAL_AD_LOADED_EVENT = "interstitial_loaded";

    private static AndroidAdMobController current;
    public static AndroidAdMobController instance { get { return Singleton(ref current); } }

    private string interstitialUnitID;

    public void Init(string adUnitID) { Debug.Log("[AdMob] init " + adUnitID); }
    public void SetInterstisialsUnitID(string unitID) { interstitialUnitID = unitID; }
    public void AddTestDevice(string deviceID) { Debug.Log("[AdMob] test device " + deviceID); }

    public void LoadInterstitialAd()
    {
        dispatch(string.IsNullOrEmpty(interstitialUnitID) ? ON_INTERSTITIAL_AD_FAILED_LOADING_EVENT : ON_INTERSTITIAL_AD_LOADED_EVENT);
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("[AdMob] interstitial shown: " + interstitialUnitID);
        dispatch(ON_INTERSTITIAL_AD_OPENED_EVENT);
    }
}
