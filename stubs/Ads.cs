// Stand-in for the ad service: no ad is shown. It logs each call and keeps what would be on
// screen for the host to read.
using System.Collections.Generic;
using UnityEngine;

public enum MyAdsTypes { AdsTypeInterstitial, AdsTypeBanner }

public class MyAdsManager
{
    public static MyAdsManager Instance { get; } = new MyAdsManager();

    public string Banner { get; private set; }
    public readonly List<string> Interstitials = new List<string>();

    public void ShowAd(MyAdsTypes type, string placement)
    {
        Debug.Log("Ad " + type + ": " + placement);
        if (type == MyAdsTypes.AdsTypeBanner)
            Banner = placement;
        else
            Interstitials.Add(placement);
    }

    public void closeBanner()
    {
        Debug.Log("Ad banner closed");
        Banner = null;
    }

    public void onExit() => Application.Quit();
}
