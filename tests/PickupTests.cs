/*
 * Plays free runs by script and checks each kind of pickup and the reset that a new round does.
 * Lay puts a prefab on the road, with its second argument a z distance from the player, as the
 * bomb test computes it, and Do's waits let the round run. The asserts then read static game
 * state, the player's components, named effect objects and saved money.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : Play
{
    static GameObject Player => StaticParams.player;

    [Fact]
    public void CoinsRaiseTheMoneyAndComeBackWithTheirSection()
    {
        Do("wait 5\nclick ButtonPlay_players\nwait 32");
        int money = PlayerPrefs.GetInt("money");
        Assert.InRange(money, 1, 3);
        // The next coin plays its sound and adds one. money + 1 + "" adds first and then makes
        // text, so money 2 gives "3", which the HUD must show.
        Assert.Contains("Sound: coin", Do("wait 2"));
        Assert.Equal(money + 1, PlayerPrefs.GetInt("money"));
        Assert.Equal(money + 1 + "", ((UnityEngine.UI.Text)Helpers.Find("TextCoins_InGame", typeof(UnityEngine.UI.Text))).text);
        // The section furthest back in z holds a coin that has already been taken, hidden as its
        // first element.
        Track first = Controller.list_ActiveSections.Select(s => s.GetComponent<Track>()).OrderBy(t => t.transform.position.z).First();
        GameObject coin = first.list_hiddenElements.First();
        Assert.False(coin.activeSelf);
        // God mode keeps the player alive for the 18 s until that section comes round again. The
        // coin is then shown at its starting local position.
        Player.GetComponent<PlayerMoveVer3>().god = true;
        Do("wait 18");
        Assert.True(coin.activeSelf);
        Assert.Equal(coin.GetComponent<OnBonusCoin>().defaultPosition, coin.transform.localPosition);
    }

    [Fact]
    public void MultipliersStackAddTimeAndEnd()
    {
        Do("wait 5\nclick ButtonPlay_players");
        // Laid three ahead, both bonuses are taken within one second.
        Lay("RoadElements/CoinsX2", 3);
        Lay("RoadElements/ScoreX2", 3);
        Do("wait 1");
        Assert.Equal(2, StaticParams.coinsMultiplyer);
        Assert.Equal(2, StaticParams.scoreMultiplyer);
        float score = StaticParams.score;
        // A second pair stacks: coins go from 2 to 3, the score gains 25 to 30 in that second, and
        // the coin timer reads 13 to 15 s.
        Lay("RoadElements/CoinsX2", 3);
        Lay("RoadElements/ScoreX2", 3);
        Do("wait 1");
        Assert.Equal(3, StaticParams.coinsMultiplyer);
        Assert.InRange(StaticParams.score - score, 25f, 30f);
        Assert.InRange(OnPlayerCoinsX2.time, 13f, 15f);
        Do("wait 16");
        Assert.Equal(1, StaticParams.coinsMultiplyer);
        Assert.Equal(1, StaticParams.scoreMultiplyer);
        Assert.False(Player.GetComponent<OnPlayerCoinsX2>() || Player.GetComponent<OnPlayerScoreX2>());
    }

    [Fact]
    public void MagnetPullsInCoinsFromOtherLanesForItsTime()
    {
        Do("wait 5\nclick ButtonPlay_players");
        Lay("RoadElements/Magnet", 3);
        Do("wait 1");
        Assert.True(MagnetController.playerHaveMagnet);
        Assert.Equal(Player.transform, Find("MagnetOnPlayer").transform.parent);
        // The coin is moved 4 units sideways out of the player's lane and given the start
        // platform's track, so it reaches the player by the magnet's pull, not by being run into.
        GameObject coin = Lay("RoadElements/Candies/Coin", 8);
        coin.transform.position += new Vector3(4, 0, 0);
        coin.GetComponent<OnBonusGlobal>().parentTrack = Controller.instance.startPlatform.GetComponent<Track>();
        Do("wait 1.5");
        Assert.False(coin.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("money"));
        Do("wait 7");
        Assert.False(MagnetController.playerHaveMagnet || Find("MagnetOnPlayer"));
    }

    [Fact]
    public void ShieldHidesTheObstacleAndTheRoundGoesOnUntilItEnds()
    {
        Do("wait 5\nclick ButtonPlay_players\nwait 37");
        Lay("RoadElements/Shield", 3);
        Do("wait 0.5");
        // A second shield half a second later adds its time, giving 14 to 16 s.
        Lay("RoadElements/Shield", 3);
        Do("wait 0.5");
        Assert.InRange(Player.GetComponent<OnPlayerShield>().time, 14f, 16f);
        Assert.True(Find("MagicEffectShield(Clone)").transform.parent == Player.transform);
        Do("wait 6");
        Assert.False(StaticParams.isGameOver);
        // The round is still running, with an obstacle among the hidden elements: the shield hid
        // it instead of ending the round.
        Assert.Contains(Controller.list_ActiveSections.SelectMany(s => s.GetComponent<Track>().list_hiddenElements), g => g.tag == "Obstacle");
        Do("wait 9.5");
        Assert.False(Player.GetComponent<OnPlayerShield>() || Find("MagicEffectShield(Clone)"));
    }

    [Fact]
    public void TurboRunsFasterAndUnhurtThenBackToItsSpeed()
    {
        Do("wait 5\nclick ButtonPlay_players\nwait 35");
        Lay("RoadElements/Turbo", 2);
        Do("wait 0.5");
        float z = Player.transform.position.z;
        Do("wait 1");
        // Turbo covers 25 to 27 units of z in a second, against 13 to 15 at normal speed once it
        // ends.
        Assert.InRange(Player.transform.position.z - z, 25f, 27f);
        Assert.True(Find("FxSpeedFront(Clone)") && Player.GetComponent<PlayerMoveVer3>().god);
        Do("wait 7");
        Assert.False(StaticParams.isGameOver || Player.GetComponent<OnPlayerTurbo>() || Find("FxSpeedFront(Clone)"));
        z = Player.transform.position.z;
        Do("wait 1");
        Assert.InRange(Player.transform.position.z - z, 13f, 15f);
    }

    [Fact]
    public void BombBlowsTheObstaclesWithinItsSphere()
    {
        Do("wait 5\nclick ButtonPlay_players\nwait 38");
        // The nearest obstacle in the middle lane, x exactly 0, is picked, and the bomb is laid 6
        // units short of it, measured from the player's z.
        GameObject obstacle = Object.FindObjectsOfType<OnBonusGlobal>().Select(o => o.gameObject)
            .Where(g => g.tag == "Obstacle" && g.transform.position.x == 0).OrderBy(g => g.transform.position.z).First();
        Lay("RoadElements/Bomb", obstacle.transform.position.z - Player.transform.position.z - 6);
        string said = Do("wait 3");
        Assert.Contains("Sound: bomb", said);
        Assert.False(obstacle.activeSelf || StaticParams.isGameOver);
        Assert.Contains(obstacle, obstacle.transform.parent.GetComponent<Track>().list_hiddenElements);
        Assert.Contains(Engine.All(), g => g.name == "Explosion(Clone)");
    }

    [Fact]
    public void NewRoundClearsWhatTheLastOneLeft()
    {
        // The round ends within 1.5 s, just after the pickups laid 2 ahead are taken, so game over
        // comes with score x2, the magnet and bonuses still on the scene. Starting again must
        // clear them and begin the score near 0.
        Do("wait 5\nclick ButtonPlay_players\nwait 39.5");
        Lay("RoadElements/ScoreX2", 2);
        Lay("RoadElements/Magnet", 2);
        Do("wait 1.5");
        Assert.True(StaticParams.isGameOver && StaticParams.scoreMultiplyer == 2 && Find("MagnetOnPlayer"));
        Assert.NotEmpty(Controller.instance.list_BonusesOnScene);
        Do("wait 5\nclick ButtonPlay_players");
        Assert.Equal(1, StaticParams.scoreMultiplyer);
        Assert.False(MagnetController.playerHaveMagnet || Find("MagnetOnPlayer") || Player.GetComponent<OnPlayerScoreX2>());
        Assert.Empty(Controller.instance.list_BonusesOnScene);
        Assert.InRange(StaticParams.score, 0f, 1f);
    }
}
