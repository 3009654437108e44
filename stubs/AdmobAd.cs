// Stand-in for the AdmobAd plugin (outside library, an ad service): prints each request, keeps it in Requests, and shows nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType
    {
        BANNER,
        MEDIUM_RECTANGLE
    }

    public enum AdLayout
    {
        TopCenter,
        BottomCenter
    }

    // Every request made, in order, as the line printed for it (a test can read and clear it).
    public static readonly List<string> Requests = new List<string>();

    private static AdmobAd instance;

    public static AdmobAd Instance()
    {
        if (instance == null)
        {
            instance = new AdmobAd();
        }
        return instance;
    }

    public void LoadBannerAd(BannerAdType type, AdLayout layout)
    {
        Record("LoadBannerAd " + type + " " + layout);
    }

    public void LoadBannerAd(BannerAdType type, AdLayout layout, Vector2 offset, bool useDp)
    {
        Record(string.Format(CultureInfo.InvariantCulture, "LoadBannerAd {0} {1} offset ({2}, {3}) {4}",
            type, layout, offset.x, offset.y, useDp));
    }

    public void LoadInterstitialAd(bool showWhenLoaded)
    {
        Record("LoadInterstitialAd " + showWhenLoaded);
    }

    public void DestroyBannerAd()
    {
        Record("DestroyBannerAd");
    }

    private static void Record(string request)
    {
        Requests.Add(request);
        Debug.Log("AdMob: " + request);
    }
}
