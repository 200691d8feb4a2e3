using UnityEngine;

/// <summary>
/// The game's start: hands its store to PluginManager; pauses and resumes the game.
/// </summary>
public class GameManager : MonoBehaviour {

	public enum DeploymentPlatform
	{
		GooglePlay,
		AppleAppStore,
		Web
	}

	public DeploymentPlatform platform;
	public bool debugMode;

	private static GameManager instance;

	public static GameManager Instance{
		get{
			return instance;
		}
	}

	void Awake ()
	{
		if( instance == null )
			instance = this;
	}

	void Start ()
	{
		PluginManager.Instance.Initialize( platform );
	}

	public void Pause( bool paused )
	{
		Time.timeScale = paused ? 0f : 1f;
	}
}
