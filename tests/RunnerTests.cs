/*
 * Plays whole rounds of the runner through typed commands and checks the shops, the sound switch,
 * scoring, steering, speed-up and both game-over paths, with and without the revive video. Each
 * test waits 5 before its first click, then reads Text components, static game state and saved
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunnerTests : Play
{
    /// <summary>
    /// Returns the string shown by the Text component found under that name.
    /// </summary>
    static string TextOf(string name) => ((Text)Helpers.Find(name, typeof(Text))).text;

    [Fact]
    public void ShopsSwitchByButtonAndEscapeAndEscapeInThePlayerShopQuits()
    {
        // ButtonChangeShop swaps the player shop for the bonus shop, whose six items are built as
        // children of ShopBonusesElements.
        Do("wait 5\nclick ButtonChangeShop");
        Assert.True(Shown("PanelShopBonuses"));
        Assert.False(Shown("PanelShopPlayers"));
        Transform elements = Find("ShopBonusesElements").transform;
        Assert.Equal(6, elements.GetComponentsInChildren<OnBonusForShop>().Length);
        Assert.True(elements.GetComponentsInChildren<OnBonusBomb>()[0].inMenu);
        // The screen command lists drawn meshes with their world positions to one decimal.
        Assert.Contains("Mesh ShopBonusesElements/CoinsX2(Clone) at (45.0, 1.3, 0.0)", Do("screen"));
        // Escape in the bonus shop goes back to the player shop and destroys the built bonus
        // items; Escape from the player shop requests quit instead.
        Do("key Escape");
        Assert.True(Shown("PanelShopPlayers") && StaticParams.player.activeInHierarchy);
        Assert.Empty(elements.GetComponentsInChildren<OnBonusForShop>());
        Do("click ButtonPaint");
        Assert.True(Shown("PanelColorChanger"));
        Do("click ButtonPaint");
        Assert.False(Shown("PanelColorChanger"));
        // Opening and closing the paint panel in between does not request quit.
        Assert.False(Engine.quitRequested);
        Do("key Escape");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void SoundButtonSwitchesEffectsOffAndOn()
    {
        // Sound off stores soundOff = 1 and silences Play_ByType, which otherwise writes a "Sound:
        // coin" line.
        Do("wait 5\nclick ButtonSounds");
        SoundEffectsController.Play_ByType(AuType.coin);
        // Do with an empty string runs one empty command and returns whatever was written since
        // the last call.
        Assert.DoesNotContain("Sound: coin", Do(""));
        Assert.Equal(1, PlayerPrefs.GetInt("soundOff"));
        Do("click ButtonSounds");
        SoundEffectsController.Play_ByType(AuType.coin);
        Assert.Contains("Sound: coin", Do(""));
    }

    [Fact]
    public void RoundScoresRunsSteersAndSpeedsUp()
    {
        Do("wait 5\nclick ButtonPlay_players\nwait 3");
        // Three waited units give a score of 28 to 30 and about the same forward distance, so the
        // score grows about ten per unit here.
        Assert.InRange(int.Parse(TextOf("TextScore_InGame")), 28, 30);
        Assert.InRange(StaticParams.player.transform.position.z, 28f, 31f);
        Assert.False(Shown("PanelShopPlayers"));
        Do("key RightArrow\nwait 1");
        // One RightArrow moves the player to x = 2 within a waited unit.
        Assert.Equal(2f, StaticParams.player.transform.position.x);
        Assert.True(Controller.instance.transform.position.z < StaticParams.player.transform.position.z);
        // Key A makes player0 play burrowUp, and that shows in the output.
        Assert.Contains("player0 plays burrowUp", Do("key A"));
        Do("wait 7");
        // Eleven waited units into the round, speedMultiplyer has reached 1.1, compared to three
        // decimal places.
        Assert.Equal(1.1f, StaticParams.speedMultiplyer, 3);
        Assert.All(Controller.list_ActiveSections, s => Assert.True(s.transform.position.z > 300f));
        Do("wait 10");
        var sections = Controller.list_ActiveSections.OrderBy(g => g.transform.position.z);
        // Ordered by z, the nearest active section has its first Animator enabled and the farthest
        // has it disabled.
        Assert.True(sections.First().GetComponentsInChildren<Animator>()[0].enabled);
        Assert.False(sections.Last().GetComponentsInChildren<Animator>()[0].enabled);
    }

    [Fact]
    public void ObstacleOffersTheVideoAndTheVideoRevivesTheRound()
    {
        // At 42 waited units the round has ended and the revive offer quotes the score to save.
        Do("wait 5\nclick ButtonPlay_players\nwait 42");
        int score = (int)StaticParams.score;
        Assert.True(StaticParams.isGameOver);
        Assert.Equal("Save your score: " + score + "\nAnd continue!", TextOf("TextGameOverClock"));
        // Watching the video revives the player in god mode, so an obstacle put on the player is
        // hidden by its Track instead of ending the round.
        Do("click ButtonWatchVideo\nwait 1.5");
        Assert.True(StaticParams.player.GetComponent<OnPlayerAlive>() && StaticParams.player.GetComponent<PlayerMoveVer3>().god);
        // The obstacle is taken at least 5 units ahead, so it is not one already behind or under
        // the player.
        GameObject obstacle = Object.FindObjectsOfType<OnBonusGlobal>().Select(o => o.gameObject).First(g => g.tag == "Obstacle" && g.transform.position.z > StaticParams.player.transform.position.z + 5);
        obstacle.transform.position = StaticParams.player.transform.position;
        Do("wait 0.1");
        Assert.Contains(obstacle, obstacle.transform.parent.GetComponent<Track>().list_hiddenElements);
        Do("wait 3");
        // God mode has worn off within 3 more units, and the round goes on scoring beyond the
        // saved score.
        Assert.False(StaticParams.isGameOver || StaticParams.player.GetComponent<PlayerMoveVer3>().god);
        Assert.True(StaticParams.score > score + 10);
        // A revived round that has not ended leaves BestScore unset, so it reads 0.
        Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void UnansweredOfferSavesTheBestAndGoesBackToTheShop()
    {
        // Left unanswered, the offer is gone by 46 units and the score is saved as BestScore.
        Do("wait 5\nclick ButtonPlay_players\nwait 46");
        Assert.True(Shown("PanelShopPlayers"));
        Assert.False(Shown("PanelGameOverClock"));
        Assert.Equal((int)StaticParams.score, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void VideoClosedBeforeItsEndShowsTheScoreAndSavesTheBest()
    {
        // The video command with close makes the video end early, and that is treated as a
        // refusal: game-over panel and best saved.
        Do("video close\nwait 5\nclick ButtonPlay_players\nwait 42\nclick ButtonWatchVideo\nwait 2");
        int score = (int)StaticParams.score;
        Assert.True(StaticParams.isGameOver && Shown("PanelGameOver"));
        // With no earlier best, the current score is also the best.
        Assert.Equal("Score: " + score + "\nBest: " + score, TextOf("TextScoreGameOver"));
        Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void WithoutVideoGameOverShowsScoresAdTaskAndLeaderboard()
    {
        // The round is expected to beat the saved best of 300, and the 19 earlier games plus this
        // one set taskPlay20Games to 1.
        PlayerPrefs.SetInt("BestScore", 300);
        PlayerPrefs.SetInt("gamesPlayed", 19);
        Controller.timeToReportScore = 2;
        // With video off there is no offer, so the round at 42 units goes straight to the
        // game-over panel.
        Do("video off\nwait 5\nclick ButtonPlay_players");
        string said = Do("wait 42");
        int score = (int)StaticParams.score;
        Assert.True(Shown("PanelGameOver"));
        Assert.Equal("Score: " + score + "\nBest: " + score, TextOf("TextScoreGameOver"));
        Assert.Contains("Ad: interstitial shown", said);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best " + score, said);
        Assert.Equal(1, PlayerPrefs.GetInt("taskPlay20Games"));
        Assert.Contains("Leaderboard", Do("click ButtonRating"));
        // Restart plays standUpFromBack and puts the player back at the origin in the player shop.
        Assert.Contains("player0 plays standUpFromBack", Do("click ButtonRestart"));
        Assert.True(Shown("PanelShopPlayers"));
        Assert.Equal(Vector3.zero, StaticParams.player.transform.position);
    }
}
