using UnityEngine;

/// <summary>
/// The level's menu: whether its quit button is on, and its G+ button.
/// </summary>
public class MenuController : MonoBehaviour {

	public bool quitBtnEnabled;
	public GPlusButton gPlus;
}
