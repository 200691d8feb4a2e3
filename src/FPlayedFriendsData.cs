/*
 * Loads the user's friends who already use the app with one FQL query, storing each friend's name,
 * first name, last name and ID in PlayedFriendsData. Errors go to the base reader, which retries
 * after its delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPlayedFriendsData : FDataReader
{
    public List<FPlayedFriendUserInfo> PlayedFriendsData = new List<FPlayedFriendUserInfo>();
    
    public FPlayedFriendsData(string facebookID) : base(facebookID)
    {
    }
    
    protected override void ReadData()
    {
        base.ReadData();
        
        FB.API("fql?q=" + Social.FormatFQLString("SELECT uid,name,first_name,last_name FROM user WHERE uid IN (SELECT uid2 FROM friend WHERE uid1=me()) AND is_app_user=1"), Facebook.HttpMethod.GET, FB_PlayedFriendCallback);
    }
    
    private void FB_PlayedFriendCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Social.LogError("Played Friends Data ERROR:" + result.Error);
            ReadDataFailed();
            return;
        }
        
        Social.Log("Played Friends Data Arrived");
        
        Dictionary<string, object> rj = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object dataarray;
        if (rj.TryGetValue("data", out dataarray))
        {
            foreach (Dictionary<string,object> friend in (List<object>)dataarray)
            {
                FPlayedFriendUserInfo newPlayedFriend = new FPlayedFriendUserInfo();
                newPlayedFriend.Name = friend["name"] as string;
                newPlayedFriend.First_Name = friend["first_name"] as string;
                newPlayedFriend.Last_Name = friend["last_name"] as string;
                // The FacebookID setter also creates this friend's FProfilePic, which fetches
                // nothing until GetPicture is called.
                newPlayedFriend.FacebookID = friend["uid"] as string;
                PlayedFriendsData.Add(newPlayedFriend);
            }
        }
        
        // Reached also when data is absent, so the reader finishes with an empty list rather than
        // retrying.
        ReadDataFinished();
    }
}
