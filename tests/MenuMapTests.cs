/*
 * Drives the menu and the story map with Do's scripted clicks, taps and waits, then checks scene
 * objects, static game state and saved PlayerPrefs. The first four tests each wait five seconds
 * and click ButtonBackToMenu before their own steps. The language test calls Language directly
 * instead and swaps the process culture.
 */
using System.Globalization;
using System.IO;
using RuleSystem.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMapTests : Play
{
    /// <summary>
    /// If Helpers.Find gives null, the cast gives null too and reading .text throws a
    /// NullReferenceException.
    /// </summary>
    static string TextOf(string name) => ((Text)Helpers.Find(name, typeof(Text))).text;
    static LevelItem Level(int n) => Find("Level (" + n + ")").GetComponent<LevelItem>();

    [Fact]
    public void MainMenuShowsTaskAndMemoryGiftOnceAndLeadsToMapAndFreeRun()
    {
        // Set before the boot, so the shadow and memory-attention checks below run with 256 MB in
        // force.
        SystemInfo.systemMemorySize = 256;
        Do("wait 5");
        Assert.Equal(LightShadows.None, Find("Directional Light").GetComponent<Light>().shadows);
        Do("click ButtonBackToMenu\nwait 2");
        Assert.Equal(Language.Translate(TextMessage.TaskFreePony), TextOf("TextTaskOfGame"));
        Assert.Equal(Language.Translate(TextMessage.Attention), TextOf("TextMemoryAttention"));
        Assert.Equal(34, PlayerPrefs.GetInt("keys"));
        // Set true first, so the next assert shows that starting a free run clears story mode.
        Controller.isStoryMode = true;
        Do("click ButtonFreeRun\nwait 3");
        Assert.False(Controller.isStoryMode);
        Assert.True(Controller.instance && Shown("PanelShopPlayers"));
        Do("click ButtonBackToMenu\nwait 2\nclick ButtonStoryMode\nwait 2");
        Assert.True(Find("MapController"));
        // Still 34 after another menu visit, so the gift is not given a second time.
        Assert.Equal(34, PlayerPrefs.GetInt("keys"));
    }

    [Fact]
    public void StoryRunnerLevelIsPlayedToItsTargetAndTheMapShowsItPassed()
    {
        Do("wait 5\nclick ButtonBackToMenu\nwait 2\nclick ButtonStoryMode\nwait 2");
        Assert.True(Level(1).isLevelNext);
        Assert.False(Find("ImagePassed").activeSelf);
        // Colours are compared as text, which Color.ToString rounds to two decimals.
        Assert.Equal(Color.grey.ToString(), Find("Level (2)").GetComponentsInChildren<SpriteRenderer>(true)[1].color.ToString());
        Do("tap Level (2)\nwait 1");
        Assert.True(Find("MapController"));
        // A name with no object behind it is reported in Do's output instead of failing the test.
        Assert.Contains("No object Level (9)", Do("tap Level (9)"));
        Do("tap Level (1)\nwait 1.5");
        Assert.Equal(1, mapSceneController.currentSelectedLevel.levelNumber);
        Assert.Equal("Need: 100 points", TextOf("TextStoryode"));
        Assert.False(Find("ButtonPromo").activeSelf);
        Assert.False(StaticParams.isGameOver);
        // Eleven seconds reach the 100-point target, so one key is saved and Level_1 is marked 1.
        Do("wait 11");
        Assert.Equal(1, PlayerPrefs.GetInt("keys"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_1"));
        Do("wait 4");
        Assert.True(Level(1).isLevelPassed && Level(2).isLevelNext);
        Assert.True(mapSceneController.sectionStartLuna);
    }

    [Fact]
    public void StoryLevelRestartsAndGoesBackToTheMap()
    {
        PlayerPrefs.SetInt("Level_1", 1);
        PlayerPrefs.SetInt("Level_2", 1);
        PlayerPrefs.SetInt("Level_3", 1);
        Do("video off\nwait 5\nclick ButtonBackToMenu\nwait 2\nclick ButtonStoryMode\nwait 2\ntap Level (4)\nwait 44");
        Assert.True(Shown("PanelGameOver"));
        Do("click ButtonRestart\nwait 1");
        Assert.False(StaticParams.isGameOver);
        Assert.InRange(StaticParams.score, 5f, 10f);
        Do("click ButtonStorymodeBack\nwait 2");
        Assert.True(Find("MapController"));
    }

    [Fact]
    public void MatchThreeAndDrawLinesLevelsOpenTheirScenesWithTheirValues()
    {
        PlayerPrefs.SetInt("Level_1", 1);
        PlayerPrefs.SetInt("Level_2", 1);
        Do("wait 5\nclick ButtonBackToMenu\nwait 2\nclick ButtonStoryMode\nwait 2\ntap Level (3)\nwait 1");
        Assert.Null(GameObject.Find("MapController"));
        Assert.Equal(1, MapLoader.Mode);
        Assert.Equal("level_1", MapLoader.MapPlayer.Name);
        Assert.Equal(1, SelectMapTouch.world);
        Assert.Equal(Vector3.zero, mapSceneController.sectionStartLuna.transform.position);
        // The map is loaded directly, and with levels 1 and 2 saved as passed, tapping level 2 now
        // leaves it for the village scene.
        Engine.LoadScene("map");
        Do("tap Level (2)\nwait 1");
        Assert.True(Find("VillageController"));
        Assert.Equal(3, Mission.wantedMission.colsNumber);
        Assert.Equal(1, TableLevel.wantedLevel.ID);
    }

    [Fact]
    public void LanguageTranslatesPicksFontsAndSpritesByLanguage()
    {
        Assert.Equal("Keys you have:\n", Language.Translate(TextMessage.keysHave));
        // A number that no message has, such as 99, translates to "none".
        Assert.Equal("none", Language.Translate((TextMessage)99));
        Assert.Same(Resources.Load<Font>("Texts/EN"), Language.DefineTextFont());
        // The Resources stub matches a file by its name with any extension and names each asset
        // after its file, so the sprite names asserted below are these file names.
        string sheet = Path.Combine(Resources.root, "TestSheet");
        Directory.CreateDirectory(sheet);
        foreach (string frame in new[] { "Play", "PlayRU", "PlayUA" })
            File.WriteAllText(Path.Combine(sheet, frame + ".png"), "");
        Assert.Equal("Play", Language.GetSprite("TestSheet", "Play").name);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // ru-RU holds only while Language is added. systemLanguage walks it up to its parent
        // culture, whose English name, Russian, matches the enum. The old culture is back before
        // the asserts.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        Language.sLanguage = string.Empty;
        Text text = new GameObject("Text").AddComponent<Text>();
        new GameObject("Language").AddComponent<Language>();
        CultureInfo.CurrentCulture = culture;
        Assert.Equal("Russian", Language.sLanguage);
        Assert.Equal("v_CCZoinks", text.font.name);
        Assert.Equal("RU", Language.DefineTextFont().name);
        Assert.Equal("PlayRU", Language.GetSprite("TestSheet", "Play").name);
        Language.sLanguage = "Ukrainian";
        Assert.Equal("PlayUA", Language.GetSprite("TestSheet", "Play").name);
    }
}
