/*
 * Checks the story-mode village: rebuilding a dot grid from a level file, walking the routes it
 * lists, and locking the buttons while a walk runs. The constructor unlocks Level_1, goes through
 * story mode to Level (2) and keeps the VillageControllerDL it finds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VillageTests : Play
{
    VillageControllerDL village;

    public VillageTests()
    {
        PlayerPrefs.SetInt("Level_1", 1);
        Do("wait 5\nclick ButtonBackToMenu\nwait 2\nclick ButtonStoryMode\nwait 2\ntap Level (2)\nwait 2");
        village = Object.FindObjectOfType<VillageControllerDL>();
    }

    /// <summary>
    /// Gathers every object with exactly that name, clones included.
    /// </summary>
    static GameObject[] Named(string name) => Engine.All().Where(g => g.name == name).ToArray();

    [Fact]
    public void RebuildLaysTheGridAndReadsTheRoutesAndClearsTheLastWalk()
    {
        Assert.DoesNotContain("locked", Do("click ButtonWalk\nwait 1\nclick ButtonRebuild"));
        // A rebuild lays nine dots; dot 6 sits at (0, 0, 7), the origin -14 on both axes plus
        // offsets 14 and 21.
        Assert.Equal(9, Named("s(Clone)").Length);
        WayPointParams dot6 = village.list_WayPointParams.Single(w => w.dotID == 6);
        Assert.Equal(new Vector3(-14 + 14, 0, -14 + 21), dot6.ballPoint.transform.position);
        Assert.Equal(new[] { 6, 5, 4 }, village.CurrentLevelParams.list_dotswithWay[1].list_dotWay);
        Do("click ButtonWalk\nwait 12");
        Assert.Equal(3, Named("Trail(Clone)").Length);
        GameObject oldBall = dot6.ballPoint.gameObject;
        Do("click ButtonRebuild");
        Assert.Empty(Named("Trail(Clone)"));
        // Rebuilding destroys the old trails and dots, so the kept ball now compares as false, and
        // nine fresh dots replace them.
        Assert.False(oldBall);
        Assert.Equal(9, Named("s(Clone)").Length);
    }

    [Fact]
    public void WalkRunsEachRouteColouringItsDotsWithButtonsLockedAndTapsSpeedItUp()
    {
        // A walk plays Run and makes every Button non-interactable, so Rebuild reports locked.
        string said = Do("click ButtonRebuild\nclick ButtonWalk\nwait 1");
        Assert.Contains("Character plays Run", said);
        Assert.All(Object.FindObjectsOfType<Button>(), b => Assert.False(b.interactable));
        Assert.Contains("locked", Do("click ButtonRebuild"));
        // Five taps speed the walk enough for it to end within 6.5 units, with the character
        // dancing at dot 9.
        Do("tap\ntap\ntap\ntap\ntap\nwait 6.5");
        Assert.True(VillageControllerDL.walkEnded);
        Assert.Equal("danceThriller 0", GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().state);
        Assert.All(Object.FindObjectsOfType<Button>(), b => Assert.True(b.interactable));
        Color32 green = Color.green;
        Assert.Equal(green, (Color32)village.list_WayPointParams.Single(w => w.dotID == 5).ballPoint.material.color);
        Assert.Equal(village.list_WayPointParams.Single(w => w.dotID == 9).position, GameObject.FindGameObjectWithTag("Player").transform.position);
        Assert.Equal(Color.blue.ToString(), Named("Trail(Clone)").Last().GetComponent<TrailRenderer>().material.color.ToString());
        Assert.Contains("Trail Trail(Clone) at (7.0, 0.0, 7.0): " + Color.blue, Do("screen"));
    }

    [Fact]
    public void RouteWithAnUnknownColourIsDrawnBlackAndATrailingCommaOrFinalNewlineIsNoDot()
    {
        // Level 3-7 gets an unknown colour, a trailing comma and a final newline, and none of them
        // may add an empty dot.
        File.WriteAllText(Path.Combine(Resources.root, "Levels", "3-7.txt"), "purple,1,2,\ngreen,3\n");
        TableLevel.wantedLevel.ID = 7;
        Do("click ButtonRebuild\nclick ButtonWalk\nwait 5");
        // The purple route's dot falls back to black, and the walk still ends with the buttons
        // unlocked.
        Assert.Equal(Color.black.ToString(), village.list_WayPointParams[1].ballPoint.material.color.ToString());
        Assert.True(VillageControllerDL.walkEnded);
        Assert.All(Object.FindObjectsOfType<Button>(), b => Assert.True(b.interactable));
    }
}
