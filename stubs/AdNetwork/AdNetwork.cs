// Stand-in for the ad network (ad services are not rebuilt): one waterfall step that prints what it
// shows or hides and reports every rewarded ad as watched to the end.
using System;
using Common.Waterfall;

public class AdNetwork : IAdWaterfallStep
{
    public void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed)
    {
        Console.WriteLine("ad interstitial " + adTag);
    }

    public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted, OnShowAdFailed onShowAdFailed)
    {
        Console.WriteLine("ad rewarded " + adTag);
        onShowRewardedAdCompleted(true);
    }

    public void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed)
    {
        Console.WriteLine("ad banner " + adTag);
    }

    public void HideBanner()
    {
        Console.WriteLine("ad banner hidden");
    }
}
