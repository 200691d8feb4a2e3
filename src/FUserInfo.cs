/*
 * Groups everything the app tracks for one Facebook user, building the profile, picture, request,
 * score and friend-list objects with the same ID. Update passes the frame's elapsed time to the
 * readers. Since each reader starts idle with a zero timer, the first Update after construction
 * sends all their requests at once.
 */
using UnityEngine;

public class FUserInfo
{
    public FUserInfo(string facebookID)
    {
        FacebookID = facebookID;
        ProfileData = new FUserProfileData(FacebookID);
        ProfilePicture = new FProfilePic(FacebookID);
        ProfileRequest = new FRequest(FacebookID);
        ProfileScoreData = new FScoreData(FacebookID);
        PlayedFriends = new FPlayedFriendsData(FacebookID);
        NonPlayedFriends = new FNonPlayedFriendsData(FacebookID);
    }
    
    public string FacebookID
    {
        get;
        private set;
    }

    public FUserProfileData ProfileData;
    public FScoreData ProfileScoreData;
    public FProfilePic ProfilePicture;

    public FRequest ProfileRequest;

    public FPlayedFriendsData PlayedFriends;
    public FNonPlayedFriendsData NonPlayedFriends;
    
    /// <summary>
    /// ProfilePicture gets no tick because it fetches only when GetPicture is called.
    /// </summary>
    internal void Update()
    {
        float elapsedTime = Time.deltaTime;
        ProfileData.Update(elapsedTime);
        ProfileRequest.Update(elapsedTime);
        ProfileScoreData.Update(elapsedTime);
        PlayedFriends.Update(elapsedTime);
        NonPlayedFriends.Update(elapsedTime);
    }
	
	/// <summary>
	/// Clears the callbacks of the profile reader and both friend readers and the picture's
	/// waiters. Requests already sent still complete into these objects, just without notifying
	/// anyone.
	/// </summary>
	public void Invalidate()
	{
        ProfileData.DataCallback = null;
        PlayedFriends.DataCallback = null;
        NonPlayedFriends.DataCallback = null;
        ProfilePicture.Clear();
	}
}

[System.Serializable]
public class FPlayedFriendUserInfo
{
    public string Name;
    public string First_Name;
    public string Last_Name;
    private string _FacebookID;
    
    public string FacebookID
    {
        get
        {
            return _FacebookID;
        }
        // Each assignment replaces the friend's FProfilePic, dropping any picture it had cached.
        set
        {
            _FacebookID = value;
            ProfilePicture = new FProfilePic(_FacebookID);
        }
        
    }

    public FProfilePic ProfilePicture;
}

public class FNonPlayedFriendUserInfo
{
    public string Name;
    private string _FacebookID;
    
    public string FacebookID
    {
        get
        {
            return _FacebookID;
        }
        set
        {
            _FacebookID = value;
            ProfilePicture = new FProfilePic(_FacebookID);
        }

    }
    
    public FProfilePic ProfilePicture;
}
