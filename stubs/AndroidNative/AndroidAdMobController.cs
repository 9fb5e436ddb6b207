// Stand-in for Stan's Android Native AdMob controller (ads: plain): ads never load, so nothing is shown.
using System;
using UnityEngine;

public class AndroidAdMobController
{
    public void Init(string adUnitId)
    {
    }

    public void SetInterstisialsUnitID(string adUnitId)
    {
    }

    public void LoadInterstitialAd()
    {
    }

    public void ShowInterstitialAd()
    {
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        return new GoogleMobileAdBanner();
    }
}

public enum GADBannerSize
{
    BANNER
}

public class GoogleMobileAdBanner
{
    // Never called: the banner never loads.
    public Action<GoogleMobileAdBanner> OnLoadedAction;

    public void Show()
    {
    }

    public void Hide()
    {
    }
}
