// The scenes and prefabs that the game's scripts load, built in code in place of Unity's scene and
// prefab files: just the objects, names, tags, components and inspector fields that the scripts
// look up, with panels nested as on the screen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each entry is a builder delegate, so objects are made only when a scene or prefab is loaded,
    /// and each load makes fresh ones.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Loader", Loader);
        Engine.RegisterScene("Game_Runner", Runner);
        Engine.RegisterScene("mainmenu", MainMenu);
        Engine.RegisterScene("map", Map);
        Engine.RegisterScene("Game_DL", DrawLines);
        // The match-three scene is registered empty, so loading it succeeds and builds nothing.
        Engine.RegisterScene("Game_match", () => { });

        // The start section is 300 on each side of its middle, and kind -1 makes it terrain only,
        // with no coins or obstacles.
        Engine.RegisterPrefab("Sections/sectionStart", () => Section("sectionStart", 300f, -1));
        for (int i = 0; i < 4; i++)
        {
            // The loop index is copied so each lambda keeps its own value. Capturing i would give
            // 4 to every builder when it runs later.
            int k = i;
            Engine.RegisterPrefab("Sections/section_" + k, () => Section("section_" + k, 100f, k));
            Engine.RegisterPrefab("player" + k, () => Player("player" + k));
        }
        foreach (string effect in new[] { "RoadElements/3D_PickItem", "RoadElements/Explosion", "MagicEffectShield", "FxSpeedFront", "Effect", "3D_Firework_01" })
            Engine.RegisterPrefab(effect, () => new GameObject(effect.Substring(effect.LastIndexOf('/') + 1)));
        Engine.RegisterPrefab("RoadElements/Candies/Coin", Coin);
        Bonus<OnBonusBomb>("Bomb", 1f, b =>
        {
            // This Load runs each time a bomb is built, not at registration, so it needs only the
            // Explosion prefab registered by then.
            b.effeectChildren = Resources.Load<GameObject>("RoadElements/Explosion");
            SphereCollider sphere = b.gameObject.AddComponent<SphereCollider>();
            sphere.radius = 12f;
            sphere.enabled = false;
        });
        Bonus<OnBonusMagnet>("Magnet", 1.2f, b => { });
        Bonus<OnBonusShield>("Shield", 1.4f, b => b.goEffectSource = Resources.Load<GameObject>("MagicEffectShield"));
        Bonus<OnBonusTurbo>("Turbo", 1.1f, b => b.goSourceEffectTurboFront = Resources.Load<GameObject>("FxSpeedFront"));
        Bonus<OnBonusScoreX2>("ScoreX2", 1.3f, b => b.goEffect = Resources.Load<GameObject>("RoadElements/3D_PickItem"));
        Bonus<OnBonusCoinsX2>("CoinsX2", 1.3f, b => b.goEffect = Resources.Load<GameObject>("RoadElements/3D_PickItem"));
        Engine.RegisterPrefab("MagnetOnPlayer", () =>
        {
            GameObject go = new GameObject("MagnetOnPlayer");
            go.AddComponent<MagnetController>();
            go.AddComponent<SphereCollider>().radius = 6f;
            return go;
        });
        Engine.RegisterPrefab("s", () => Obj("s", null, 0, 0, 0, typeof(MeshRenderer)));
        Engine.RegisterPrefab("Trail", () => Obj("Trail", null, 0, 0, 0, typeof(TrailRenderer)));
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are relative to the parent. A null
    /// parent leaves the object at the root. Components are added in the order given.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, y, z);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent, 0, 0, 0, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// This overload returns the GameObject so a label can be nested inside the button, as
    /// ButtonPlay_Text is. The other overload returns the Button with its click wired.
    /// </summary>
    static GameObject Button(string name, GameObject parent) => Obj(name, parent, 0, 0, 0, typeof(Button));

    static Button Button(string name, GameObject parent, Action click)
    {
        Button b = Button(name, parent).GetComponent<Button>();
        // The Action is wrapped in a lambda to fit onClick's listener type.
        b.onClick.AddListener(() => click());
        return b;
    }

    static void Loader()
    {
        Obj("Loader", null, 0, 0, 0, typeof(Loader));
        Obj("ManagerGoogle", null, 0, 0, 0, typeof(ManagerGoogle));
        Obj("AdmobVNTIS_Interstitial", null, 0, 0, 0, typeof(AdmobVNTIS_Interstitial));
        Obj("GoogleAnalyticsV4", null, 0, 0, 0, typeof(GoogleAnalyticsV4));
        Obj("Language", null, 0, 0, 0, typeof(Language));
    }

    static void Runner()
    {
        Obj("Directional Light", null, 0, 10, 0, typeof(Light));
        // Main Camera is a child of this rig, so it moves wherever SmoothFollow moves the rig.
        GameObject rig = Obj("Controller", null, 0, 3, 6, typeof(StaticParams), typeof(Controller), typeof(SmoothFollow),
            typeof(ShopControllerPlayers), typeof(ShopControllerBonusesSlider), typeof(TaskController), typeof(AudioSource), typeof(SoundMusicController));
        Obj("Main Camera", rig, 0, 0, 0, typeof(Camera));
        rig.GetComponent<Controller>().componentAnalitycs = Obj("GoogleAnalyticsV4", null, 0, 0, 0, typeof(GoogleAnalyticsV4)).GetComponent<GoogleAnalyticsV4>();
        Obj("ShopPlayersLookAt", null, 0, 1, 0);
        Obj("ShopBonusesElements", null, 30, 0, 0);

        // Panel and element names must match the scripts' Helpers.Find lookups.
        // ShopControllerBonusesSlider, for one, finds PanelShopBonuses, PanelShopPlayers and
        // ShopBonusesElements by name.
        GameObject canvas = Obj("Canvas");
        GameObject loading = Obj("LoadPanel", canvas);
        Label("TextLoading", loading, "Loading...");
        Obj("ProgressBarProcess", loading, 0, 0, 0, typeof(RectTransform));
        Button("ButtonChangeShop", canvas);

        GameObject shop = Obj("PanelShopPlayers", canvas);
        Label("ButtonPlay_Text", Button("ButtonPlay_players", shop), "Play");
        Button("ButtonPaint", shop);
        Label("TextColors", Obj("PanelColorChanger", shop), "Colours");
        Button("ButtonSounds", shop);
        Button("ButtonBackToMenu", shop);
        Button("ButtonPromo", shop);

        Button("ButtonShopBonusesBack", Obj("PanelShopBonuses", canvas));

        GameObject inGame = Obj("PanelInGame", canvas);
        Label("TextScore_InGame", inGame, "0");
        Label("TextCoins_InGame", inGame, "0");
        Label("TextStoryode", inGame);
        Button("ButtonShowTasks_InGame", inGame);
        Button("ButtonStorymodeBack", inGame);

        GameObject gameOver = Obj("PanelGameOver", canvas);
        Label("TextScoreGameOver", gameOver);
        Button("ButtonRestart", gameOver);
        Button("ButtonMenu", gameOver);
        Button("ButtonRating", gameOver);

        GameObject clock = Obj("PanelGameOverClock", canvas);
        Label("TextGameOverClock", clock);
        Button("ButtonWatchVideo", clock);
    }

    /// <summary>
    /// A road section; its origin is its middle. Lane 0 holds coins and then one obstacle, the
    /// same on every section, so an unsteered run meets it at the same time whatever their order.
    /// </summary>
    static GameObject Section(string name, float half, int kind)
    {
        GameObject go = Obj(name, null, 0, 0, 0, typeof(Track));
        go.GetComponent<Track>().terrainSizeZ = half;
        // The terrain is 6 wide and twice the half-length long, centred on the section: a half of
        // 100 covers z from -100 to 100.
        GameObject terrain = Obj("Terrain", go, 0, 0, 0, typeof(BoxCollider));
        terrain.tag = "Terrain";
        terrain.GetComponent<BoxCollider>().size = new Vector3(6, 1, half * 2);
        if (kind < 0)
            return go;
        // Lane 0 gets coins at z -90, -70, …, 50, eight in all.
        for (int z = -90; z <= 50; z += 20)
            Place(Coin(), go, 0, z);
        // Even kinds use the left lane and odd kinds the right. The x of ±2 matches
        // PlayerMoveVer3's lane positions at a laneWidth of 2.
        float side = kind % 2 == 0 ? -2f : 2f;
        // Four coins, at z -40 to -10, go in the lane opposite the side obstacle.
        for (int z = -40; z <= -10; z += 10)
            Place(Coin(), go, -side, z);
        Obstacle(go, 0, 74);
        // The side obstacle moves forward with the kind: kind 0 is at (-2, -60), 1 at (2, -40), 2
        // at (-2, -20) and 3 at (2, 0).
        Obstacle(go, side, -60 + 20 * kind);
        return go;
    }

    static void Place(GameObject go, GameObject parent, float x, float z)
    {
        go.transform.parent = parent.transform;
        // The parent is set first, so x and z are within the section, and every coin sits at
        // height 0.5.
        go.transform.localPosition = new Vector3(x, 0.5f, z);
    }

    static void Obstacle(GameObject section, float x, float z)
    {
        GameObject go = Obj("Obstacle", section, x, 0.5f, z, typeof(BoxCollider), typeof(OnBonusGlobal));
        // PlayerMoveVer3 and OnPlayerShield both test this tag. The OnBonusGlobal added above is
        // what the shield calls to hide it.
        go.tag = "Obstacle";
    }

    static GameObject Coin()
    {
        // Coins are built unparented. Place parents them in sections, and the registered Coin
        // prefab stays at the root.
        GameObject go = Obj("Coin", null, 0, 0, 0, typeof(BoxCollider), typeof(Animator), typeof(OnBonusGlobal), typeof(OnBonusCoin));
        go.tag = "Coin";
        go.GetComponent<OnBonusCoin>().goEffect = Resources.Load<GameObject>("RoadElements/3D_PickItem");
        return go;
    }

    /// <summary>A bonus prefab under RoadElements: its pickup component, and its place and prices in the shop.</summary>
    static void Bonus<T>(string name, float yInShop, Action<T> set) where T : Component
    {
        // Every bonus shares the same tag, prices and values. Only its shop height and its own
        // component differ.
        Engine.RegisterPrefab("RoadElements/" + name, () =>
        {
            GameObject go = Obj(name, null, 0, 0, 0, typeof(BoxCollider), typeof(Animator), typeof(MeshRenderer));
            go.tag = "Bonus";
            OnBonusForShop shop = go.AddComponent<OnBonusForShop>();
            shop.prices = new[] { 100, 200, 400 };
            shop.valuesToAdd = new[] { 2, 4, 8 };
            shop.YposInShop = yInShop;
            set(go.AddComponent<T>());
            return go;
        });
    }

    static GameObject Player(string name)
    {
        GameObject go = Obj(name, null, 0, 0, 0, typeof(Animator), typeof(PlayerMoveVer3));
        go.tag = "Player";
        // The player's box is 1 × 2 × 1, and its LookAt child sits 2 ahead, 1 up.
        go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Obj("LookAt", go, 0, 1, 2);
        return go;
    }

    static void MainMenu()
    {
        Obj("Main Camera", null, 0, 0, -10, typeof(Camera));
        GameObject canvas = Obj("Canvas");
        Button("ButtonStoryMode", canvas);
        Button("ButtonFreeRun", canvas);
        Label("TextTaskOfGame", canvas);
        Label("TextMemoryAttention", canvas);
        Obj("MainMenu", null, 0, 0, 0, typeof(MainMenuController));
    }

    static void Map()
    {
        Obj("Main Camera", null, 0, 0, -10, typeof(Camera));
        Obj("sectionStartLuna");
        Level(1, LevelType.runner, l => l.runnerTargetPoints = 100);
        Level(2, LevelType.DrawLines, l =>
        {
            l.DrawLinesRaws = 3;
            l.DrawLinesLevel = 1;
        });
        Level(3, LevelType.matchThree, l => l.MatchLevelName = "level_1");
        Level(4, LevelType.runner, l => l.runnerTargetPoints = 500);
        Obj("MapController", null, 0, 0, 0, typeof(mapSceneController));
    }

    static void Level(int number, LevelType type, Action<LevelItem> set)
    {
        // Levels stand 3 apart along x: level 1 at 3 and level 4 at 12. Their names keep the
        // parentheses, which Program's argument parsing preserves.
        GameObject go = Obj("Level (" + number + ")", null, number * 3, 0, 0, typeof(BoxCollider));
        go.GetComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        Obj("ImagePassed", go, 0, 1, 0, typeof(SpriteRenderer));
        Obj("TextLevel", go, 0, 0, 0, typeof(TextMesh), typeof(MeshRenderer));
        Obj("ImgPoint", go, 0, 0, 0, typeof(SpriteRenderer));
        // LevelItem is added after its children exist, then given its type, then the per-level
        // settings.
        LevelItem level = go.AddComponent<LevelItem>();
        level.currentLevelType = type;
        set(level);
    }

    static void DrawLines()
    {
        GameObject zero = Obj("ZeroObjInGrid", null, -14, 0, -14);
        VillageControllerDL village = Obj("VillageController", null, 0, 0, 0, typeof(VillageControllerDL)).GetComponent<VillageControllerDL>();
        // The grid's zero object is made first, at (-14, 0, -14), so it can be handed to the
        // village controller.
        village.goZeroObjInGrid = zero;
        Obj("CameraVillage", null, 0, 20, -20, typeof(Animator));
        Obj("CameraVillage2", null, 0, 15, -15, typeof(Camera));
        Obj("FollowPoint");
        // The character is tagged Player, as the runner's player is.
        Obj("Character", null, 0, 0, 0, typeof(Animator)).tag = "Player";
        GameObject canvas = Obj("Canvas");
        // Nothing in the scripts calls these two: the scene's buttons do, as in a Unity scene.
        Button("ButtonRebuild", canvas, village.RebuildLevel);
        Button("ButtonWalk", canvas, village.StartWalk);
    }
}
