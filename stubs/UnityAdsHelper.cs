// Stand-in for the Unity Ads helper (an ad service): an ad is always ready, and showing one prints it.
using System;

public static class UnityAdsHelper
{
    public static bool IsReady(string zoneId)
    {
        return true;
    }

    public static void ShowAd(string zoneId, Action handleFinished, Action handleSkipped, Action handleFailed, Action onContinue)
    {
        Console.WriteLine("unity ads: ad shown");
    }
}
