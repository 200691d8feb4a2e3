/*
 * Sends the user's outgoing Facebook actions. PostStory opens a feed post with the given name,
 * caption, description and optional link and picture. The two SendInvite overloads open an app
 * request dialog, one of them preselecting a single friend. Invite results are only logged, judged
 * by a cancelled or request key in the reply text.
 */
using UnityEngine;
using System.Collections.Generic;

public class FRequest
{
    private enum eDataStatus
    {
        Idle,
        Reading,
        Deleting
    }
    
    const float DefaultDataReadingTime = 30;
    private eDataStatus DataStatus;

    public FRequest(string facebookID)
    {
        FacebookID = facebookID;
    }

    public string FacebookID
    {
        get;
        private set;
    }
    private float DataReadingTimer;

    /// <summary>
    /// storyCallback runs after both success and failure and receives only the user's ID, so it
    /// signals completion, not outcome.
    /// </summary>
    public void PostStory(string storyName, string storyCaption, string storyDescription, string storyUrl = null, string storyPicture = null, DataArrivedCallback storyCallback = null)
    {
        FB.Feed(
            string.Empty,
            storyUrl,
            storyName, 
            storyCaption, 
            storyDescription, 
            storyPicture,
            string.Empty, 
            string.Empty, 
            string.Empty, 
            string.Empty, 
            null, 
            delegate(FBResult fbresult)
            {
                if (fbresult.Error != null)
				{
    				Social.LogError("PostStory Callback ERROR:" + FacebookID.ToString() + fbresult.Error);
				}

                if (storyCallback != null)
                    storyCallback(FacebookID);
            }
        );
    }

    public void SendInvite(string nonplayedTargetUserFacebookID)
    {
        // The user's own ID goes into the request along with the invite text and title, and the
        // single target is passed as a one-element array.
        string toIDs = FacebookID;
        FB.AppRequest(
            Social.INVITE_TEXT,
            new string[] { nonplayedTargetUserFacebookID },
            string.Empty, /*filters*/
            null,
            null,
            toIDs,
            Social.APP_TITLE, /* title */
            FB_InviteRequestCallback
        );
    }

    public void SendInvite()
    {
        string toIDs = FacebookID;
        // Null recipients mean nobody is preselected, so the user picks friends in the dialog.
        FB.AppRequest(
            Social.INVITE_TEXT,
            null,
            string.Empty, /*filters*/
            null,
            null,
            toIDs,
            Social.APP_TITLE, /* title */
            FB_InviteRequestCallback
        );
    }

    private void FB_InviteRequestCallback(FBResult result)
    {
        if (result != null)
        {
            Dictionary<string, object> rj = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            // A reply whose text is not a JSON object ends here without any log.
            if (rj == null) {
                return;
            }
            
            object value;
            if (rj.TryGetValue("cancelled", out value))
            {
                Social.LogError("Invite Request cancelled" + FacebookID + result.Error );
            }
            else if (rj.TryGetValue("request", out value))
            {
                Social.Log("Invite Request sent:" + FacebookID );
            }
        }
    }
    
    public void Update(float ellapsedTime)
    {
        if (!FB.IsLoggedIn)
            return;
    }
}
