/*
 * Tests the services reached through DDInterface.sInstance and the GameTest host: saved prefs,
 * purchases, startup and resume reports, the terms and privacy links, and the log, rate and
 * more-apps calls. Each test either drives the game with Start and Play scripts or calls a service
 * object directly. It then checks the prefs, the recorded lines or the requests that reached a
 * LocalWeb server.
 */
using System;
using System.Collections.Generic;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>
/// The services: saved settings, purchases, reports, links, log, rate, more apps.
/// </summary>
public class ServiceTests : GameTest
{
    [Fact]
    public void PlayedValuesAreInThePrefsFile()
    {
        Start();
        Play("wait 2", "drag 30", "wait 3");
        // Because the prefs are read back here, the score of 3 must have been written to the file
        // during play, not just held in memory.
        Host.PrefsPath = PrefsFile;    // reads the file again
        Assert.Equal(3, Pref.BestScore最高分);
        Assert.True(PlayerPrefs.HasKey("CurrentRoleIndex"));
    }

    [Fact]
    public void PurchasesRegisterBuyRestoreAndNameItems()
    {
        var iap = DDInterface.sInstance.iap;
        // The "N" format gives each product id a hyphen-free GUID suffix, so these registrations
        // cannot collide with products from other tests.
        string coins = "coins" + Guid.NewGuid().ToString("N"), vip = "vip" + Guid.NewGuid().ToString("N");
        iap.RegComsumable可消耗(coins);
        iap.RegSubscription订阅(vip);
        string[] answer = null;
        iap.Buy(coins, (item, error) => answer = new[] { item, error });
        Assert.Equal(coins, answer[0]);
        // The callback always returns the item id, and the test accepts "error", empty or null as
        // the error value.
        Assert.Contains(answer[1], new[] { "error", "", null });
        var restored = new HashSet<string>();
        // Restore runs 40 times into a set, so the subscription only has to appear in one call,
        // while the consumable must appear in none.
        for (int i = 0; i < 40; i++) iap.RestoreImmediately(item => restored.Add(item));
        Assert.Contains(vip, restored);
        Assert.DoesNotContain(coins, restored);
        Assert.True(iap.HasProductInfo());
        // The expected name and price are the product id prefixed with N and P.
        Assert.Equal("N" + vip, iap.GetProductName(vip));
        Assert.Equal("P" + vip, iap.GetProductPrice(vip));
    }

    [Fact]
    public void StartAndResumeAfter300SecondsReportToTheServer()
    {
        using (var web = new LocalWeb())
        {
            Host.WebBase = web.Base;
            Start();
            _ = DDApplicationFocus.sInstance;   // the focus relay lives across scenes, not across Host.Reset
            _DDUploadInfo.UploadStartupEvent();
            // Losing focus for 301 seconds goes past the 300-second mark, so regaining focus
            // should send a resume report.
            Play("focus off", "wait 301", "focus on");
            // The uploads finish asynchronously, so the test waits until both "done" lines have
            // appeared before checking their full URLs.
            RunUntil(() => SawStart("UploadStartup() done, , ") && SawStart("UploadResume() done, , "));
            Assert.True(SawStart("UploadStartup() done, , https://ads.example/ad/adv2/adv2_android_ini.php?"));
            Assert.True(SawStart("UploadResume() done, , https://ads.example/ad/php/resume.php?"));
            Assert.NotEmpty(web.To("/ad/adv2/adv2_android_ini.php"));
            // Startup may send several requests, but exactly one resume request is expected.
            Assert.Single(web.To("/ad/php/resume.php"));
        }
    }

    [Fact]
    public void TermsAndPrivacyButtonsOpenTheirPages()
    {
        Start();
        Play("click /Canvas/Start/TermsBtn", "click /Canvas/Start/PrivacyBtn");
        InOrder("OpenURL http://publisher.example/tos.html", "OpenURL http://publisher.example/privacypolicy.html");
    }

    [Fact]
    public void LogRateAndMoreAppsGoToTheLog()
    {
        var dd = DDInterface.sInstance;
        // Clearing the lines first makes the expected list hold only these calls' output.
        Lines.Clear();
        dd.log.MyAwake();
        dd.log.LogEvent("passed");
        dd.log.LogEvent("level", "pass", "2", 7);
        dd.log.LogScreen("title");
        dd.rate.Rate();
        dd.moreapps.Open();
        // The one-argument LogEvent is logged with the name twice, an empty third field and a
        // value of 0.
        Assert.Equal(new[] { "MyAwake", "LogEvent, passed, passed, , 0", "LogEvent, level, pass, 2, 7", "LogScreen, title",
            "msgBox, 你点击了MoreApps" }, Lines);
    }
}
