using UnityEngine;

/// <summary>
/// Front for the platform's native dialogs.
/// </summary>
public class NativeDialogManager : MonoBehaviour {

	private static NativeDialogManager instance;

	public static NativeDialogManager Instance{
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
		Debug.Log("[NativeDialogManager]: Initialized");
	}
}
