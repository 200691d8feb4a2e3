/*
 * Loads the user's friends who are not app users with one FQL query and fills NonPlayedFriendsData
 * with each one's name and ID. Retries are left to the base reader.
 */
using UnityEngine;
using System.Collections.Generic;

public class FNonPlayedFriendsData : FDataReader
{
    public List<FNonPlayedFriendUserInfo> NonPlayedFriendsData = new List<FNonPlayedFriendUserInfo>();
    
    public FNonPlayedFriendsData(string facebookID) : base(facebookID)
    {
    }

    protected override void ReadData()
    {
        base.ReadData();
        FB.API( "fql?q=" + Social.FormatFQLString("SELECT uid,name FROM user WHERE uid IN (SELECT uid2 FROM friend WHERE uid1=me()) AND is_app_user=0"), Facebook.HttpMethod.GET, FB_NonPlayedFriendCallback);
    }
    
    private void FB_NonPlayedFriendCallback(FBResult result)
    {
        // A failed response adds nothing, so the base retry after its delay cannot leave partial
        // or duplicate entries.
        if (result.Error != null)
        {
            Social.LogError("NON Played Friends Data ERROR:" + result.Error);
            ReadDataFailed();
            return;
        }
        
        Social.Log("NON Played Friends Data Arrived");
        
        Dictionary<string, object> rj = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object friendsData;
        // A reply without a data key still finishes, leaving the list empty. Each as string cast
        // leaves its field null when the value is not a string.
        if (rj.TryGetValue("data", out friendsData))
        {
            foreach (Dictionary<string,object> friend in (List<object>)friendsData)
            {
                FNonPlayedFriendUserInfo newNonPlayedFriend = new FNonPlayedFriendUserInfo();
                newNonPlayedFriend.Name = friend["name"] as string;
                newNonPlayedFriend.FacebookID = friend["uid"] as string;

                NonPlayedFriendsData.Add(newNonPlayedFriend);
            }
        }
        
        ReadDataFinished();
    }
}
