// Stand-in for the AdMob plugin and Unity Ads: no ad is fetched or drawn. Each call prints what
// it would show, Admob keeps which banners are up, and a video ad is always ready.
using System;
using System.Collections.Generic;

namespace admob
{
    public enum AdSize { Banner, MediumRectangle }

    public enum AdPosition { TOP_LEFT, MIDDLE_LEFT }

    public class Admob
    {
        static readonly Admob instance = new Admob();

        public readonly HashSet<string> banners = new HashSet<string>();

        public static Admob Instance() => instance;

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            banners.Add(instanceName);
            Console.WriteLine("banner " + instanceName + " shown: " + size + " at " + position);
        }

        public void removeBanner(string instanceName)
        {
            if (banners.Remove(instanceName)) Console.WriteLine("banner " + instanceName + " removed");
        }

        public void removeNativeBanner(string instanceName)
        {
            if (banners.Remove(instanceName)) Console.WriteLine("native banner " + instanceName + " removed");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show() => Console.WriteLine("video ad shown");
    }
}
