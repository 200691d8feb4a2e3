using UnityEngine;

/// <summary>
/// Holds the level's menu.
/// </summary>
public class LevelManager : MonoBehaviour {

	public MenuController menuController;

	private static LevelManager instance;

	public static LevelManager Instance{
		get{
			return instance;
		}
	}

	void Awake ()
	{
		if( instance == null )
			instance = this;
	}
}
