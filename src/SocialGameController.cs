using UnityEngine;

/// <summary>
/// Owner of the Google Play Games controller; the game reaches it through PlayServices.
/// </summary>
public class SocialGameController : MonoBehaviour {

	private static SocialGameController instance;

	public static SocialGameController Instance{
		get{
			return instance;
		}
	}

	public PlayServicesController PlayServices { get; private set; }

	void Awake ()
	{
		if( instance == null )
			instance = this;
	}

	public void Initialize()
	{
		PlayServicesController.debugMode = GameManager.Instance.debugMode;
		PlayServices = new PlayServicesController();
		PlayServices.Initialize();
	}
}
