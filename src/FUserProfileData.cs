/*
 * Reads the logged-in user's first name and gender with one Graph request through the base
 * reader's retry loop, storing whichever of those fields the reply contains.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUserProfileData : FDataReader
{
    private const int MaxFriendNum = 100;

    public string FirstName;
    public string Name;
    public string Gender;
    
    public FUserProfileData(string facebookID) : base(facebookID)
    {
    }

    protected override void ReadData()
    {
        base.ReadData();
        
        // The /me path resolves to whoever is logged in, not to the FacebookID passed to the
        // constructor.
        FB.API(Social.API_VER + "/me?fields=id,first_name,gender", Facebook.HttpMethod.GET, FB_OwnProfileCallback);
    }
    
    private void FB_OwnProfileCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Social.LogError("Profile Data ERROR:" + result.Error);
            ReadDataFailed();
            return;
        }
        
        Social.Log("Profile Data Arrived");
        
        // Keys missing from the reply leave their fields unchanged. Name is not filled here, since
        // the request does not ask for it.
        Dictionary<string, object> rj = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object firstname;
        if (rj.TryGetValue("first_name", out firstname))
        {
            FirstName = (string)firstname;
        }
   
        object gender;
        if (rj.TryGetValue("gender", out gender))
        {
            Gender = (string)gender;
        }
        
        ReadDataFinished();
    }    
}
