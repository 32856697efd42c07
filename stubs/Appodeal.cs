// Stand-in for the Appodeal ads SDK: a plain replacement with only the members that AdsManager
// calls. The ad types asked for at initialize count as loaded; show prints the ad; no network.
using System;
using System.Collections.Generic;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public static string appKey;
        public static int loaded;
        public static List<int> shown = new List<int>();

        public static void initialize(string appKey, int adTypes)
        {
            Appodeal.appKey = appKey;
            loaded = adTypes;
            shown.Clear();
        }

        // An interstitial (type 1) already loaded is reported to the new listener.
        public static void setInterstitialCallbacks(Common.IInterstitialAdListener listener)
        {
            if (isLoaded(1))
            {
                listener.onInterstitialLoaded();
            }
        }

        public static bool isLoaded(int adType) => (loaded & adType) != 0;

        public static void show(int adType)
        {
            if (isLoaded(adType))
            {
                shown.Add(adType);
                Console.WriteLine("ad shown: type " + adType);
            }
        }
    }
}
