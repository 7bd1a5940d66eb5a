// Stand-in for the AdMob plug-in (an ad service): it prints what it shows and reports each ad loaded
// through its handler.
using System;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        static Admob instance;
        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;
        public event AdmobEventHandler nativeBannerEventHandler;

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, interstitialId);
        }

        /// <summary>
        /// Size and margin are ignored here; the plug-in places a banner of that size and margin,
        /// while this stub only prints and reports it loaded.
        /// </summary>
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Console.WriteLine("admob: banner " + instanceName + " shown at " + position);
            bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
        }

        public void showInterstitial()
        {
            Console.WriteLine("admob: interstitial shown");
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }
}
