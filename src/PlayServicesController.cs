/*
 * Wraps the Google Play connection and GooglePlayManager for sign-in, achievements, leaderboards
 * and scores. Initialize registers the connection, player and score listeners and starts the
 * connection. On each connect, OnPlayer_Connected loads the player, achievements and leaderboards,
 * then runs the callback stored by Connect. The achievement and leaderboard listeners are added
 * for each load request and removed in their handlers.
 */
using UnityEngine;
using System;
public class PlayServicesController {


	/// <summary>
	/// Set by Connect and run from OnPlayer_Connected on every later connect event, not only the
	/// first.
	/// </summary>
	private System.Action playerConnected_Callback;

	/// <summary>
	/// Static, so one flag covers every instance; it turns on logs and native message dialogs in
	/// the handlers.
	/// </summary>
	public static bool debugMode = false;

	public bool IsConnected
	{
		get{
			return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		}
	}
	
	public GooglePlayManager GPM
	{
		get{
			return GooglePlayManager.instance;
		}
	}
	
	
	
	
	public void Initialize()
	{


		GooglePlayConnection.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayer_Connected);
		GPM.addEventListener(GooglePlayManager.PLAYER_LOADED, OnPlayerInfo_Loaded);
		GPM.addEventListener(GooglePlayManager.SCORE_SUBMITED, OnScore_Submitted);
		
		// An existing connection sends no connect event, so the load sequence runs now. The stored
		// callback is null at this point unless Connect ran earlier.
		if( GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED ) 
			OnPlayer_Connected();
		
		GooglePlayConnection.instance.start(1);
	}


	public void Connect(System.Action connectedCallback)
	{
		// Replaces any earlier callback; only the latest one runs.
		playerConnected_Callback = connectedCallback;

		if( debugMode )
			Debug.Log("[PlayServicesController]: Connecting");

		// An already connected session sends no connect event, so the callback runs at once.
		if( GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED )
			GooglePlayConnection.instance.connect();
		else if( playerConnected_Callback != null )
			playerConnected_Callback.Invoke();
	}

	public void Disconnect()
	{
		if( debugMode )
			Debug.Log("[PlayServicesController]: Disconnecting");
		
		// When not connected, nothing happens.
		if( GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED )
			GooglePlayConnection.instance.disconnect();
	}

	
	
	//---------------------------------------
	// Achivments 
	//---------------------------------------
	
	public void LoadAchievements()
	{
		// Added before each load and removed in OnAchievements_Loaded, so repeated loads do not
		// pile up listeners once each has returned.
		GPM.addEventListener(GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievements_Loaded);
		GPM.loadAchivments();
	}
	
	public void ShowAchievementsUI()
	{
		GPM.showAchivmentsUI();
	}
	
	public void ShowLeaderboard(string leaderboardID)
	{
		GPM.showLeaderBoard(leaderboardID);
	}
	
	public void ReportAchievement(string achievementID)
	{		
		GPM.reportAchievement(achievementID);
	}

	public void IncrementAchievement(string achievementID, int value)
	{		
		GPM.incrementAchievement(achievementID, value);
	}

	public void RevealAchievement(string achievementID)
	{		
		GPM.revealAchievement(achievementID);
	}

	
	//---------------------------------------
	// Leader Boards 
	//---------------------------------------
	
	public void ShowLeaderboardsUI()
	{
		GPM.showLeaderBoardsUI();
	}
	
	
	public void LoadLeaderBoards()
	{
		GPM.addEventListener(GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoards_Loaded);
		GPM.loadLeaderBoards();
	}
	
	public void SubmitScore(string leaderboardID, int score)
	{
		GPM.submitScore(leaderboardID, score);
	}
	
	
	//---------------------------------------
	// EVENTS
	//---------------------------------------

	private void OnPlayer_Connected()
	{
		GPM.loadPlayer();
		
		LoadAchievements();
		LoadLeaderBoards();

		if( playerConnected_Callback != null )
			playerConnected_Callback.Invoke();
	}
	
	private void OnPlayerInfo_Loaded(CEvent e) 
	{
		GooglePlayResult result =  e.data as GooglePlayResult; 
		// The result affects only debug logging; nothing is stored here.
		if(result.isSuccess) {
			if( debugMode )
				Debug.Log("[PlayServicesController]: OnPlayerInfo_Loaded" + GPM.player.name);
		} else {
			if( debugMode )
				Debug.Log("[PlayServicesController]: OnPlayerInfo_Loaded error: " + result.message);
		}
	}
	
	private void OnAchievements_Loaded(CEvent e) 
	{
		// Removed first, so the handler runs once per LoadAchievements call.
		GPM.removeEventListener(GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievements_Loaded);
		
		GooglePlayResult result =  e.data as GooglePlayResult; 
		if(result.isSuccess) {
			if( debugMode )
			{
				Debug.Log("[PlayServicesController]: OnAchivmentsLoaded total Achivments: " + GPM.achievements.Count);
				// Also shows a native Android dialog, only in debug mode.
				AndroidNative.showMessage("OnAchivmentsLoaded", "Total Achivments: " + GPM.achievements.Count.ToString());
			}
		} else {

			if( debugMode )
			{
				Debug.Log("[PlayServicesController]: OnAchivmentsLoaded error: " + result.message);
				AndroidNative.showMessage("OnAchivmentsLoaded error: ", result.message);	
			}
		}
	}
	
	
	private void OnLeaderBoards_Loaded(CEvent e) 
	{
		// Removed first, so the handler runs once per LoadLeaderBoards call.
		GPM.removeEventListener(GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoards_Loaded);
		
		GooglePlayResult result =  e.data as GooglePlayResult; 
		if(result.isSuccess) 
		{
			if( debugMode )
			{
				Debug.Log("[PlayServicesController]: OnLeaderBoardsLoaded success " + result.message);
				AndroidNative.showMessage("OnLeaderBoardsLoaded", result.message);
			}
		} 
		else 
		{
			if( debugMode )
			{
				Debug.Log("[PlayServicesController]: OnLeaderBoardsLoaded error: " + result.message + " resp " + result.response );
				AndroidNative.showMessage("OnLeaderBoardsLoaded error: ", result.message);
			}
		}
	}
	
	private void OnScore_Submitted(CEvent e) 
	{
		// Success is not checked; the result is used only for debug output.
		GooglePlayResult result =  e.data as GooglePlayResult; 

		if( debugMode )
		{
			Debug.Log("[PlayServicesController]: OnScoreSubmited " + result.message);
			AndroidNative.showMessage("OnScoreSubmited", result.message);
		}
	}
	
}
