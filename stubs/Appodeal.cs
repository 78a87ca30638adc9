// Stand-in for the Appodeal ads plugin (AppodealAds.Unity.Api, AppodealAds.Unity.Common): no ad is
// fetched or shown; initialize makes its types loaded, a rewarded video's show calls the listener,
// and a shown type is loaded again only where auto-cache is on. The host can take the rewarded
// video away, as when a phone has no connection, or have the viewer close it before its end.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, SKIPPABLE_VIDEO = 2, BANNER_BOTTOM = 8, REWARDED_VIDEO = 128;

        static int loaded, autoCache, unavailable;
        static IRewardedVideoAdListener listener;

        /// <summary>The host's `video close`: the viewer closes each rewarded video before its end.</summary>
        public static bool closedBeforeEnd;

        public static void setLogging(bool logging) { }
        public static void confirm(int adTypes) { }

        public static void initialize(string appKey, int adTypes)
        {
            adTypes &= ~unavailable;
            loaded |= adTypes;
            if ((adTypes & REWARDED_VIDEO) != 0) listener?.onRewardedVideoLoaded();
        }

        public static void setAutoCache(int adTypes, bool autoCache) =>
            Appodeal.autoCache = autoCache ? Appodeal.autoCache | adTypes : Appodeal.autoCache & ~adTypes;

        /// <summary>The host's `video off` and `video on`: no rewarded video can be loaded while off.</summary>
        public static void SetVideoAvailable(bool available)
        {
            unavailable = available ? 0 : REWARDED_VIDEO;
            if (available) initialize("", REWARDED_VIDEO);
            else loaded &= ~REWARDED_VIDEO;
        }

        public static bool isLoaded(int adTypes) => (loaded & adTypes) == adTypes;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) => listener = rewardedVideoListener;

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            if (adTypes == BANNER_BOTTOM)
            {
                Console.WriteLine("Ad: bottom banner shown");
                return true;
            }
            Console.WriteLine("Ad: rewarded video shown");
            if ((autoCache & adTypes) == 0) loaded &= ~adTypes;
            listener?.onRewardedVideoShown();
            if (!closedBeforeEnd) listener?.onRewardedVideoFinished(1, "continue");
            listener?.onRewardedVideoClosed();
            return true;
        }
    }

    /// <summary>Targeting for the ads; the stand-in only keeps it.</summary>
    public class UserSettings
    {
        public enum Alcohol { NEGATIVE, NEUTRAL, POSITIVE }
        public enum Smoking { NEGATIVE, NEUTRAL, POSITIVE }
        public enum Gender { OTHER, MALE, FEMALE }
        public enum Relation { OTHER, SINGLE, DATING, MARRIED }
        public enum Occupation { OTHER, WORK, SCHOOL, UNIVERSITY }

        public Dictionary<string, object> values = new Dictionary<string, object>();

        UserSettings Set(string key, object value)
        {
            values[key] = value;
            return this;
        }

        public UserSettings setAlcohol(Alcohol a) => Set("alcohol", a);
        public UserSettings setSmoking(Smoking s) => Set("smoking", s);
        public UserSettings setGender(Gender g) => Set("gender", g);
        public UserSettings setRelation(Relation r) => Set("relation", r);
        public UserSettings setInterests(string i) => Set("interests", i);
        public UserSettings setOccupation(Occupation o) => Set("occupation", o);
    }
}
