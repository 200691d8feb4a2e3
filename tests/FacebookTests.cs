/*
 * Drives the Facebook layer through a scene built for the Web store. FB.Data is loaded from the
 * sample file by the SceneTest constructor, and a test can change it by adding errors or answers
 * before Start. Each test then advances the scene with Host.Frame or Scene.Run. It checks the user
 * object, the callbacks it collected, FB.Data.sent and the printed text counted through Log and
 * Count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
    /// <summary>
    /// The same Graph path is the key for an injected error and, prefixed with GET, the text
    /// counted in the log. A change to the request the game builds must be made here too.
    /// </summary>
    const string PictureQuery = "/1001/picture?g&width=128&height=128";

    /// <summary>
    /// Read anew on each use, because LogOut is expected to leave UserInfo null.
    /// </summary>
    FUserInfo User { get { return SocialManager.Instance.UserInfo; } }

    [Fact]
    public void SignInPausesUnderTheDialogThenLogsInAndOut()
    {
        // Collects each result passed to onLoginFinished in order, so both the first success and
        // the later failure can be checked.
        List<bool> finished = new List<bool>();
        Scene.Build(GameManager.DeploymentPlatform.Web);
        SocialManager.Instance.onLoginFinished += finished.Add;

        // The first 0.1 s frame is expected to find the game paused under the login dialog. The
        // second should find time resumed and one successful login reported.
        Host.Frame(0.1f);
        Assert.Equal(0, Time.timeScale);
        Host.Frame(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { true }, finished);
        Assert.Equal("1001", User.FacebookID);

        SocialManager.Instance.LogOut();
        Assert.False(FB.IsLoggedIn);
        Assert.Null(User);

        // Clearing the sample user makes the next Login fail, which should reach the handler as
        // false and print the error line.
        FB.Data.user = null;
        SocialManager.Instance.Login();
        Scene.Run(0.1f);
        Assert.Equal(new[] { true, false }, finished);
        Assert.Contains("Login ERROR:no user to log in", Log);
    }

    [Fact]
    public void OwnProfileIsReadAgainFiveSecondsAfterAFailure()
    {
        const string query = "/v2.0//me?fields=id,first_name,gender";
        // Failing the profile query before the game starts makes the first read fail, and removing
        // the error afterwards lets the retry succeed.
        FB.Data.errors[query] = "timeout";
        List<string> arrived = new List<string>();
        Start(GameManager.DeploymentPlatform.Web);
        User.ProfileData.DataCallback = arrived.Add;
        Assert.Contains("Profile Data ERROR:timeout", Log);

        FB.Data.errors.Remove(query);
        // 3.5 s must be too early for the retry and the following second enough, which pins the
        // five-second wait between these two checks.
        Scene.Run(3.5f);
        Assert.Null(User.ProfileData.FirstName);
        Scene.Run(1);
        Assert.Equal("Ada", User.ProfileData.FirstName);
        Assert.Equal("female", User.ProfileData.Gender);
        Assert.Equal(new[] { "1001" }, arrived);
    }

    [Fact]
    public void ScoreIsPublishedAndTheBestOfThisAppsEntriesRead()
    {
        // Gives the score post a success reply, which the game is expected to log.
        FB.Data.answers["/v2.0/me/scores"] = "{\"success\":true}";
        Start(GameManager.DeploymentPlatform.Web);
        // 300 is expected as the best of this app's entries in the sample data.
        Assert.Equal(300, User.ProfileScoreData.PlayerScore);

        User.ProfileScoreData.UpdateScore(450);
        Scene.Run(0.1f);
        // The first request sent carries the new score as a string.
        Assert.Equal("450", FB.Data.sent[0]["score"]);
        Assert.Contains("Played Write Score Data Success!!", Log);
    }

    [Fact]
    public void ProfilePictureIsFetchedOnceCachedAndEveryWaiterAnswered()
    {
        Dictionary<string, Texture> answered = new Dictionary<string, Texture>();
        Start(GameManager.DeploymentPlatform.Web);
        // Both calls return null while the picture loads and their callbacks wait. The later Count
        // shows one GET served both.
        Assert.Null(User.ProfilePicture.GetPicture((id, picture) => answered["first"] = picture));
        Assert.Null(User.ProfilePicture.GetPicture((id, picture) => answered["second"] = picture));
        Scene.Run(0.1f);

        // Called without a callback once loaded, it returns the cached texture, the same object
        // both waiters received.
        Texture cached = User.ProfilePicture.GetPicture();
        Assert.NotNull(cached);
        Assert.Same(cached, answered["first"]);
        Assert.Same(cached, answered["second"]);
        Assert.Equal(1, Count("GET " + PictureQuery));
    }

    [Fact]
    public void ProfilePictureIsGivenUpAfterThreeTriesAndWaitersGetNull()
    {
        // Every picture request fails, so within one second the single waiter gets null after the
        // third attempt.
        FB.Data.errors[PictureQuery] = "not found";
        List<Texture> answered = new List<Texture>();
        Start(GameManager.DeploymentPlatform.Web);
        User.ProfilePicture.GetPicture((id, picture) => answered.Add(picture));
        Scene.Run(1);

        Assert.Equal(new Texture[] { null }, answered);
        Assert.Equal(3, Count("GET " + PictureQuery));
    }

    [Fact]
    public void FriendsWhoPlayAreReadWithNamesAndPictures()
    {
        Start(GameManager.DeploymentPlatform.Web);
        // Assert.Single also fails if the sample yields more than one friend who plays.
        FPlayedFriendUserInfo friend = Assert.Single(User.PlayedFriends.PlayedFriendsData);
        Assert.Equal("Bo Lind", friend.Name);
        Assert.Equal("Bo", friend.First_Name);
        Assert.Equal("Lind", friend.Last_Name);
        Assert.Equal("1002", friend.ProfilePicture.FacebookID);
    }

    [Fact]
    public void FriendsWhoDoNotPlayAreRead()
    {
        Start(GameManager.DeploymentPlatform.Web);
        FNonPlayedFriendUserInfo friend = Assert.Single(User.NonPlayedFriends.NonPlayedFriendsData);
        Assert.Equal("Cy Moss", friend.Name);
        Assert.Equal("1003", friend.FacebookID);
    }

    [Fact]
    public void StoryAndInvitesAreSent()
    {
        List<string> posted = new List<string>();
        Start(GameManager.DeploymentPlatform.Web);
        // PostStory's callback receives the player's id. The invites become the second and third
        // requests, the third with no recipient, and each is logged with the sender id, hence the
        // count of two.
        User.ProfileRequest.PostStory("Escaped", "Level 3", "Out of the maze", storyCallback: posted.Add);
        User.ProfileRequest.SendInvite("1003");
        User.ProfileRequest.SendInvite();
        Scene.Run(0.1f);

        Assert.Equal(new[] { "1001" }, posted);
        Assert.Equal("Level 3", FB.Data.sent[0]["caption"]);
        Assert.Equal("1003", FB.Data.sent[1]["data"]);
        Assert.Null(FB.Data.sent[2]["data"]);
        Assert.Equal(2, Count("Invite Request sent:1001"));
    }
}
