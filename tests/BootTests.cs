/*
 * Boots for five seconds and checks that the free runner is reached: its analytics line and "end"
 * are printed, loading is at 100%, the shop shows, the player is active and the analytics flag is
 * set.
 */
using UnityEngine;
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void BootSceneLeadsToRunnerThatLoadsAndShowsThePlayerShop()
    {
        string said = Do("wait 5");
        Assert.Contains("Analytics screen: Runner_FreeRun", said);
        Assert.Contains("end", said);
        Assert.Equal("Loading... 100%", ((UnityEngine.UI.Text)Helpers.Find("TextLoading", typeof(UnityEngine.UI.Text))).text);
        Assert.True(Shown("PanelShopPlayers") && Shown("ButtonChangeShop"));
        Assert.False(Shown("LoadPanel"));
        Assert.True(StaticParams.player.activeInHierarchy);
        Assert.True(ManagerGoogle.googleAnalyticsV4);
    }
}
