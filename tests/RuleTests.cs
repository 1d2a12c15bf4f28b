/*
 * Tests, one at a time, the rules the game depends on. These are GamePref's mapping of properties
 * to PlayerPrefs keys, its defaults, its bool encoding and its delayed save. They also cover the
 * events fired by the gold and silver setters, subscription expiry and the banner, role unlock
 * levels, scoring and smash charges, colour steps, mouse input, DDEmptyIAP's registration, and the
 * resume report. Each test starts from GameTest's fresh world and prefs file, so anything set
 * through Pref or PlayerPrefs before Start acts as saved state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game rests on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void GamePrefStoresEachValueUnderItsPropertyName()
    {
        // Every writable property gets "x" if it is a string, true if it is a bool, and 7
        // otherwise, so every other property is taken to be an int.
        foreach (var p in typeof(GamePref).GetProperties().Where(p => p.CanWrite))
        {
            bool text = p.PropertyType == typeof(string), flag = p.PropertyType == typeof(bool);
            // The (object) casts give the nested conditional one type, because bool and int have
            // no common type.
            p.SetValue(Pref, text ? "x" : flag ? (object)true : 7);
            if (p.Name == "CurrentScoreDQFS当前分数")
                Assert.False(PlayerPrefs.HasKey(p.Name));    // kept in memory only
            else
                Assert.Equal(text ? "x" : flag ? (object)1 : 7, text ? (object)PlayerPrefs.GetString(p.Name) : PlayerPrefs.GetInt(p.Name));
        }
    }

    [Fact]
    public void GamePrefGivesDefaultsWhileAKeyIsAbsentWithoutStoringThem()
    {
        var defaults = new Dictionary<string, object>
        {
            ["JK金块"] = 100, ["YB银币"] = 200, ["MaxLevel"] = 100, ["MaxOpenedLevel"] = 1, ["CurrentLevel"] = 1,
            ["CurrentGuanQia当前关卡"] = 1, ["PlayerMode小球还是人物"] = 1, ["ColorIndex"] = 10, ["Shake震动方式"] = 2,
            ["PlayerIndex哪个角色"] = 0, ["CloseAd"] = 0, ["WeekSubscription"] = false, ["RecordSubscriptionDay记录订阅日期"] = "",
        };
        foreach (var d in defaults)
        {
            // Each default is read through the property while the key is absent. The next line
            // checks that reading it stores nothing.
            Assert.Equal(d.Value, typeof(GamePref).GetProperty(d.Key).GetValue(Pref));
            Assert.False(PlayerPrefs.HasKey(d.Key));
        }
        // Pref reads PlayerPrefs on every get, so a key written directly is visible at once.
        PlayerPrefs.SetInt("ColorIndex", 30);
        Assert.Equal(30, Pref.ColorIndex);
    }

    [Fact]
    public void GamePrefStoresTrueAs1FalseAsMinus1AndReadsOnly1AsTrue()
    {
        Pref.MonthSubscription = true;
        Assert.Equal(1, PlayerPrefs.GetInt("MonthSubscription"));
        Pref.MonthSubscription = false;
        Assert.Equal(-1, PlayerPrefs.GetInt("MonthSubscription"));
        // Only 1 reads as true. The values 0 and 2 read as false, just as the stored false value
        // -1 does.
        foreach (var stored in new[] { 0, 2, -1 })
        {
            PlayerPrefs.SetInt("YearSubscription", stored);
            Assert.False(Pref.YearSubscription);
        }
        PlayerPrefs.SetInt("YearSubscription", 1);
        Assert.True(Pref.YearSubscription);
    }

    [Fact]
    public void GamePrefChangesAreSavedOnceASecondAfterTheFirst()
    {
        // The first change is at 0 s and the second at 0.5 s, which does not restart the wait. At
        // 0.9 s nothing is saved. By 1.1 s both values are written once. With no further change,
        // the deleted file stays absent for the next 1.5 s.
        Pref.ColorIndex = 20;
        Host.Run(0.5f);
        Pref.MusicBtnOn = 1;
        Host.Run(0.4f);
        Assert.False(File.Exists(PrefsFile));
        Host.Run(0.2f);
        var saved = File.ReadAllText(PrefsFile);
        Assert.Contains("i ColorIndex 20", saved);
        Assert.Contains("i MusicBtnOn 1", saved);
        File.Delete(PrefsFile);
        Host.Run(1.5f);
        Assert.False(File.Exists(PrefsFile));
    }

    [Fact]
    public void GoldAndSilverSettersAnnounceTheStoredValueEveryTime()
    {
        var heard = new List<string>();
        // Each handler reads Pref when it is called, which proves that the value is stored before
        // the event fires.
        DDEvent.AddEventListener(GameEventType.JK_金块值变更消息, data => heard.Add("gold " + data + " " + Pref.JK金块));
        DDEvent.AddEventListener(GameEventType.YB_银币值变更消息, data => heard.Add("silver " + data + " " + Pref.YB银币));
        Pref.JK金块 = 150;
        // Setting the same value again still raises the event.
        Pref.JK金块 = 150;
        Pref.YB银币 = 5;
        Assert.Equal(new[] { "gold 150 150", "gold 150 150", "silver 5 5" }, heard);
    }

    [Theory]
    [InlineData(31, 0)]
    [InlineData(30, 1)]
    public void SubscriptionPerksEndWhenMoreDaysPassedThanRecorded(int daysAgo, int perks)
    {
        // With 30 days recorded, a date 31 days back clears both perks at Start, while a date 30
        // days back keeps them at 1.
        Pref.RecordSubscriptionDay记录订阅日期 = DateTime.Now.AddDays(-daysAgo).ToString();
        Pref.RecordSubscriptionNum记录订阅天数 = 30;
        Pref.IsBuyAllRole是否购买所有人物 = 1;
        Pref.IsSubscription是否有订阅保护罩 = 1;
        Start();
        Assert.Equal(perks, Pref.IsBuyAllRole是否购买所有人物);
        Assert.Equal(perks, Pref.IsSubscription是否有订阅保护罩);
    }

    [Theory]
    [InlineData("WeekSubscription")]
    [InlineData("MonthSubscription")]
    [InlineData("YearSubscription")]
    public void AnActiveSubscriptionSuppressesTheBanner(string subscription)
    {
        // Setting any one of the three subscriptions through reflection is enough to stop the
        // banner from being shown.
        typeof(GamePref).GetProperty(subscription).SetValue(Pref, true);
        Start();
        Assert.False(Saw("Appodeal: banner shown"));
    }

    [Theory]
    [InlineData(1, 15)]
    [InlineData(2, 30)]
    [InlineData(3, 50)]
    [InlineData(4, 70)]
    [InlineData(5, 100)]
    [InlineData(6, 130)]
    [InlineData(7, 160)]
    [InlineData(8, 200)]
    [InlineData(9, 250)]
    [InlineData(10, 300)]
    public void EachRoleOpensAtItsLevel(int role, int level)
    {
        // Roles 0–5 sit under Roles0 and roles 6 and up under Roles1. For example, role 7 is
        // clicked at Roles1/Role7.
        string click = "click /Canvas/Start/ScrollView/Content/Roles" + (role < 6 ? 0 : 1) + "/Role" + role;
        Start();
        // One level short, the click shows the unlock message and the chosen role stays 0. At the
        // listed level the same click selects the role.
        Pref.CurrentGuanQia当前关卡 = level - 1;
        Play(click);
        Assert.True(Saw("/Canvas/UnLockPanel/unlockPanel(Clone)/Text: Unlock this role in level " + level));
        Assert.Equal(0, Pref.PlayerIndex哪个角色);
        Pref.CurrentGuanQia当前关卡 = level;
        Play(click);
        Assert.Equal(role, Pref.PlayerIndex哪个角色);
    }

    [Fact]
    public void RoleZeroIsAlwaysOpenAndASubscriptionOpensTheOthers()
    {
        Pref.PlayerIndex哪个角色 = 5;
        Start();
        Play("click /Canvas/Start/ScrollView/Content/Roles0/Role0");
        // Role 0 opens without a level, and choosing it sets PlayerMode to 1.
        Assert.Equal(0, Pref.PlayerIndex哪个角色);
        Assert.Equal(1, Pref.PlayerMode小球还是人物);
        Pref.WeekSubscription = true;
        Start();
        // With a subscription, role 10 opens with no unlock panel and sets PlayerMode to 0.
        Play("click /Canvas/Start/ScrollView/Content/Roles1/Role10");
        Assert.Equal(10, Pref.PlayerIndex哪个角色);
        Assert.Equal(0, Pref.PlayerMode小球还是人物);
        Assert.False(SawStart("/Canvas/UnLockPanel"));
    }

    [Fact]
    public void TwoGapsThenAWallOnlyBounceAndTheStreakStartsAgain()
    {
        Start();
        Play("wait 2", "drag 30", "wait 0.2");          // gaps 0 and 1
        Play("drag 30", "wait 2");                      // turned away from gap 2: lands on wall 2
        Assert.NotNull(Find("/Cylinder/wallItem2"));
        Play("drag -30", "wait 2");                     // gap 2, then wall 3
        Assert.True(Saw("/Canvas/Game/CurrentS/CurrentScore: 3"));
        Assert.NotNull(Find("/Cylinder/wallItem3"));
        // Landing on walls only bounces the ball, so no smash and no Vibrate happen.
        Assert.False(Saw("Vibrate"));
    }

    [Theory]
    [InlineData(1, 4, true)]       // walls 0-3, then the obstacle of item 4 kills
    [InlineData(2, 8, false)]      // the obstacle of item 4 is smashed too, then walls 5-7
    public void ZoneGivesFourChargesAPressEachSmashSpendsOne(int presses, int smashes, bool dies)
    {
        Start();
        Play("wait 1");
        for (int i = 0; i < presses; i++) Play("key Space");
        Play("wait 5");
        // Each smash logs one Vibrate, so the count of those lines is the number of charges spent.
        Assert.Equal(smashes, Lines.Count(l => l == "Vibrate"));
        Assert.Equal(dies, SawStart("/Canvas/Game/Completed/Text"));
    }

    [Theory]
    [InlineData(50, 10)]
    [InlineData(10, 20)]
    public void APassedLevelMovesTheColourIndexOnInTens(int before, int after)
    {
        // A passed level turns 10 into 20 and 50 into 10. The role's material is then named Color
        // followed by the new index.
        Pref.ColorIndex = before;
        Start();
        // The pass is called directly on BallRebound, without playing the level. The wait of 1.1 s
        // lets the change take effect.
        Find("/role").GetComponent<BallRebound>().Success游戏过关();
        Play("wait 1.1");
        Assert.Equal(after, Pref.ColorIndex);
        Assert.Equal("Color" + after, Find("/role").GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void AMouseDragTurnsTheTowerAsAFingerDoes()
    {
        Start();
        // The pointer moves from x 360 to 390 in steps of 6 with the button held, one frame per
        // step, and is released at 390. These 30 units give the same 336° as "drag 30".
        for (int x = 0; x <= 30; x += 6)
        {
            Host.SetMouse(new Vector3(360 + x, 640, 0), true);
            Host.Step();
        }
        Host.SetMouse(new Vector3(390, 640, 0), false);
        Host.Step();
        Assert.Equal(336f, Find("/Cylinder").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void IapKeepsTheFirstTypeOfADuplicateAndFailsAnUnregisteredBuy()
    {
        var iap = new DDEmptyIAP();
        // "gems" is registered as consumable first. The non-consumable registration that follows
        // is refused with a message.
        iap.RegComsumable可消耗("gems");
        iap.RegNonComsumable不可消耗("gems");
        iap.RegNonComsumable不可消耗("noads");
        Assert.True(Saw("msgBox, RegisterNoneComsumable 重复注册gems"));
        var restored = new HashSet<string>();
        // The set gathers restored items over 40 calls and must hold only "noads", so "gems" kept
        // the consumable type it was first given.
        for (int i = 0; i < 40; i++) iap.RestoreImmediately(item => restored.Add(item));
        Assert.Equal(new[] { "noads" }, restored);
        string answer = null;
        // Buying an unregistered item logs a message and calls back with the item and the error
        // text.
        iap.Buy("vip", (item, error) => answer = item + " " + error);
        Assert.True(Saw("msgBox, Buy时发现RegisterItem没有注册vip"));
        Assert.Equal("vip 没有注册", answer);
    }

    [Fact]
    public void ResumeReportWaits300SecondsAndSendsEscapedParameters()
    {
        using (var web = new LocalWeb())
        {
            // Reports go to the LocalWeb server, which records each request URL.
            Host.WebBase = web.Base;
            _DDUploadInfo.UploadStartupEvent();
            // The first resume comes 299.98 s after startup and is not sent. The second, at 300 s,
            // is the single request expected below, with keepsecond 300.
            Host.Run(299.98f);
            _DDUploadInfo.UploadResumeEvent();
            Host.Run(0.02f);
            _DDUploadInfo.UploadResumeEvent();
            // The reports go out on background threads, so real time runs until both "done" lines
            // have been logged, at most 10 s.
            RunUntil(() => SawStart("UploadStartup() done") && SawStart("UploadResume() done"));
            var resume = Assert.Single(web.To("/ad/php/resume.php"));
            var pairs = resume.Substring(resume.IndexOf('?') + 1).Split('&').Select(p => p.Split('=')).ToArray();
            Assert.Equal("adv appid appname appversion localtime timezone language platform unityversion screen appnum deviceid "
                + "keepsecond cputype gputype cpumemorysize gpumemorysize deviceinfo osname shaderlevel twocountry twolanguage",
                string.Join(" ", pairs.Select(p => p[0])));
            // Every value may hold only letters, digits, '.', '_', '-', '+' and '%', the
            // characters that EscapeURL produces.
            Assert.All(pairs, p => Assert.Matches("^[A-Za-z0-9._+%-]*$", p[1]));
            // Decoding turns '+' back into a space first and then decodes the %xx bytes.
            var values = pairs.ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
            Assert.Equal("2", values["adv"]);
            Assert.Equal("300", values["keepsecond"]);
            Assert.Equal(Screen.currentResolution.ToString(), values["screen"]);
            // Only the first 10 characters of the local time are compared, so a later clock tick
            // while the request is sent does not matter.
            Assert.Equal(_DDUploadInfo.GetLocalTime().Substring(0, 10), values["localtime"].Substring(0, 10));
        }
    }
}
