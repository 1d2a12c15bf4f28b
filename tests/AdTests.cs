using System.Collections.Generic;
using AppodealAds.Unity.Api;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>
/// The banner, the rewarded revive and the ad rules. Spacing state lives in each DDAppodealAD, so
/// the tests use a new one, made after the game's own (it takes over the SDK stand-in's static
/// listeners; Dispose gives them back and loads the ads again).
/// </summary>
public class AdTests : GameTest
{
    readonly List<bool> bonus = new List<bool>();

    [Fact]
    public void TheTitleShowsTheBannerAndAnInterstitialRewardsOnTheLoop()
    {
        Host.Run(30);                           // the first interstitial may come 30 s in
        Start();
        Assert.True(Saw("Appodeal: banner shown"));
        var ad = new DDAppodealAD();
        ad.PageAdShow(bonus.Add);
        Assert.True(Saw("Appodeal: interstitial shown and closed"));
        Assert.Empty(bonus);
        Play("wait 0.1");
        Assert.Equal(new[] { true }, bonus);
    }

    [Fact]
    public void NoAdsPurchaseHidesTheBannerAndRefusesInterstitials()
    {
        Pref.CloseAd = 1;
        Host.Run(31);
        Start();
        Assert.True(Saw("Appodeal: banner hidden"));
        Assert.False(Saw("Appodeal: banner shown"));
        var ad = new DDAppodealAD();
        ad.PageAdShow(bonus.Add);
        Assert.Equal(new[] { false }, bonus);
        Assert.False(Saw("Appodeal: interstitial shown and closed"));
    }

    [Fact]
    public void InterstitialsAreAtLeast30SecondsApart()
    {
        var ad = new DDAppodealAD();
        ad.PageAdShow(bonus.Add);              // 0 s after the (never) last one
        Host.Run(30);
        ad.PageAdShow(bonus.Add);
        Host.Run(0.1f);                         // closed at about 30 s
        Host.Run(29);
        ad.PageAdShow(bonus.Add);
        Host.Run(1.2f);
        ad.PageAdShow(bonus.Add);
        Host.Run(0.1f);
        Assert.Equal(new[] { false, true, false, true }, bonus);
    }

    [Fact]
    public void ALoadedRewardedVideoIsShownAloneAndRewardsOnce()
    {
        var ad = new DDAppodealAD();
        Appodeal.cache(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        Lines.Clear();
        ad.RewardAdShow(bonus.Add);
        Host.Run(1);
        Assert.Equal(new[] { "Appodeal: rewarded video shown, finished and closed" }, Lines.FindAll(l => l.StartsWith("Appodeal")));
        Assert.Equal(new[] { true }, bonus);
    }

    [Fact]
    public void RewardWithoutAVideoFallsBackToAnInterstitialAndRewardsOnce()
    {
        var ad = new DDAppodealAD();
        Appodeal.show(Appodeal.REWARDED_VIDEO);    // uses up the loaded video
        Lines.Clear();
        ad.RewardAdShow(bonus.Add);                // within 30 s: the fallback skips the spacing
        Host.Run(1);
        Assert.Equal(new[] { "Appodeal: interstitial shown and closed" }, Lines.FindAll(l => l.StartsWith("Appodeal")));
        Assert.Equal(new[] { true }, bonus);
    }

    public override void Dispose()
    {
        var game = new MyAdListener((DDAppodealAD)DDInterface.sInstance.ad);
        Appodeal.setBannerCallbacks(game);
        Appodeal.setInterstitialCallbacks(game);
        Appodeal.setRewardedVideoCallbacks(game);
        Appodeal.cache(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        base.Dispose();
    }
}
