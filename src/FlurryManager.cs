using UnityEngine;

/// <summary>
/// Analytics front: events are logged once Initialize has started the session.
/// </summary>
public class FlurryManager : MonoBehaviour {

	private static FlurryManager instance;
	private bool sessionStarted;

	public static FlurryManager Instance{
		get{
			return instance;
		}
	}

	void Awake ()
	{
		if( instance == null )
			instance = this;
	}

	public void Initialize()
	{
		sessionStarted = true;
		Debug.Log("[FlurryManager]: Session started");
	}

	public static void LogEvent( string eventID )
	{
		if( instance.sessionStarted )
			myUtils.DebugUtils.LogFlurryEvent( eventID );
	}
}
