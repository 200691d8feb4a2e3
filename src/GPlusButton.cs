using UnityEngine;

/// <summary>
/// The menu's G+ button; Refresh shows whether the player is signed in to Google Play Games.
/// </summary>
public class GPlusButton : MonoBehaviour {

	public bool signedIn;

	public void Refresh()
	{
		signedIn = SocialGameController.Instance.PlayServices.IsConnected;
		Debug.Log("[GPlusButton]: signed in: " + signedIn);
	}
}
