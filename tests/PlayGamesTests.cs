using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayGamesTests : SceneTest
{

    static void SignIn()
    {
        Host.LoadScene(0);
        Host.RunFrames(2);
        Tap("Yes");
        Host.RunSeconds(0.5f);
    }

    /// <summary>What PlaySocial.Start does once the genuine check has passed.</summary>
    static void BehindTheGenuineCheck()
    {
        typeof(PlaySocial).GetField("isOnGooglePlay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game.playSocial, Social.localUser.authenticated);
        Game.playSocial.connImg.enabled = Social.localUser.authenticated;
        Game.SocialBoutons(Social.localUser.authenticated);
    }

    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void YesSignsInAndOpensTheGameAndNoOpensItWithout()
    {
        Host.LoadScene(0);
        Host.RunFrames(2);
        GameObject ask = GameObject.Find("AskConnect");
        string printed = Printed(() => Tap("Yes"));
        Assert.Contains("sound: yes", printed);
        Assert.False(ask.activeSelf);
        Host.RunSeconds(0.5f);
        Assert.True(Social.localUser.authenticated);
        Assert.NotNull(GameObject.Find("Game"));
        Assert.Null(GameObject.Find("AskConnect"));

        Social.Active = null;
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(new GooglePlayGames.BasicApi.PlayGamesClientConfiguration());
        Host.LoadScene(0);
        Host.RunFrames(2);
        Tap("No");
        Host.RunSeconds(0.5f);
        Assert.NotNull(GameObject.Find("Game"));
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void MilestonesAreReportedOnceSignedIn()
    {
        SignIn();
        var save = new Save();
        save.levels[1] = new SaveBoard(1, 990, Rows(Bottom, "0,4,4,4,4", "0,4,0,4,0", Empty, Empty, "0,0,0,0,4", Top));
        WriteSave(save);
        OpenGame();
        ChooseFreeBoard("Medium");
        Move(4, 5, 2, 2);
        string shown = Printed(() => GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI());
        // A new 16 (1), a score of 1000 (14) and a group of seven (23).
        Assert.Contains("ACHIEVEMENT_ID_1,", shown);
        Assert.Contains("ACHIEVEMENT_ID_14", shown);
        Assert.Contains("ACHIEVEMENT_ID_23", shown);
        Assert.DoesNotContain("ACHIEVEMENT_ID_24", shown);
    }

    [Fact]
    public void WithoutSignInReportsAnswerFalseAndTheGameGoesOn()
    {
        bool? answer = null;
        Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0, success => answer = success);
        Assert.False(answer);
        ResumeMedium(50, FullButOne);
        Move(2, 4, 2, 3);
        Assert.True(Game.gameNewScoreObj.activeSelf);
        Host.RunSeconds(1f);
        Assert.False(Game.rankingInfo.gameObject.activeSelf);
        Assert.NotNull(Game.currentLoader);
    }

    [Fact]
    public void BehindTheCheckANewBestIsPostedAndItsRankShown()
    {
        SignIn();
        var save = new Save();
        save.levels[1] = new SaveBoard(1, 50, Rows(FullButOne));
        WriteSave(save);
        OpenGame();
        BehindTheGenuineCheck();
        Assert.True(Game.playSocial.connImg.enabled);
        Assert.True(Game.socialBoutons.activeSelf);
        Assert.Contains("achievements: none yet", Printed(() => Tap("achievements")));
        Assert.Contains("leaderboards: no score yet", Printed(() => Tap("leaderboards")));

        ChooseFreeBoard("Medium");
        TapCell(2, 4);
        TapCell(2, 3);
        Host.RunSeconds(2f);
        Assert.Equal("Rank # 1", Game.rankingInfo.rankT.text);
        Assert.True(Game.rankingInfo.gameObject.activeSelf);
        Assert.True(Game.currentLoader == null);
        Assert.Contains("leaderboard LEADERBOARD_ID_LVL1: best 50", Printed(() => Tap("level-leaderboard")));
    }

    [Fact]
    public void EachBoardTypePostsToItsOwnLeaderboard()
    {
        SignIn();
        BehindTheGenuineCheck();
        foreach (var (board, index, id) in new[] { ("Small", 0, "LVL2"), ("Large", 2, "LVL3") })
        {
            var save = new Save { mediumHs = 600, smallHs = 400 };
            save.levels[index] = new SaveBoard(index, 500, Rows(board == "Small"
                ? new[] { "-1,16,32,16,-1", "32,64,128,32,64", "16,32,16,64,16", "64,16,0,16,32", "-1,-1,32,-1,-1" }
                : new[] { "16,32,16,32,16", "32,64,128,32,64", "16,32,16,64,16", "64,16,0,16,32", "32,64,32,64,128", "16,32,16,32,16", "64,128,64,128,64", "16,32,16,32,16" }));
            WriteSave(save);
            OpenGame();
            BehindTheGenuineCheck();
            ChooseFreeBoard(board);
            TapCell(2, 4);
            TapCell(2, 3);
            Host.RunSeconds(2f);
            Assert.Contains("leaderboard LEADERBOARD_ID_" + id + ": best 500", Printed(() => Tap("level-leaderboard")));
        }
    }
}
