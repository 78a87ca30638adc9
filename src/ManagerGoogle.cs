/*
 * Keeps one persistent holder of the ad and analytics objects and exposes static calls for
 * interstitials and for screen or event logging. The first instance to wake finds both objects and
 * marks them, and itself, to survive scene loads. It then starts Appodeal rewarded video with auto
 * caching and shows a bottom banner. Later instances see the static reference already set and skip
 * all of this setup.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class ManagerGoogle : MonoBehaviour {

    public static AdmobVNTIS_Interstitial admobVNTIS_Interstitial;
    public static GoogleAnalyticsV4 googleAnalyticsV4;

    string appKey = "YOUR_APPODEAL_APP_KEY";

    void Awake()
    {
        if (!admobVNTIS_Interstitial)
        {
            DontDestroyOnLoad(this);

            admobVNTIS_Interstitial = FindObjectOfType<AdmobVNTIS_Interstitial>();
            googleAnalyticsV4 = FindObjectOfType<GoogleAnalyticsV4>();

            DontDestroyOnLoad(admobVNTIS_Interstitial.gameObject);
            DontDestroyOnLoad(googleAnalyticsV4.gameObject);

            UserSettings settings = new UserSettings();
            settings.setAlcohol(UserSettings.Alcohol.POSITIVE).setSmoking(UserSettings.Smoking.POSITIVE).setGender(UserSettings.Gender.FEMALE).setRelation(UserSettings.Relation.SINGLE).setInterests("gym, cars, cinema, pony").setOccupation(UserSettings.Occupation.OTHER);

            Appodeal.setLogging(true);
            Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
            Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO);

            Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, true);
            Appodeal.initialize(appKey, Appodeal.BANNER_BOTTOM);
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }
    }

    void Start()
    {
        if (admobVNTIS_Interstitial)
        {
            googleAnalyticsV4.StartSession();
        }
    }

    /// <summary>
    /// Shows the current interstitial, then asks for the next one to be prepared.
    /// </summary>
    public static void ShowInterstitial()
    {
        admobVNTIS_Interstitial.showInterstitial();  
        admobVNTIS_Interstitial.prepareInterstitial();
    }

    /// <summary>
    /// Logs an event with the scene as category and the level as action, then logs the screen view.
    /// Both static log methods need Awake to have found the analytics object.
    /// </summary>
    public static void LogAnalytics(string _scene, string _level)
    {
        googleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory(_scene).SetEventAction(_level));
        googleAnalyticsV4.LogScreen(_scene);
    }

    public static void LogAnalytics(string _scene)
    {
        googleAnalyticsV4.LogScreen(_scene);
    }

    void OnApplicationQuit()
    {
        googleAnalyticsV4.StopSession();
        googleAnalyticsV4.Dispose();
    }
}
