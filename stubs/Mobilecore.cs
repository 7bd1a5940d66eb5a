// Stand-in for the MobileCore plug-in (an ad service): opening a link prints the link.
using System;
using UnityEngine;

namespace UnityAndroid
{
    public class MobilecoreUserProperties
    {
        public void setAgeRange(int from, int to) { }
        public void setGender(int gender) { }
    }

    public class MobilecoreAndroid
    {
        public MobilecoreAndroid(string appId, int logLevel, GameObject listener, MobilecoreUserProperties properties, string[] adUnits) { }

        public void OpenUrl(string url, bool inApp)
        {
            Console.WriteLine("mobilecore: opens " + url);
        }
    }
}
