/*
 * Keeps the user's score for this app. UpdateScore stores a new score locally and posts it to the
 * scores endpoint, while the inherited read loop fetches the user's scores and keeps the highest
 * one belonging to this app ID. Write failures are only logged, whereas read failures go back to
 * the base reader for a retry.
 */
using UnityEngine;
using System.Collections.Generic;

public class FScoreData : FDataReader
{
    public int PlayerScore;
    public Dictionary<string, int> PlayedFriendsScore = new Dictionary<string, int>();
    
    public FScoreData(string facebookID) : base(facebookID)
    {
    }

    public void UpdateScore(int newScore)
    {
        // Set before the post, so PlayerScore shows the new value even if the write later fails;
        // nothing reverts it.
        PlayerScore = newScore;
        
        //Publish score to facebook
        string query = Social.API_VER + "me/scores";
        Dictionary<string,string> formData = new Dictionary<string, string>(){ {"score", PlayerScore.ToString()}, };
        FB.API(query, Facebook.HttpMethod.POST, FB_MeWriteScoreCallback, formData);   
    }
    
    private void FB_MeWriteScoreCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Social.LogError("FB_MeWriteScoreCallback ERROR:" + result.Error);
            return;
        }

        Social.Log("Played Write Score Data Success!!");
    }

    protected override void ReadData()
    {
        base.ReadData();
        FB.API("me/scores?fields=score,application.id", Facebook.HttpMethod.GET, FB_MeReadScoreCallback);              
    }
    
    private void FB_MeReadScoreCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Social.LogError("FB_MeReadScoreCallback ERROR:" + result.Error);
            ReadDataFailed();
            return;
        }
        
        Social.Log("Played Score Data Arrived");
        
        // Reset first so the result is the maximum over this reply alone. For example, entries
        // scoring 50 under another app and 120 and 80 under APP_ID leave PlayerScore at 120.
        PlayerScore = 0;
        Dictionary<string, object> rj = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object dataarray;
        if (rj.TryGetValue("data", out dataarray))
        {
            foreach (Dictionary<string, object> scoreEntry in (List<object>)dataarray)
            {  
                object application;
                if (scoreEntry.TryGetValue("application", out application))
                {
                    Dictionary<string, object> app = application as Dictionary<string, object>;
                    object appID = app["id"];
                    // Only entries whose application id is this app's ID count.
                    if (appID.ToString() == Social.APP_ID)
                    {
                        object score;
                        if (scoreEntry.TryGetValue("score", out score) && score != null)
                        {
                            // A null or empty score leaves the running maximum untouched.
                            if (score.ToString().Length > 0)
                            {
                                int highScore = int.Parse(score.ToString());
                                PlayerScore = Mathf.Max(PlayerScore, highScore);
                            }
                        }
                    }
                }
            }
        }
        
        ReadDataFinished();
    }
}
