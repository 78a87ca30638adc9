/*
 * Drives push commands and checks the saved money total, and the coins shown once a round starts.
 */
using UnityEngine;
using Xunit;

public class PushTests : Play
{
    [Fact]
    public void PushWithMoneyAddsEveryValueAndWithoutMoneyNone()
    {
        // The pushes total 50, then 20 plus its gift of 5, which makes 75; the push carrying only
        // a gift adds nothing.
        Do("wait 5\npush money=50\npush money=20 gift=5\npush gift=5");
        Assert.Equal(75, PlayerPrefs.GetInt("money"));
        Assert.Contains("Exception", Do("push money=abc"));
        Do("click ButtonPlay_players\nwait 1");
        Assert.Equal("75", ((UnityEngine.UI.Text)Helpers.Find("TextCoins_InGame", typeof(UnityEngine.UI.Text))).text);
    }
}
