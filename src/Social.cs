using UnityEngine;

/// <summary>
/// App-wide Facebook settings as constants, shared by the social code.
/// </summary>
public static class Social {
	//const Key
	public const string RC4KEY = "YOUR_RC4_KEY";
	
	//Basic Information (required)
	public const string API_VER = "/v2.0/";

	public const string APP_ID = "YOUR_FACEBOOK_APP_ID";
	public const string APP_SECRET = ""; //Not used in this library. It would be a bad idea to have a secret that could possibly be exposed to the public. Try to use server side secret, and handle server side process if you absolutely need to implement secret.

	public const string APP_NAMESPACE = "escapewizard";
	public const string APP_PERMISSIONS = "publish_actions,user_firends,user_games_activity,friends_games_activity";
	public const string APP_TITLE = "Escape Wizard";

	//Extra options
	public const string APP_ACCESS_TOKEN = APP_ID+"|"; //this is used for writing/publishing process.
	public const string INVITE_TEXT = "Come play this great game!";

	//Debugging
	public static object LogError (object message){
		Debug.LogError(message);
		return message;
	}

	public static object Log (object message){
		Debug.Log(message);
		return message;
	}

	//Utility
	public static string FormatFQLString(string request){
		// Spaces become plus signs so the query fits in a URL.
		return request.Replace(' ','+');
	}
}
