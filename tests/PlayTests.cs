/*
 * Plays the scene "main" with the example's wait, drag, click, key and call commands, then checks
 * the lines gathered in Lines, objects found by path and stored prefs. Every test calls Start
 * first, and the waits and drag sizes are set so that the ball meets particular gaps, walls and
 * hazards. A change to the level layout, the ball's timing or the turn per drag moves a test onto
 * a different item.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game played through the example's scene as a player would: gaps, hazards, death, revive, pass.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// This is the score Text's path and separator as they appear in Lines. Tests append the number
    /// they expect.
    /// </summary>
    const string Score = "/Canvas/Game/CurrentS/CurrentScore: ";

    [Fact]
    public void GapsScoreTheLevelKeepTheBestMoveTheBarAndHideTheTitle()
    {
        Start();
        var title = Find("/Canvas/Start");
        Play("wait 2", "drag 30");
        // A drag of 30 turns the tower by -24°, and eulerAngles reports that as 336 in the 0–360
        // range. The last argument is the number of decimal places compared.
        Assert.Equal(336f, Find("/Cylinder").transform.rotation.eulerAngles.y, 1);
        Play("wait 3");
        InOrder(Score + "1", "/Canvas/Game/BestS/BestScore: BestScore:1", "/Canvas/Score(Clone): +1",
            Score + "2", Score + "3", "Vibrate");
        Assert.Equal(3, Pref.BestScore最高分);
        Assert.False(title.activeSelf);
        Assert.Null(Find("/Cylinder/wallItem3"));
        // three gaps and one smash: 4 of 25 steps of the bar, from -370
        Assert.Equal(-370 + 4 * 370f / 25, Find("/Canvas/Game/jindu/jindutiao/Image").transform.localPosition.x, 2);
    }

    [Fact]
    public void AnEggHatchesADragonThatTakesTheNextObstacleHit()
    {
        Start();
        // Two drags, each followed by a wait, bring the ball to the egg. After 1.2 s the hatched
        // dragon is at /role/dragon.
        Play("wait 2", "drag 30", "wait 2", "drag 30", "wait 1.2");
        var dragon = Find("/role/dragon");
        Assert.NotNull(dragon);
        Play("drag -30", "wait 0.2", "drag 60", "wait 1.5");
        Assert.True(Saw(Score + "5"));
        Assert.False(SawStart("/Canvas/Game/Completed/Text"));
        // The test uses the object's bool value rather than Assert.Null. A destroyed GameObject is
        // still a C# reference, but it converts to false.
        Assert.False(dragon);
        Play("key M");
        Assert.Null(Find("/role"));
    }

    [Fact]
    public void AnObstacleEndsTheRunThenTapToStartReloads()
    {
        Start();
        Play("wait 2", "drag 30", "wait 2", "drag -30", "wait 2");
        // The continue countdown starts at 5, the completed percentage appears, and then the
        // countdown moves to 4, all while the run is over.
        InOrder("/Canvas/Game/OtherGo/continue/Text: 5", "/Canvas/Game/Completed/Text: completed 16%",
            "/Canvas/Game/OtherGo/continue/Text: 4");
        // GuanQiaNanDu is 1 after one ended run here. The revive test below finds 2 after two
        // ended runs.
        Assert.Equal(1, Pref.GuanQiaNanDu);
        Play("drag 30");
        // With the run over, the same drag of 30 leaves the tower at 0°.
        Assert.Equal(0f, Find("/Cylinder").transform.rotation.eulerAngles.y, 1);
        var role = Find("/role");
        Play("wait 1", "click /Canvas/Game/OtherGo/TapToStart", "wait 0.1");
        // The old role is destroyed and a new one exists, together with the title, so TapToStart
        // reloaded the scene.
        Assert.False(role);
        Assert.NotNull(Find("/role"));
        Assert.NotNull(Find("/Canvas/Start"));
    }

    [Fact]
    public void TheRisingTowerEndsTheRunAgainAfterARevive()
    {
        Start();
        // There is no drag after the first gap, so the rising tower alone ends the run within 8 s.
        Play("wait 2", "drag 30", "wait 8");
        Assert.True(Saw("/Canvas/Game/Completed/Text: completed 16%"));
        Play("click /Canvas/Game/GameOver/ContinueButton", "wait 1.5", "drag 60", "wait 7.5");
        InOrder(Score + "4", "/Canvas/Game/OtherGo/continue/Text: 5");
        Assert.Equal(2, Pref.GuanQiaNanDu);
    }

    [Fact]
    public void TheContinueButtonRevivesTheBallAfterARewardedVideo()
    {
        Start();
        Play("wait 2", "drag 30", "wait 2", "drag -30", "wait 2");
        Play("click /Canvas/Game/GameOver/ContinueButton", "wait 1.5");
        // isFail is cleared once the rewarded video has finished.
        Assert.False(DontDestroy.Instance.isFail);
        Play("drag 60", "wait 1.5");
        InOrder("/Canvas/Game/Completed/Text: completed 16%", "Appodeal: rewarded video shown, finished and closed",
            Score + "4", Score + "5");
    }

    [Fact]
    public void TheFinalPlatformPassesTheLevelAndCarriesTheScore()
    {
        Start();
        Play("wait 2", "drag 30", "wait 2");
        // This plays at most 21 more gap-sized turns and stops as soon as "Success" is logged.
        for (int i = 0; i < 21 && !Saw("Success"); i++) Play("drag 30", "wait 1.2");
        Play("wait 1.5");
        // After the pass the score shows 0 for the new level and then 22 again, because the old
        // score is carried over.
        InOrder(Score + "22", "/Canvas/Game/OtherGo/Success: LEVEL 1 PASSED", Score + "0", Score + "22");
        Assert.Equal(2, Pref.CurrentGuanQia当前关卡);
        Assert.Equal(22, DontDestroyReal.Instance.currentScore);
        Play("drag 30", "wait 1");
        // On level 2 a gap adds +2 instead of +1.
        Assert.True(Saw("/Canvas/Score(Clone): +2"));
    }

    [Fact]
    public void AgainNextAndASecondHideRoleReloadTheScene()
    {
        Start();
        // Each handler runs on /role through "call". The old role must be destroyed and a fresh
        // one found.
        foreach (var handler in new[] { "call /role AgainBtn", "call /role NextBtn" })
        {
            var old = Find("/role");
            Play(handler);
            Assert.False(old);
            Assert.NotNull(Find("/role"));
        }
        var cylinder = Find("/Cylinder");
        // The first HideRole removes only the role. The second destroys the cylinder and a new
        // role appears, which is a reload.
        Play("call /Cylinder HideRole");
        Assert.Null(Find("/role"));
        Assert.True(cylinder);
        Play("call /Cylinder HideRole");
        Assert.False(cylinder);
        Assert.NotNull(Find("/role"));
    }

    [Fact]
    public void TheBombCountsDownOnTheBallAndEndsTheRun()
    {
        Start();
        Play("wait 2", "drag 30", "wait 2", "drag 30");
        Assert.NotNull(Find("/Cylinder/wallItem6/bomb"));
        Play("wait 4");
        Assert.Null(Find("/Cylinder/wallItem6/bomb"));
        // The bomb on wallItem6 disappears, its count shows 3 down to 0 on the ball, and then the
        // run ends at 20%.
        InOrder("/role/BoomText: 3", "/role/BoomText: 2", "/role/BoomText: 1", "/role/BoomText: 0",
            "/Canvas/Game/Completed/Text: completed 20%");
    }

    [Fact]
    public void HazardsCycleHideTheWallsBelowAndTheDragonWakesAsTheBallComes()
    {
        Start();
        var beam = Find("/Cylinder/wallItem7/Laser/zhangai").GetComponent<BoxCollider>();
        var fire = Find("/Cylinder/wallItem12/penhuo/zhangai");
        var dragon = Find("/Cylinder/wallItem9/Dragon/model").GetComponent<Animator>();
        // Walls this far down are not built at load time.
        Assert.Null(Find("/Cylinder/wallItem22"));
        Play("wait 0.9");
        Assert.True(beam.enabled);
        // After 0.9 s the thunder holds exactly one LeiLiZi(Clone) child.
        Assert.Single(Find("/Cylinder/wallItem8/thunder").transform.Cast<Transform>(), t => t.name == "LeiLiZi(Clone)");
        Play("wait 1.9");
        Assert.False(beam.enabled);
        Assert.False(fire.activeSelf);
        Assert.False(dragon.GetBool("IsShout"));
        Play("drag 30", "wait 2");
        // Five more turns of 30 take the ball down toward wallItem9, and only then does its dragon
        // set IsShout.
        for (int i = 0; i < 5; i++) Play("drag 30", "wait 1.2");
        Assert.True(dragon.GetBool("IsShout"));
    }

    [Fact]
    public void SmallEffectsRunInTheScene()
    {
        Start();
        var combined = Find("/Decor/Combined");
        // The combined mesh has three submeshes and three material slots, and the first slot is
        // empty.
        Assert.Equal(new[] { null, "Part0", "Part1" },
            combined.GetComponent<MeshRenderer>().sharedMaterials.Select(m => m ? m.name : null));
        Assert.Equal(3, combined.GetComponent<MeshFilter>().sharedMesh.subMeshCount);
        var over = Find("/Canvas/Game/GameOver").GetComponent<Canvas>();
        Assert.True(over.overrideSorting);
        Assert.Equal(5, over.sortingOrder);
        RENLAVO.DDDebug.DumpTransform(Find("/Decor").transform);
        // DumpTransform logs one line that starts with the root numbered 0 and lists children
        // indented by four spaces and numbered from 1.
        Assert.Contains(Lines, l => l.StartsWith("Transform结构: 0.Decor") && l.Contains("    1.FadeOut"));

        var outline = Find("/Decor/FadeOut").GetComponent<MeshRenderer>().material;
        outline.SetColor("_Color", new Color(1, 0, 0));
        outline.SetColor("_OutlineColor", new Color(0, 0, 1));
        Play("wait 0.3");
        var faded = outline.GetColor("_OutlineColor");
        Assert.Equal((0f, 0f, 1f), (faded.r, faded.g, faded.b));
        // The outline keeps its blue, while its alpha lies between 1.5 and 1.9 after 0.3 s.
        Assert.InRange(faded.a, 1.5f, 1.9f);
        Assert.Equal(0.75f, Find("/Canvas/Game/OtherGo/continue").transform.localScale.x, 1);
        Assert.NotNull(Find("/Decor/FadeOut"));
        Play("wait 1.2");
        Assert.NotEqual(Vector3.one, Find("/Canvas/Start/newSkin").transform.localScale);
        Play("wait 0.6");
        // FadeOut still exists 0.4 s after load and is gone by 2.2 s.
        Assert.Null(Find("/Decor/FadeOut"));
    }
}
