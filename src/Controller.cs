/*
 * Drives one endless-runner scene. It gathers UI references and loads track sections, player
 * models and bonus prefabs behind a progress bar. It then switches between the player shop, the
 * bonus shop and a running round. StartGame begins a round by resetting the shared StaticParams
 * state and starting two coroutines: TrackWorker moves passed sections to the front of the track
 * and CurvedChanger flips the world bend, while Update adds score and eases the bend each frame.
 * GameOver stops both loops and either offers a rewarded video, whose completion continues the
 * round through Restart, or shows the final score and saves a new best. In story mode, chosen by
 * the static isStoryMode flag, a round starts as soon as loading ends and the scene returns to the
 * map once the level's target score is passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using VacuumShaders.CurvedWorld;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System.Linq;
using AppodealAds.Unity.Api;

/// <summary>
/// Also serves as the listener for Appodeal rewarded-video callbacks, registered in InitPlugins;
/// those callbacks decide whether a lost round continues or ends.
/// </summary>
public class Controller : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener
{
    /// <summary>
    /// Both events share this parameterless signature; OnGameOver is raised from GameOver after the
    /// game-over panels are set.
    /// </summary>
    public delegate void delGameOver();
    public static event delGameOver OnGameOver;
    public static event delGameOver OnGameStarted;
    
    /// <summary>
    /// Which screen is active; ButtonChangeShopState and the Escape handling in Update branch on
    /// it, and StartGame and GoToMainMenu set it.
    /// </summary>
    public GameMenu currentGameMenu;

    //GAMEOBJECTS
    GameObject goButtonChangeShop;
    [HideInInspector]
    public GameObject startPlatform;
    /// <summary>
    /// Z coordinate from which the next recycled section is placed. Loader and StartGame reset it
    /// to the start platform's far edge, and TrackWorker advances it.
    /// </summary>
    float lastZpos;
    //GAMEOBJECTS

    VacuumShaders.CurvedWorld.CurvedWorld_Controller curvedController;
    /// <summary>
    /// Target of the vertical world bend; Update eases the bend toward it and CurvedChanger flips
    /// it between 6 and -6.
    /// </summary>
    float lerpToY = 6.0f;
    float lerpToX;

    /// <summary>
    /// sectionsToLoad and playersToLoad are inclusive upper indices. With 3, Loader instantiates
    /// section_0 to section_3 and player0 to player3, four of each.
    /// </summary>
    public int sectionsToLoad = 3, playersToLoad = 3, bonusesToLoad = 4, candiesToLoad = 12;

    //REFERENCES
    StaticParams staticParams;
    [HideInInspector]
    public SmoothFollow cameraScript;
    //REFERENCES

    //GAMEOBJECTS
    GameObject goPanelGameover;
    GameObject goPanelInGame;
    GameObject goPanelShopPlayers;
    GameObject goPanelShopBonuses;
    GameObject goPanelLoading;
    GameObject goPanelPanelGameOverClock;
    GameObject goPanelColorChanger;
    GameObject goPanelStorymode;
    Button btnRestart, btnRating, btnMenu, btnPlay,btnButtonWatchVideo, btnButtonShopBonusesBack, btnButtonPaint, btnButtonShowTasks_InGame, ButtonStorymodeBack;
    Transform shopPlayersLookAt, shopBonusesElements;
    Text textScore_InGame, textCoins_InGame, textScoreGameOver, textLoading, ButtonPlay_Text, textTextGameOverClock;
    RectTransform RectTransformImage_ProgressBarProcess;
    public List<GameObject> list_BonusesOnScene = new List<GameObject>();
    //GAMEOBJECTS

    //VARIABLES
    int loadPercent;
    /// <summary>
    /// Set by the watch-video button and read four seconds later by WaitForWatchVideoPressed, which
    /// then clears it.
    /// </summary>
    bool onButtonVideoPressed;
    /// <summary>
    /// Handles kept so that GameOver can stop the exact coroutines that StartGame or Restart
    /// started.
    /// </summary>
    Coroutine trackWorker, curvedChanger;
    /// <summary>
    /// Static, so a mode set before this scene loads is readable here.
    /// </summary>
    public static bool isStoryMode;
    //VARIABLES

    //ANALITICS
    public GoogleAnalyticsV4 componentAnalitycs;

    // ADS
    AdmobVNTIS_Interstitial interstitial;
    private string appKey = "YOUR_APPODEAL_APP_KEY";

    // ADS
    int[] randomMas;
    /// <summary>
    /// Static and filled only while empty, with each section marked DontDestroyOnLoad. When this
    /// scene loads again, the same sections are reused instead of being instantiated a second time.
    /// </summary>
    public static List<GameObject> list_ActiveSections = new List<GameObject>();
    System.Random random = new System.Random();

    /// <summary>
    /// Counts new best scores. CheckIsTimeToReportScore acts once the count exceeds 2, and
    /// istimeToReportScoreShown limits that to one report per app run, since both fields are
    /// static.
    /// </summary>
    public static int timeToReportScore;
    public static bool istimeToReportScoreShown;
    //MANAGER METHODS
    public static Controller instance;
    /// <summary>
    /// Runs before Start, so every UI reference found here is ready for Buttons and Loader. The
    /// loading panel is switched on first so that it covers the scene while Loader works.
    /// </summary>
    void Awake()
    {
        instance = this;
       
        // if memmory less than 512 mb therefore old phone. thats Why we disable light shadows
        if(SystemInfo.systemMemorySize < 512)
        {
            Light l = GameObject.Find("Directional Light").GetComponent<Light>();
            l.shadows = LightShadows.None;
        }

        ((GameObject)Helpers.Find("LoadPanel", typeof(GameObject))).SetActive(true);

        RectTransformImage_ProgressBarProcess = (RectTransform)Helpers.Find("ProgressBarProcess", typeof(RectTransform));

        goPanelLoading = Helpers.Find("LoadPanel");
        goButtonChangeShop = Helpers.Find("ButtonChangeShop");
        goPanelGameover = Helpers.Find("PanelGameOver");
        goPanelInGame = Helpers.Find("PanelInGame");
        goPanelShopPlayers = Helpers.Find("PanelShopPlayers");
        goPanelShopBonuses = Helpers.Find("PanelShopBonuses");
        goPanelPanelGameOverClock = Helpers.Find("PanelGameOverClock");
        goPanelColorChanger = Helpers.Find("PanelColorChanger");
        goPanelStorymode = Helpers.Find("ButtonPromo");

        textScore_InGame = (Text)Helpers.Find("TextScore_InGame", typeof(Text));
        textCoins_InGame = (Text)Helpers.Find("TextCoins_InGame", typeof(Text));
        // Font sizes scale with screen width. For example, a screen 1080 pixels wide gives 1080 /
        // 25 = 43 for the score and coin counters.
        textScore_InGame.fontSize = Screen.width / 25;
        textCoins_InGame.fontSize = Screen.width / 25;


        textTextGameOverClock = (Text)Helpers.Find("TextGameOverClock", typeof(Text));
        textTextGameOverClock.fontSize = Screen.width / 15;
        textScoreGameOver = (Text)Helpers.Find("TextScoreGameOver", typeof(Text));
        textScoreGameOver.fontSize = Screen.width / 20;
        textLoading = (Text)Helpers.Find("TextLoading", typeof(Text));
        textLoading.fontSize = Screen.width / 25;
        ButtonPlay_Text = (Text)Helpers.Find("ButtonPlay_Text", typeof(Text));
        ButtonPlay_Text.fontSize = Screen.width / 20;

        shopPlayersLookAt = (Transform)Helpers.Find("ShopPlayersLookAt", typeof(Transform));
        shopBonusesElements = (Transform)Helpers.Find("ShopBonusesElements", typeof(Transform));

        btnPlay = (Button)Helpers.Find("ButtonPlay_players", typeof(Button));
        btnButtonWatchVideo = (Button)Helpers.Find("ButtonWatchVideo", typeof(Button));
        btnButtonShopBonusesBack = (Button)Helpers.Find("ButtonShopBonusesBack", typeof(Button));
        btnButtonPaint = (Button)Helpers.Find("ButtonPaint", typeof(Button));
        btnButtonShowTasks_InGame = (Button)Helpers.Find("ButtonShowTasks_InGame", typeof(Button));
        ButtonStorymodeBack = (Button)Helpers.Find("ButtonStorymodeBack", typeof(Button));
    
    }
    
    /// <summary>
    /// Hides the in-game HUD, points the camera at the player shop and wires the buttons, then
    /// starts Loader and the fade. Loader spreads its work over many frames, so the rest of Start
    /// runs before loading ends.
    /// </summary>
    void Start()
    {
        goPanelInGame.SetActive(false);

        staticParams = GetComponent<StaticParams>();
        cameraScript = GetComponent<SmoothFollow>();
        cameraScript.lookInFace = true;
        cameraScript.target = shopPlayersLookAt;
    
        Buttons();
        InitPlugins();
        StartCoroutine(Loader());
        StartCoroutine(StaticParams.AutoFade());

        // Story mode shows the level's target score and hides the promo button. Free run clears
        // that text, hides the back-to-map button and switches off the story start section if the
        // map scene left one.
        if (Controller.isStoryMode == true)
        {
            ((GameObject)Helpers.Find("ButtonPromo", typeof(GameObject))).SetActive(false);
            ((Text)Helpers.Find("TextStoryode", typeof(Text))).text = "Need: " + mapSceneController.currentSelectedLevel.runnerTargetPoints.ToString() + " points";
            ManagerGoogle.LogAnalytics("Level_" + mapSceneController.currentSelectedLevel.levelNumber.ToString() + "__Runner_StoryMode");
        }
        else
        {
        ((Text)Helpers.Find("TextStoryode", typeof(Text))).text = string.Empty;
            ButtonStorymodeBack.gameObject.SetActive(false);
            ManagerGoogle.LogAnalytics("Runner_FreeRun");

            if (mapSceneController.sectionStartLuna)
            {
                mapSceneController.sectionStartLuna.SetActive(false);
            }

        }

    }

    /// <summary>
    /// Each listener is added once here. The closing SetActive calls hide both shops, the game-over
    /// panels and the shop switch until Loader reveals the player shop.
    /// </summary>
    void Buttons()
    {
        btnMenu = Helpers.Find("ButtonMenu").GetComponent<Button>();
        btnRating = Helpers.Find("ButtonRating").GetComponent<Button>();
        btnRestart = Helpers.Find("ButtonRestart").GetComponent<Button>();
        //button control
        ((Button)Helpers.Find("ButtonBackToMenu", typeof(Button))).onClick.AddListener(delegate {
            StartCoroutine(StaticParams.AutoFade("mainmenu", false));
        });

        btnMenu.onClick.AddListener(delegate {
            GoToMainMenu();
        });

        // The leaderboard button activates Play Games and signs the user in, then reports the
        // saved best score and opens the leaderboard if the report succeeds.
        btnRating.onClick.AddListener(delegate
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
            bool signedInBefore = Social.localUser.authenticated;
            Social.localUser.Authenticate((bool success) =>
            {
                if (Social.localUser.authenticated == true && !signedInBefore)
                {

                    Social.ReportScore(PlayerPrefs.GetInt("BestScore"), "YOUR_LEADERBOARD_ID", success2 =>
                    {
                        if (success2)
                        {
                            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                        }
                    });
                }
            });

            // Users who were already signed in are reported here, without waiting for the
            // authentication callback; the callback reports only a new sign-in.
            if (signedInBefore == true)
            {

                Social.ReportScore(PlayerPrefs.GetInt("BestScore"), "YOUR_LEADERBOARD_ID", success =>
                  {
                      if (success)
                      {
                          ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                      }
                  });
            }

        });

        // In story mode the restart button replays the level directly; in free run it returns to
        // the player shop.
        btnRestart.onClick.AddListener(delegate
        {
            if (Controller.isStoryMode)
            {
                StartCoroutine(RestartStoryMode());
            }
            else
            {
                GoToMainMenu();
            }
        });

        goButtonChangeShop.GetComponent<Button>().onClick.AddListener(delegate {
            ButtonChangeShopState();
        });


        btnButtonShopBonusesBack.onClick.AddListener(delegate {
            ButtonChangeShopState();
        });

        btnPlay.onClick.AddListener(delegate {
            StartGame();
        });

        Helpers.Find("ButtonSounds").GetComponent<Button>().onClick.AddListener(delegate {
            SoundMusicController.SwitchON_OFFSound();
        });

        // The flag tells WaitForWatchVideoPressed that the player chose the video, so it does not
        // send them back to the menu.
        btnButtonWatchVideo.onClick.AddListener(delegate {
            onButtonVideoPressed = true;

            goPanelPanelGameOverClock.SetActive(false);
            goPanelGameover.SetActive(true);

            Appodeal.show(Appodeal.REWARDED_VIDEO);
        });

        // Each press toggles the colour panel.
        btnButtonPaint.onClick.AddListener(delegate {
            if (goPanelColorChanger.activeInHierarchy)
            {
                goPanelColorChanger.SetActive(false);
            }
            else
            {
                goPanelColorChanger.SetActive(true);
            }

        });
        // Setting isGameOver first stops Update from scoring or checking the level target while
        // the fade to the map runs.
        ButtonStorymodeBack.onClick.AddListener(delegate {
            StaticParams.isGameOver = true;
            NullParams();
            StartCoroutine(StaticParams.AutoFade("map", true));
        });

        goPanelShopPlayers.SetActive(true);
        goPanelGameover.SetActive(false);
        goPanelShopPlayers.SetActive(false);
        goPanelShopBonuses.SetActive(false);
        goButtonChangeShop.SetActive(false);
        goPanelPanelGameOverClock.SetActive(false);
        goPanelColorChanger.SetActive(false);
    }

    /// <summary>
    /// The sections outlive this scene, so they are parked far behind at z = -3000 rather than
    /// destroyed. The check on each entry skips sections that Unity has already destroyed.
    /// </summary>
    void OnDisable()
    {
        if (list_ActiveSections.Count > 0)
        {
            foreach (GameObject go in list_ActiveSections)
            {
                if (go)
                {
                    go.transform.position = new Vector3(0, 0, -3000);
                }
            }
        }

    }

    /// <summary>
    /// Spreads the reset, the return to the shop and the new round across separate frames, so each
    /// step's object changes are in place before the next step starts.
    /// </summary>
    IEnumerator RestartStoryMode()
    {
        yield return new WaitForEndOfFrame();
        NullParams();
        yield return new WaitForEndOfFrame();
        GoToMainMenu();
        yield return new WaitForEndOfFrame();
        StartGame();
    }

    /// <summary>
    /// Instantiates everything a round needs over many frames and moves the progress bar, whose x
    /// scale is loadPercent / 100. It must finish before StartGame, which relies on startPlatform
    /// and curvedController being set here.
    /// </summary>
    IEnumerator Loader()
    {
        yield return new WaitForEndOfFrame();

        //LOAD COINS

        staticParams.list_Candies.Add(Resources.Load<GameObject>("RoadElements/Candies/Coin"));


        startPlatform = Instantiate(Resources.Load("Sections/sectionStart") as GameObject);
        startPlatform.name = "sectionStart";
        // The track begins at the start platform's far edge: its z plus its terrainSizeZ.
        lastZpos = startPlatform.transform.position.z + startPlatform.GetComponent<Track>().terrainSizeZ;

        loadPercent = 2;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();
        //LOAD SECTION
        int count = 0;
        int percentToAdd = 80 / sectionsToLoad;
        // Skipped when the sections survived an earlier load of this scene.
        if (list_ActiveSections.Count == 0)
        {
            while (count <= sectionsToLoad)
            {
                GameObject go = Instantiate(Resources.Load("Sections/section_" + count.ToString()) as GameObject);
                go.name = "section_" + count.ToString();
                go.transform.position = new Vector3(0, 0, -200f);
                DontDestroyOnLoad(go);
                list_ActiveSections.Add(go);
                count++;
                // Integer division. With sectionsToLoad 3, each section adds 78 / 4 = 19, so the
                // bar goes from 2 to 78 percent.
                loadPercent += 78 / (sectionsToLoad + 1);
                yield return new WaitForEndOfFrame();

                textLoading.text = "Loading... " + loadPercent.ToString() + "%";
                RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f,RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
            }
        }
        yield return new WaitForEndOfFrame();

        //LOAD PLAYERS
        count = 0;
        loadPercent = 80;
        // With playersToLoad 3, each player adds 10 / 4 = 2, so the bar goes from 80 to 88.
        percentToAdd = 10 / (playersToLoad + 1);
        while (count <= playersToLoad)
        {
            GameObject go = Instantiate(Resources.Load("player" + count.ToString()) as GameObject);
            go.name = "player" + count.ToString();
            GetComponent<ShopControllerPlayers>().list_Players.Add(go);
            GetComponent<ShopControllerPlayers>().list_Players[count].SetActive(true);

            loadPercent += percentToAdd;
 
            textLoading.text = "Loading... " + loadPercent.ToString() + "%";
            RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
            count++;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();

        GetComponent<ShopControllerPlayers>().InitShop();


        yield return new WaitForEndOfFrame();


        // The curved-world components are added to the main camera at runtime. The X bend is fixed
        // at -5, while Update animates the Y bend.
        GameObject camera = GameObject.Find("Main Camera");
       camera.AddComponent<CurvedWorld_Controller>();


        yield return new WaitForEndOfFrame();
        camera.AddComponent<CurvedWorld_EagleEye>();


        camera.GetComponent<CurvedWorld_Controller>()._V_CW_Bend_X = -5.0f;
        curvedController = camera.GetComponent<CurvedWorld_Controller>();


        //LOAD BONUSES SHOP
        count = 0;
        loadPercent = 95;
        percentToAdd = 70;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);

        // Each bonus prefab registers its shop price with the bonus shop and is added to
        // StaticParams.list_Bonuses, so the load order here sets the list order.
        GameObject parent = GameObject.Find("ShopBonusesElements");
        GameObject res = Resources.Load("RoadElements/Bomb") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);

        loadPercent = 96;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();

        res = Resources.Load("RoadElements/Magnet") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);


        loadPercent = 97;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();


        res = Resources.Load("RoadElements/Shield") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);

        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();

        res = Resources.Load("RoadElements/Turbo") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);

        loadPercent = 99;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();

        res = Resources.Load("RoadElements/ScoreX2") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);

        loadPercent = 99;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();

        res = Resources.Load("RoadElements/CoinsX2") as GameObject;
        GetComponent<ShopControllerBonusesSlider>().AwakeStorePrices(res.GetComponent<OnBonusForShop>());
        staticParams.list_Bonuses.Add(res);

        loadPercent = 100;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        yield return new WaitForEndOfFrame();





        //END 

        loadPercent = 100;
        textLoading.text = "Loading... " + loadPercent.ToString() + "%";
        RectTransformImage_ProgressBarProcess.localScale = new Vector3(loadPercent * 0.01f, RectTransformImage_ProgressBarProcess.localScale.y, RectTransformImage_ProgressBarProcess.localScale.z);
        // Tells other scripts that loading is over. The player shop and the shop switch appear
        // only now, which is what lets the player press Play.
        StaticParams.isLoadCompleted = true;

    
        goPanelShopPlayers.SetActive(true);
        goButtonChangeShop.SetActive(true);
        goPanelLoading.SetActive(false);

        // Releases the loaded assets that are no longer referenced after instantiation.
        Resources.UnloadUnusedAssets();
        Debug.Log("end");

        //INIT PLUGINS
        InitPlugins();

        if (Controller.isStoryMode)
        {
            StartGame();
        }
    }

    /// <summary>
    /// Registers this object for rewarded-video callbacks and starts push notifications with
    /// HandleNotification as the handler.
    /// </summary>
    void InitPlugins()
    {
        //APPODEAL INIT

        Appodeal.setRewardedVideoCallbacks(this);

        //PUSH INIT
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
    }

    /// <summary>
    /// Push-notification callback passed to OneSignal.Init. Only payloads that carry a "money" key
    /// change the saved balance, and PlayerPrefs.Save writes it to disk at once. int.Parse throws
    /// if a value is not an integer.
    /// </summary>
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (additionalData != null && additionalData.ContainsKey("money"))
        {
            foreach (KeyValuePair<string, object> pair in additionalData)
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + int.Parse(pair.Value.ToString()));
                PlayerPrefs.Save();
            }
        }
    }
    //MANAGER METHODS

    //MAIN GAME METHODS
    public void ButtonChangeShopState()
    {
        // Toggles between the player shop and the bonus shop, swapping the shown shop and the
        // camera target. In the game state it does nothing.
        if(currentGameMenu == GameMenu.shopPlayer)
        {
            Debug.Log("Message");
            GetComponent<ShopControllerBonusesSlider>().StartShopBonuses();
            GetComponent<ShopControllerPlayers>().HideOtherPlayers();
            currentGameMenu = GameMenu.shopBonus;

            cameraScript.target = shopBonusesElements;
            cameraScript.lookInFace = false;
        }else if(currentGameMenu == GameMenu.shopBonus)
        {
            GetComponent<ShopControllerBonusesSlider>().HideShop();
            GetComponent<ShopControllerPlayers>().StartShopPlayers();
            currentGameMenu = GameMenu.shopPlayer;

            cameraScript.target = shopPlayersLookAt;
            cameraScript.lookInFace = true;
        }
    }

    /// <summary>
    /// Requires Loader to have finished, since it uses curvedController and startPlatform.
    /// </summary>
    public void StartGame()
    {
        goButtonChangeShop.SetActive(false);
        GetComponent<ShopControllerPlayers>().HideOtherPlayers();
        currentGameMenu = GameMenu.game;
        StaticParams.isGameOver = false;
        cameraScript.enabled = true;

        StaticParams.player.GetComponent<Animator>().Play("Run");
        curvedController.pivotPoint = StaticParams.player.transform;
        cameraScript.lookInFace = false;
        goPanelInGame.SetActive(true);
     
        //SETTINGS
        StaticParams.isGameOver = false;
        // Clears the previous round's score, multipliers and bonus effects before the track is
        // rebuilt.
        NullParams();
        lastZpos = startPlatform.transform.position.z + startPlatform.GetComponent<Track>().terrainSizeZ;

        foreach (GameObject go in list_ActiveSections)
        {

            // A section at z = -222 counts as passed once the player's z exceeds -222 + 2 *
            // terrainSizeZ, so TrackWorker moves the sections ahead one by one, starting from the
            // freshly reset lastZpos.
            go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -222.0f);
        }


        trackWorker = StartCoroutine(TrackWorker());
        curvedChanger = StartCoroutine(CurvedChanger());

        // The camera follows the player's child named "LookAt"; if several children match, the
        // last one found wins.
        foreach (Transform go in StaticParams.player.GetComponentsInChildren<Transform>())
        {
            if (go.name == "LookAt")
            {
                cameraScript.target = go;
            }
        }

    }

    /// <summary>
    /// Puts the player back at the origin with a stand-up animation and shows the player shop with
    /// the camera facing it.
    /// </summary>
    void GoToMainMenu()
    {
        goPanelGameover.SetActive(false);

        StaticParams.player.transform.position = Vector3.zero;
        StaticParams.player.GetComponent<Animator>().Play("standUpFromBack");

        cameraScript.target = shopPlayersLookAt;
        cameraScript.lookInFace = true;

        GetComponent<ShopControllerPlayers>().StartShopPlayers();
        currentGameMenu = GameMenu.shopPlayer;

        goButtonChangeShop.SetActive(true);
        goPanelInGame.SetActive(false);
    }

    /// <summary>
    /// Starts TrackWorker and CurvedChanger again, which GameOver stopped, and keeps score and
    /// lastZpos so the round continues.
    /// </summary>
    public void Restart()
    {
        goPanelGameover.SetActive(false);
        // The player's revival runs as its own coroutine; the track loops restart at once without
        // waiting for it.
        StartCoroutine(StaticParams.player.GetComponent<PlayerMoveVer3>().Alive());
        trackWorker = StartCoroutine(TrackWorker());
        curvedChanger = StartCoroutine(CurvedChanger());
    }

    public void GameOver()
    {
        // The round's loops stop here; StartGame or Restart starts them again.
        StopCoroutine(trackWorker);
        StopCoroutine(curvedChanger);
        // If a rewarded video is ready, the player gets a four-second offer to watch it and
        // continue. Otherwise the loss is final: the best score is saved, an interstitial is shown
        // and the leaderboard report is checked.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            goPanelPanelGameOverClock.SetActive(true);
            textTextGameOverClock.text = "Save your score: " + ((int)StaticParams.score).ToString() + "\nAnd continue!";
            StartCoroutine(WaitForWatchVideoPressed(string.Empty));
        }
        else
        {
            goPanelGameover.SetActive(true);

            // A best score is stored only when strictly higher than the saved one, and each new
            // best counts toward timeToReportScore.
            if (PlayerPrefs.GetInt("BestScore") < (int)StaticParams.score)
            {
                timeToReportScore++;
                PlayerPrefs.SetInt("BestScore", (int)StaticParams.score);
            }
            textScoreGameOver.text = "Score: " + ((int)StaticParams.score).ToString() + "\nBest: " + PlayerPrefs.GetInt("BestScore").ToString();
            ManagerGoogle.ShowInterstitial();
            CheckIsTimeToReportScore();
        }
        

        OnGameOver.Invoke();

        TaskController.instance.OnGameoverCheckCompletedTasks();

    }

    /// <summary>
    /// Runs while the video offer stands, with the tasks button disabled. If the video button was
    /// not pressed within four seconds, the loss becomes final and the player returns to the shop.
    /// The flag is cleared at the end so that the next offer starts fresh.
    /// </summary>
    IEnumerator WaitForWatchVideoPressed(string _string)
    {
        textScoreGameOver.text = "Waiting for video...";
        btnButtonShowTasks_InGame.interactable = false;
        yield return new WaitForSeconds(4.0f);
        if(onButtonVideoPressed == false)
        {
            if (PlayerPrefs.GetInt("BestScore") < (int)StaticParams.score)
            {
                timeToReportScore++;
                PlayerPrefs.SetInt("BestScore", (int)StaticParams.score);
            }
            goPanelPanelGameOverClock.SetActive(false);
            GoToMainMenu();
            ManagerGoogle.ShowInterstitial();
            CheckIsTimeToReportScore();
        }

        btnButtonShowTasks_InGame.interactable = true;
        onButtonVideoPressed = false;
        yield return null;
    }

    public IEnumerator VideoClosed()
    {
        // Hiding this panel is how onRewardedVideoClosed tells a finished video from a skipped
        // one; the one-second wait comes before play resumes.
        goPanelGameover.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        Restart();
    }

    /// <summary>
    /// Resets every per-round value in StaticParams and MagnetController. It also strips the
    /// player's active bonus effects: the score and coin doubler components, the named effect
    /// children and the bonuses left on the track.
    /// </summary>
    void NullParams()
    {
        StaticParams.score = 0;
        StaticParams.scoreMultiplyer = 1;
        StaticParams.coinsMultiplyer = 1;
        StaticParams.speedMultiplyer = 1.0f;
        StaticParams.scoreInMemory = 0;
        StaticParams.player.GetComponent<PlayerMoveVer3>().god = false;
        if (StaticParams.player.GetComponent<OnPlayerScoreX2>())
        {
            Destroy(StaticParams.player.GetComponent<OnPlayerScoreX2>());
        }
        if (StaticParams.player.GetComponent<OnPlayerCoinsX2>())
        {
            Destroy(StaticParams.player.GetComponent<OnPlayerCoinsX2>());
        }

        MagnetController.isMagnetActive = false;
        MagnetController.magnetTimer = 0.0f;
        MagnetController.playerHaveMagnet = false;
        // Destroy takes effect at the end of the frame, so destroying children inside this loop
        // over the player's transform does not disturb the iteration.
        foreach(Transform go in StaticParams.player.transform)
        {
            if(go.name == "MagicEffectShield(Clone)")
            {
                Destroy(go.gameObject);
            }else if(go.name == "MagnetOnPlayer")
            {
                Destroy(go.gameObject);
            }else if(go.name == "FxSpeedFront(Clone)")
            {
                Destroy(go.gameObject);
            }
        }

        foreach(GameObject go in list_BonusesOnScene)
        {
            Destroy(go);
        }
        list_BonusesOnScene.Clear();
    }

    /// <summary>
    /// Every 7 seconds, flips the bend target once the bend's magnitude equals the target's. Update
    /// moves the bend 0.4 per second, so a swing from 6 to -6 takes 30 seconds, and the flip comes
    /// at the first check after that.
    /// </summary>
    IEnumerator CurvedChanger()
    {
        while (true)
        {
            yield return new WaitForSeconds(7.0f);
            if (Mathf.Abs(curvedController._V_CW_Bend_Y) == Mathf.Abs(lerpToY))
            {
                if (lerpToY == 6.0f)
                {
                    lerpToY = -6.0f;
                }
                else
                {
                    lerpToY = 6;
                }
            }
        }
    }


    /// <summary>
    /// Every 0.3 seconds, visits the sections in a fresh random order. A section whose z lies
    /// within two section lengths ahead of the player animates, and the others stop.
    /// </summary>
    IEnumerator TrackWorker()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);

            // Ordering by random keys shuffles the indices, which varies which passed section is
            // placed next.
            randomMas = Enumerable.Range(0, list_ActiveSections.Count).OrderBy(n => random.Next()).ToArray();

            foreach (int go in randomMas)
            {
                if (list_ActiveSections[go].transform.position.z < StaticParams.player.transform.position.z + list_ActiveSections[go].GetComponent<Track>().terrainSizeZ * 2.0f)
                {
                    list_ActiveSections[go].GetComponent<Track>().StartRotateAnimations();
                }
                else
                {
                    list_ActiveSections[go].GetComponent<Track>().StopRotateAnimations();
                }
                // A section whose z plus two lengths is behind the player moves to lastZpos +
                // terrainSizeZ, and lastZpos advances by two lengths. For example, with lastZpos
                // 100 and a length of 50, the section goes to 150 and the next placement starts
                // from 200.
                if (list_ActiveSections[go].transform.position.z + (list_ActiveSections[go].GetComponent<Track>().terrainSizeZ) * 2.0f < StaticParams.player.transform.position.z)
                {
                    list_ActiveSections[go].transform.position = new Vector3(list_ActiveSections[go].transform.position.x, list_ActiveSections[go].transform.position.y, lastZpos + list_ActiveSections[go].GetComponent<Track>().terrainSizeZ);
                    lastZpos += list_ActiveSections[go].GetComponent<Track>().terrainSizeZ * 2.0f;
                    list_ActiveSections[go].GetComponent<Track>().ShowHiddenAgain();

                    // Sections at indices divisible by 3 (0 and 3 when there are four) drop a
                    // bonus each time they are moved.
                    if(go % 3 == 0)
                    {
                        list_ActiveSections[go].GetComponent<Track>().DropBonus();
                    }
                }
            }
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            StaticParams.player.GetComponent<Animator>().Play("burrowUp");
        }

        // While a round runs, this checks the story target, eases the bend and adds score.
        // Otherwise Escape quits from the player shop or returns from the bonus shop; in the game
        // state Escape does nothing.
        if (!StaticParams.isGameOver)
        {
            if (isStoryMode)
            {
                if (StaticParams.score > mapSceneController.currentSelectedLevel.runnerTargetPoints)
                {
                    // isGameOver is set before LevelStoryModeEnd starts, so this check fires once.
                    StaticParams.isGameOver = true;
                    StartCoroutine(LevelStoryModeEnd());
                }
            }

            // Moves the bend at most 0.4 units per second toward lerpToY.
            curvedController._V_CW_Bend_Y = Mathf.MoveTowards(curvedController._V_CW_Bend_Y, lerpToY, Time.deltaTime * 0.4f);

            ScoreWorker();

        }else if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (currentGameMenu == GameMenu.shopPlayer)
            {
                Application.Quit();
            }
            else if (currentGameMenu == GameMenu.shopBonus)
            {
                ButtonChangeShopState();
            }
        }
    }

    IEnumerator LevelStoryModeEnd()
    {
        // The key is dropped first, and the fade to the map follows three seconds later.
        StaticParams.DropKey();
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(StaticParams.AutoFade("map", true));
    }

    void ScoreWorker()
     {
        // Score grows 10 points per second times scoreMultiplyer, for example 20 per second under
        // a doubler.
        StaticParams.score += Time.deltaTime * 10 * StaticParams.scoreMultiplyer;
        textScore_InGame.text = ((int)StaticParams.score).ToString();
        textCoins_InGame.text = PlayerPrefs.GetInt("money").ToString();

        // Each time the integer score lands on a multiple of 100, speed rises by 0.1.
        // scoreInMemory stops later frames holding the same value from adding again, and rises
        // stop once the multiplier reaches 3.0, about 20 steps from 1.0.
        if ((int)StaticParams.score % 100 == 0 && StaticParams.scoreInMemory != (int)StaticParams.score)
        {
            if (StaticParams.speedMultiplyer < 3.0f)
            {
                StaticParams.scoreInMemory = (int)StaticParams.score;
                StaticParams.speedMultiplyer += 0.1f;
            }
        }
    }

    void OnApplicationQuit()
    {
        // Ends the analytics session when the application quits.
        componentAnalitycs.StopSession();
    }
    //MAIN GAME METHODS
    // ADS EVENTS
    public void onRewardedVideoLoaded()
    {
        print("Rewarded Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Rewarded Video failed");
    }

    public void onRewardedVideoShown()
    {
        print("Rewarded Video opened");
    }

    public void onRewardedVideoClosed()
    {
        print("Rewarded Video closed");
        // Closed before its end, so VideoClosed has not hidden the game-over panel: the loss
        // stands and the score is saved as after a normal loss.
        if (goPanelGameover.activeSelf)
        {
            if (PlayerPrefs.GetInt("BestScore") < (int)StaticParams.score)
            {
                timeToReportScore++;
                PlayerPrefs.SetInt("BestScore", (int)StaticParams.score);
            }
            textScoreGameOver.text = "Score: " + ((int)StaticParams.score).ToString() + "\nBest: " + PlayerPrefs.GetInt("BestScore").ToString();
            CheckIsTimeToReportScore();
        }
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        // A finished video continues the round through VideoClosed; the amount and name of the
        // reward are not used.
        StartCoroutine(VideoClosed());
    }

    void CheckIsTimeToReportScore()
    {
        // Acts only after more than two new best scores and only once per app run. It signs in
        // through Play Games, reports the saved best score and shows the leaderboard if the report
        // succeeds.
        if(timeToReportScore > 2 && istimeToReportScoreShown == false)
        {
            istimeToReportScoreShown = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
            bool signedInBefore = Social.localUser.authenticated;
            Social.localUser.Authenticate((bool success) =>
            {
                if (Social.localUser.authenticated == true && !signedInBefore)
                {

                    Social.ReportScore(PlayerPrefs.GetInt("BestScore"), "YOUR_LEADERBOARD_ID", success2 =>
                    {
                        if (success2)
                        {
                            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                        }
                    });
                }
            });

            // Reports straight away if the user was already signed in; the authentication callback
            // reports only a new sign-in.
            if (signedInBefore == true)
            {

                Social.ReportScore(PlayerPrefs.GetInt("BestScore"), "YOUR_LEADERBOARD_ID", success2 =>
                {
                    if (success2)
                    {
                        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
                    }
                });
            }
        }
    }
    // ADS EVENTS

}
