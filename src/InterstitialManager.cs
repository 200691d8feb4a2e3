/*
 * Shows full-screen interstitial ads on Android and iOS through AdMob and Chartboost, limited to
 * one per interval. Init subscribes to Chartboost events and starts each configured network
 * loading an ad. The network callbacks then set the isInterstitialLoaded flags in the settings
 * objects. Callers use the static TryShowInterstitial, which checks the global switch and the time
 * since the last show, or ShowInterstitialImmediate, which skips both checks. Both route to
 * ShowInterstitial, which picks a network by platform and readiness and records the show time. The
 * static entry points go through the instance that Awake stores.
 */
using System;
using UnityEngine;
public class InterstitialManager : MonoBehaviour
{



	/// <summary>
	/// Global switch read by IsInterstitialReady; when false, TryShowInterstitial shows nothing,
	/// but ShowInterstitialImmediate still shows.
	/// </summary>
	public static bool EnableInterstitials = true;

		
	/// <summary>
	/// Per-platform Chartboost credentials set in the Inspector; InitChartBoost uses the iOS pair
	/// on iPhone and the Android pair on every other platform.
	/// </summary>
	[Serializable]
	public class ChartboostSettings {
		
		public string appID_Android;
		public string appSignature_Android;
		public string appID_iOS;
		public string appSignature_iOS;
		
		/// <summary>
		/// Runtime state: set true by the cached event, and set false on a load failure or when an
		/// ad is shown.
		/// </summary>
		[HideInInspector]
		public bool isInterstitialLoaded;
	}
	
	[Serializable]
	public class AdMobSettings{
		/// <summary>
		/// Used both for the AdMob controller's Init and as the interstitial unit ID.
		/// </summary>
		public string adMobUnitID;
		/// <summary>
		/// Each entry is passed to AddTestDevice at the end of InitAdMob, after the first load
		/// request has already been made.
		/// </summary>
		public string[] testDevices;
		
		/// <summary>
		/// Set by OnAdMobInterstitial_Loaded and cleared on a load failure or when an ad opens;
		/// CheckAdMobInterstitial_Ready reads it.
		/// </summary>
		[HideInInspector]
		public bool isInterstitialLoaded;
	}
	
	public enum eAdService{
		AdMob,
		Chartboost,
	}
	/// <summary>
	/// The ID only appears in debug logs; the networks are always called with a null location.
	/// </summary>
	public enum eInterstitialIDs{
		Interstitial_main,		
	}
	
	/// <summary>
	/// On Android, AdMob is tried first only when it is the primary service. A service in either
	/// slot counts as available for the Init and fallback checks.
	/// </summary>
	public eAdService primaryService;
	public eAdService secondaryService;
	
	public AdMobSettings adMobSettings = new AdMobSettings();
	public ChartboostSettings chartboostSettings = new ChartboostSettings();	
	
	/// <summary>
	/// Minimum seconds of real time between interstitials shown through TryShowInterstitial; the
	/// default of 150 means two and a half minutes.
	/// </summary>
	public float interstitialFrequency = 150f;
	
	/// <summary>
	/// Skips the interval check only while GameManager is also in debug mode.
	/// </summary>
	public bool ignoreTimeout;
	
	/// <summary>
	/// Overwritten from GameManager in Init.
	/// </summary>
	[HideInInspector] public bool debugMode = true;
	
	
	/// <summary>
	/// Seconds since startup at the last show. It starts at 0, so with the default interval the
	/// first TryShowInterstitial succeeds only once 150 s have passed since launch.
	/// </summary>
	private static float lastInterstitialTime;
	private static eInterstitialIDs lastInterstitialID;
		
	
	private static InterstitialManager instance;
	/// <summary>
	/// Static, so it is shared by all instances; OnEnable and OnDisable change subscriptions only
	/// after Init has set it.
	/// </summary>
	private static bool isEnabled = false; 	
	private bool isImpressionShown;
	
	public static InterstitialManager Instance{
		get{
			return instance;
		}
	}
	
	public bool IsAdMobAvailable
	{
		get{
			return ( primaryService == eAdService.AdMob || secondaryService == eAdService.AdMob );
		}
	}
	
	public bool IsChartBoostAvailable
	{
		get{
			bool cBavailable = ( primaryService == eAdService.Chartboost || secondaryService == eAdService.Chartboost );
			// Logs on every read, including during Init, shows and enable or disable.
			Debug.Log("ChartboostAvailable: " + cBavailable);
			return cBavailable;
			
		}
	}
	
	
	
	
	// Awake function from Unity's MonoBehavior
	void Awake ()
	{
		// Keeps the first instance; later instances leave the static reference unchanged.
		if( instance == null )
		{
			instance = this;
		}
	}
	
	
	// Update is called once per frame
	public void Update () {
		if( Application.platform == RuntimePlatform.Android )
		{


		}
	}
	

	
	public void Init()
	{
		// OnEnable ran before the first Init, while isEnabled was still false.
		if( !isEnabled )
			SubscribeEvents();
		isEnabled = true;
		// Replaces the hidden Inspector default with the game-wide setting.
		debugMode = GameManager.Instance.debugMode;

		switch(Application.platform)
		{
			case RuntimePlatform.Android: 
				InitAndroid();
				break;
			
			case RuntimePlatform.IPhonePlayer: 
				InitIOS();
				break;
			
			default:
				Debug.Log("[InterstitialManager]: Unsupported platform, not initing.");
				break;
		}
	}
	
	private void InitAndroid()
	{
		if( IsChartBoostAvailable )
			InitChartBoost();
		
		if( IsAdMobAvailable )
			InitAdMob();
	}
	
	/// <summary>
	/// iOS starts Chartboost only; AdMob goes through the Android controller and is not set up
	/// here.
	/// </summary>
	private void InitIOS()
	{
		if( IsChartBoostAvailable )
			InitChartBoost();
	}
	
	
	private void InitAdMob()
	{
		AndroidAdMobController.instance.Init( adMobSettings.adMobUnitID );
		AndroidAdMobController.instance.addEventListener( AndroidAdMobController.ON_INTERSTITIAL_AD_OPENED_EVENT, OnAdMobOpened );
		AndroidAdMobController.instance.addEventListener( AndroidAdMobController.ON_INTERSTITIAL_AD_FAILED_LOADING_EVENT, OnAdMobInterstitial_FailedToLoad );
		AndroidAdMobController.instance.addEventListener( AndroidAdMobController.ON_INTERSTITIAL_AD_LOADED_EVENT, OnAdMobInterstitial_Loaded );
		
		AndroidAdMobController.instance.SetInterstisialsUnitID( adMobSettings.adMobUnitID );
		// Requests the first ad now; OnAdMobInterstitial_Loaded later sets the ready flag.
		AndroidAdMobController.instance.LoadInterstitialAd();

		foreach( string id in adMobSettings.testDevices )
			AndroidAdMobController.instance.AddTestDevice( id );
		
	}
	
	
		
	private void InitChartBoost()
	{
		// Each platform passes its own app ID and signature.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
			Chartboost.CBBinding.init( chartboostSettings.appID_iOS, chartboostSettings.appSignature_iOS );
		else
			Chartboost.CBBinding.init( chartboostSettings.appID_Android, chartboostSettings.appSignature_Android );
		
		// Pre-caches an interstitial and the more-apps page; the cached event is what sets
		// isInterstitialLoaded.
		Chartboost.CBBinding.cacheInterstitial( null );
		Chartboost.CBBinding.cacheMoreApps();

		Debug.Log("Chartboost caching");
	}


	
	//event subscription
	private void SubscribeEvents()
	{
		// Chartboost events are static. Each subscription here must be matched by
		// UnsubscribeEvents, or a handler added twice would run twice.
		if( IsChartBoostAvailable )
		{  
			Chartboost.CBManager.didFailToLoadInterstitialEvent += OnChartboostInterstitial_FailedToLoad;
			Chartboost.CBManager.didFailToLoadMoreAppsEvent    += OnChartboostMoreApps_FailedToLoad;
			
			Chartboost.CBManager.didCacheInterstitialEvent     += OnChartboostInterstitialEvent_Cached;
			Chartboost.CBManager.didCacheMoreAppsEvent         += OnChartboostMoreApps_Cached;
			Chartboost.CBManager.didShowInterstitialEvent      += OnChartboostInterstitial_Shown;
			Chartboost.CBManager.didCloseInterstitialEvent 	   += OnChartboostInterstitial_Closed;
		}		
	}
	
	//event unsubscription
	private void UnsubscribeEvents() 
	{ 
		if( IsChartBoostAvailable )
		{  
			Chartboost.CBManager.didFailToLoadInterstitialEvent -= OnChartboostInterstitial_FailedToLoad;
			Chartboost.CBManager.didFailToLoadMoreAppsEvent -= OnChartboostMoreApps_FailedToLoad;
			
			Chartboost.CBManager.didCacheInterstitialEvent -= OnChartboostInterstitialEvent_Cached;
			Chartboost.CBManager.didCacheMoreAppsEvent -= OnChartboostMoreApps_Cached;
			Chartboost.CBManager.didShowInterstitialEvent -= OnChartboostInterstitial_Shown;
			Chartboost.CBManager.didCloseInterstitialEvent -= OnChartboostInterstitial_Closed;
		}
	}
	
	#region Interstitial API
	
	/// <summary>
	/// On Android, Chartboost is shown whenever AdMob is not chosen, without checking its cached
	/// flag. On iOS, Chartboost is shown only once it is cached. The show time is recorded only
	/// when a show call is made, so a skipped show leaves the interval running.
	/// </summary>
	public void ShowInterstitial(eInterstitialIDs ID)
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			// Checking readiness also starts a new AdMob load when no ad is ready, so a later call
			// may succeed.
			if( primaryService == eAdService.AdMob && CheckAdMobInterstitial_Ready() ) 
			{
				ShowAdMobInterstitial( ID );
				lastInterstitialTime = Time.realtimeSinceStartup;
			}
			else if( IsChartBoostAvailable ) 
			{
				ShowChartboostInterstitial( ID );
				lastInterstitialTime = Time.realtimeSinceStartup;
			}
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( IsChartBoostAvailable && CheckChartboostInterstitial_Ready() )
			{
				ShowChartboostInterstitial( ID );
				lastInterstitialTime = Time.realtimeSinceStartup;
			}
		}
	}
	
	public static void TryShowInterstitial( eInterstitialIDs ID, string location )
	{
		if (!IsInterstitialReady())
			return;
		
		FlurryManager.LogEvent( "SHOWING_INTERSTITIAL_" + location );
		// Uses the instance stored by Awake.
		instance.ShowInterstitial(ID);
		
		if( Instance.debugMode )
			Debug.Log("Showing interstitial: " + ID + " at " + location); 
	}
	
	public static void ShowInterstitialImmediate( eInterstitialIDs ID, string location )
	{
		// Skips the switch and interval checks, but ShowInterstitial still records the time, which
		// delays the next TryShowInterstitial.
		FlurryManager.LogEvent( "SHOWING_INTERSTITIAL_" + location ); 
		instance.ShowInterstitial(ID);
	}
	
	
	
	//check is interstitial ready
	private static bool IsInterstitialReady()
	{
		if( EnableInterstitials == false )
			return false;
		
		// Both flags are needed; ignoreTimeout alone has no effect when GameManager debug mode is
		// off.
		if( Instance.ignoreTimeout && GameManager.Instance.debugMode )
			return true;
		
		// Example: last show at 100 s, now 240 s, interval 150 gives 140 < 150, so not ready; at
		// 250 s it is ready.
		return ( Time.realtimeSinceStartup - lastInterstitialTime >= Instance.interstitialFrequency );
	}
	
	#endregion	
	
	
	#region AdMob methods
	/// <summary>
	/// Returns the loaded flag, and as a side effect starts a new load when no ad is loaded.
	/// </summary>
	private static bool CheckAdMobInterstitial_Ready()
	{
		if( Instance.adMobSettings.isInterstitialLoaded )
			return true;
		
		AndroidAdMobController.instance.LoadInterstitialAd();
		return false;
	}
	
	private static void ShowAdMobInterstitial( eInterstitialIDs ID )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: showing admob with ID " + ID);
		
		// Shows an ad, then requests the next one. If either call throws, the error is logged and
		// Chartboost is shown instead when configured; the caller still records the show time.
		try
		{
			AndroidAdMobController.instance.ShowInterstitialAd();
			AndroidAdMobController.instance.LoadInterstitialAd();
		}
		catch(Exception ex)
		{
			Debug.LogError( ex.Message );

			if( instance.IsChartBoostAvailable )
				ShowChartboostInterstitial( ID );
		}
	}	
	
	#endregion
	
	#region ChartBoost methods
	private static bool CheckChartboostInterstitial_Ready()
	{
		if( Instance.chartboostSettings.isInterstitialLoaded )
			return true;
		
		// Requests a cache so a later check can succeed.
		Chartboost.CBBinding.cacheInterstitial( null );
		return false;
	}
	
	private static void ShowChartboostInterstitial( eInterstitialIDs ID )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: ChartBoost show with ID " + ID);
		
		// Re-caches right after showing so the next interstitial can be ready.
		Chartboost.CBBinding.showInterstitial( null );
		Chartboost.CBBinding.cacheInterstitial( null );
	}
	
	#endregion
	
	//show more games window
	public static void ShowMoreGames()
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: Showing more apps");
		
		// Skips the switch and interval checks used for interstitials.
		Chartboost.CBBinding.showMoreApps();
	}
	
	
	private void OnApplicationPause( bool paused )
	{
		// Forwards application pause and resume to Chartboost.
		Chartboost.CBBinding.pause( paused );
	}
	
	private void OnEnable()
	{
		// Acts only after Init has run; before that, Init does the first subscription.
		if( isEnabled && IsChartBoostAvailable )
			SubscribeEvents();
	}
	
	private void OnDisable()
	{
		if ( isEnabled && IsChartBoostAvailable )
			UnsubscribeEvents();
	}
	
	#region AdMob network events
	private void OnAdMobInterstitial_Loaded(){
		if( debugMode ) Debug.Log("[InterstitialManager]: OnAdMobInterstitial_Loaded");
		adMobSettings.isInterstitialLoaded = true;
	}
	
	private void OnAdMobInterstitial_FailedToLoad()
	{
		if( debugMode ) Debug.Log("[InterstitialManager]: OnAdMobFailedToLoad");
		
		// The flag is cleared, so the next Android show falls through to Chartboost if it is
		// available.
		adMobSettings.isInterstitialLoaded = false;
		FlurryManager.LogEvent( "INTERSTITIAL_LOAD_FAILED" );
		
		// A failed AdMob load has Chartboost cache an ad, which the next show falls back to.
		if( IsChartBoostAvailable )
			Chartboost.CBBinding.cacheInterstitial( null );
	}
	
	
	private void OnAdMobOpened()
	{
		if( debugMode ) Debug.Log("[InterstitialManager]: AdMobOpened");
		// An opened ad is used up, so the flag stays false until the next loaded event;
		// ShowAdMobInterstitial has already requested the next ad.
		adMobSettings.isInterstitialLoaded = false;
		
	}
	#endregion
	

	#region ChartBoost network events
	
	private void OnChartboostInterstitial_FailedToLoad( string id, Chartboost.CBManager.CBImpressionError error )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnFailedToLoadInterstitial, ID " + id);
		
		// Also cleared here, so the iOS check re-requests a cache on the next show.
		chartboostSettings.isInterstitialLoaded = false;
		FlurryManager.LogEvent( "INTERSTITIAL_LOAD_FAILED" );
	}
	
	
	private void OnChartboostMoreApps_FailedToLoad( Chartboost.CBManager.CBImpressionError error )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnFailedToLoadMoreApps");
	}
	
	
	private void OnChartboostInterstitialEvent_Cached( string id ) 
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnChartboostInterstitialEvent_Cached, id " + id);
		
		chartboostSettings.isInterstitialLoaded = true;
	}
	
	private void OnChartboostMoreApps_Cached() 
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnChartboostMoreApps_Cached");	
	}
	
	private void OnChartboostInterstitial_Shown( string id )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnChartboostInterstitial_Shown, id " + id);
		
		chartboostSettings.isInterstitialLoaded = false;

		// Freezes game time and pauses the game while the ad is up; the closed handler calls
		// Pause(false) through GameManager.
		Time.timeScale = 0f;
		GameManager.Instance.Pause(true);
	}
	
	private void OnChartboostInterstitial_Closed( string id )
	{
		if( Instance.debugMode )
			Debug.Log("[InterstitialManager]: OnChartboostInterstitial_Closed, id " + id);
	
		GameManager.Instance.Pause(false);
	}
	
	#endregion
	
	
}
