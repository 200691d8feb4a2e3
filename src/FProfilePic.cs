/*
 * Fetches and caches one user's 128 by 128 profile picture and lets any number of callers wait on
 * a single request. GetPicture returns the cached texture, or queues the caller's callback and
 * starts a fetch when none is running. The response handler retries failed requests, then notifies
 * and clears every queued callback with the texture, or with null once the attempts run out.
 */
using UnityEngine;

using System.Collections.Generic;

public class FProfilePic
{
    public Texture ProfilePic;
    /// <summary>
    /// -1 means no fetch started and 0 that the last one gave up, so either starts a new fetch; a
    /// value above 0 marks a fetch as running, so later calls only queue callbacks.
    /// </summary>
    private int ProfilePicTryCounter = -1;
    /// <summary>
    /// A HashSet, so registering the same delegate twice while a fetch runs still calls it only
    /// once.
    /// </summary>
    private HashSet<ProfilePictureArrivedCallback> ProfilePictureArrivedCallbacks = new HashSet<ProfilePictureArrivedCallback>();
    
    public FProfilePic(string facebookID)
    {
        FacebookID = facebookID;
    }
    
    public string FacebookID
    {
        get;
        private set;
    }

    public Texture GetPicture(ProfilePictureArrivedCallback pictureArrivedCB = null)
    {
        if (ProfilePic != null)
        {
            return ProfilePic;
        }
        
        if (pictureArrivedCB != null)
            ProfilePictureArrivedCallbacks.Add(pictureArrivedCB);
        
        if (ProfilePicTryCounter <= 0)
        {
            // Three attempts in all: errors take the counter from 3 to 2 and then to 1 with a
            // retry each, and the third error leaves 0 and reports null.
            ProfilePicTryCounter = 3;
            FB.API(SocialManager.GetPictureURL(FacebookID, 128, 128), Facebook.HttpMethod.GET, FB_ProfilePicCallback);
        }
        
        return null;
    }

    /// <summary>
    /// Only forgets the waiting callbacks. A running fetch still stores its texture for later
    /// calls.
    /// </summary>
    public void Clear()
    {
        ProfilePictureArrivedCallbacks.Clear();
    }
    
    private void FB_ProfilePicCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Social.LogError("Profile Pic ERROR:" + FacebookID.ToString() + result.Error);
            
            ProfilePicTryCounter -= 1;
            if (ProfilePicTryCounter > 0)
                FB.API(SocialManager.GetPictureURL(FacebookID, 128, 128), Facebook.HttpMethod.GET, FB_ProfilePicCallback);
            else if (ProfilePictureArrivedCallbacks.Count > 0)
            {
                foreach (ProfilePictureArrivedCallback callback in ProfilePictureArrivedCallbacks)
                {
                    callback(FacebookID, null);
                }
                ProfilePictureArrivedCallbacks.Clear();
            }
            return;
        }
        
        Social.Log("Profile Pic Arrived:" + FacebookID.ToString());
        ProfilePic = result.Texture;  
        if (ProfilePictureArrivedCallbacks.Count > 0)
        {
            foreach (ProfilePictureArrivedCallback callback in ProfilePictureArrivedCallbacks)
            {
                callback(FacebookID, ProfilePic);
            }
            ProfilePictureArrivedCallbacks.Clear();
        }
    }
}
