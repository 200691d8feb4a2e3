/*
 * Checks the Play Games controller against the GooglePlayManager state it drives, reached through
 * SocialGameController after a GooglePlay start. The first test walks connect, disconnect and
 * reconnect and checks that the menu's G+ button follows through Refresh. The second sends
 * achievements, a score and screen requests, then reads back the manager's achievements, scores
 * and the log.
 */
using System;
using Xunit;

public class PlayGamesTests : SceneTest
{
    PlayServicesController PlayServices { get { return SocialGameController.Instance.PlayServices; } }

    [Fact]
    public void ConnectLoadsThePlayerAchievementsAndLeaderboardsAndTheButtonFollows()
    {
        Start(GameManager.DeploymentPlatform.GooglePlay);
        // The loaded player info is expected to end with Environment.UserName.
        Assert.Contains("[PlayServicesController]: OnPlayerInfo_Loaded" + Environment.UserName, Log);
        Assert.Contains("[PlayServicesController]: OnAchivmentsLoaded total Achivments: 0", Log);
        Assert.Contains("[PlayServicesController]: OnLeaderBoardsLoaded success SUCCESS", Log);

        GPlusButton gPlus = LevelManager.Instance.menuController.gPlus;
        // After Disconnect, Refresh clears the button and loading achievements reports
        // SIGN_IN_REQUIRED.
        PlayServices.Disconnect();
        gPlus.Refresh();
        Assert.False(gPlus.signedIn);
        PlayServices.LoadAchievements();
        Assert.Contains("OnAchivmentsLoaded error: SIGN_IN_REQUIRED", Log);

        // Reconnecting reloads the leaderboards, making two successes, and runs Refresh through
        // the callback.
        PlayServices.Connect(gPlus.Refresh);
        Assert.True(gPlus.signedIn);
        Assert.Equal(2, Count("OnLeaderBoardsLoaded success"));

        // Connect while already connected must still run the callback. Clearing the flag by hand
        // shows that Refresh was called again.
        gPlus.signedIn = false;
        PlayServices.Connect(gPlus.Refresh);
        Assert.True(gPlus.signedIn);
    }

    [Fact]
    public void AchievementsAndScoreReachPlayGamesAndItsScreensOpen()
    {
        Start(GameManager.DeploymentPlatform.GooglePlay);
        PlayServices.RevealAchievement("escape");
        // Steps add up, 2 + 3 = 5, on the achievement at index 0.
        PlayServices.IncrementAchievement("escape", 2);
        PlayServices.IncrementAchievement("escape", 3);
        PlayServices.ReportAchievement("first_run");
        PlayServices.SubmitScore("distance", 1200);
        PlayServices.ShowAchievementsUI();
        PlayServices.ShowLeaderboardsUI();
        PlayServices.ShowLeaderboard("distance");

        GooglePlayManager manager = GooglePlayManager.instance;
        Assert.Equal(GPAchievementState.REVEALED, manager.achievements[0].state);
        Assert.Equal(5, manager.achievements[0].currentSteps);
        Assert.Equal(GPAchievementState.UNLOCKED, manager.achievements[1].state);
        Assert.Equal(1200, manager.scores["distance"]);
        Assert.Contains("[PlayServicesController]: OnScoreSubmited SUCCESS", Log);
        Assert.Contains("achievements screen: 2 achievements", Log);
        Assert.Contains("leaderboards screen", Log);
        Assert.Contains("leaderboard screen: distance", Log);
    }
}
