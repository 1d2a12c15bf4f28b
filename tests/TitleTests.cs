/*
 * Tests the title screen, the typed level field, the role buttons and the colour materials. Most
 * tests set Pref values before Start, drive the UI with Play commands addressed by hierarchy path,
 * and then check objects, prefs, recorded lines or material names.
 */
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>
/// The title screen, the level field, the roles and the colours.
/// </summary>
public class TitleTests : GameTest
{
    /// <summary>
    /// Role buttons are addressed by this prefix plus a name such as Role1.
    /// </summary>
    const string Roles = "/Canvas/Start/ScrollView/Content/Roles0/";

    [Fact]
    public void TheTitleShowsTheBannerMutesAndLetsTheBallLeave()
    {
        // With MusicBtnOn set to 1, the title is expected to show the off icon and disable audio.
        Pref.MusicBtnOn = 1;
        Start();
        Assert.True(Saw("Appodeal: banner shown"));
        Play("wait 1");
        Assert.NotNull(Find("/Canvas/Start/music/off"));
        Assert.False(DDPool.IsAudioEnabled());
        var ball = Find("/Canvas/Start/xiaoqiuNew");
        // After CloseAllAnimationBallUp, the ball should rise above local y 140 within 0.4
        // seconds.
        Play("call /Canvas/Start CloseAllAnimationBallUp", "wait 0.4");
        Assert.True(ball.transform.localPosition.y > 140);
        Play("wait 0.2");
        // Unity's bool conversion is false for a destroyed object, so this checks that the ball is
        // gone 0.6 seconds after the call.
        Assert.False(ball);
    }

    [Fact]
    public void ATypedLevelReloadsTheSceneAndEachGapScoresIt()
    {
        Start();
        // Typing 30 and clicking reloads at level 30, where each gap is worth 30. One drag gives
        // 30, shows a +30 popup, and the next gap gives 60.
        Play("type /Canvas/Start/inputGQ 30", "click /Canvas/Start/inputGQBtn", "wait 2", "drag 30", "wait 0.5");
        Assert.Equal(30, Pref.CurrentGuanQia当前关卡);
        InOrder("/Canvas/Game/CurrentS/CurrentScore: 30", "/Canvas/Score(Clone): +30", "/Canvas/Game/CurrentS/CurrentScore: 60");
    }

    [Fact]
    public void ALockedRoleTellsItsLevelAnOpenOneIsChosen()
    {
        Start();
        Play("click " + Roles + "Role1");
        // Role1 needs level 15, so clicking it shows the unlock message and leaves the role index
        // at 0.
        Assert.True(Saw("/Canvas/UnLockPanel/unlockPanel(Clone)/Text: Unlock this role in level 15"));
        Assert.Equal(0, Pref.PlayerIndex哪个角色);
        Play("wait 1.1");
        Assert.Null(Find("/Canvas/UnLockPanel/unlockPanel(Clone)"));
        // Jumping to level 30 makes Role2 selectable, which sets index 2 and player mode 1 and
        // moves the selected marker.
        Play("type /Canvas/Start/inputGQ 30", "click /Canvas/Start/inputGQBtn", "wait 0.1", "click " + Roles + "Role2");
        Assert.Equal(2, Pref.PlayerIndex哪个角色);
        Assert.Equal(1, Pref.PlayerMode小球还是人物);
        Assert.Null(Find("/Canvas/Start/unlockPanel"));
        Assert.NotNull(Find(Roles + "Role2/selected"));
        Play("click " + Roles + "Role0");
        Assert.Equal(0, Pref.PlayerIndex哪个角色);
        Assert.Null(Find(Roles + "Role2/selected"));
    }

    /// <summary>
    /// Each row pins the column, wall, obstacle and sky materials expected for one role, mode and
    /// colour index. The role material is always "Color" plus the index.
    /// </summary>
    [Theory]
    [InlineData(10, 0, 30, "Color31", "Color32", "Color33", "Color58")]
    [InlineData(0, 1, 20, "ColorGreen20", "ColorGreen20", "ZhangAiRole", "Color57")]
    public void MaterialsFollowTheColourIndexAndPlayerMode(int role, int mode, int colour,
        string column, string wall, string obstacle, string sky)
    {
        Pref.PlayerIndex哪个角色 = role;
        Pref.PlayerMode小球还是人物 = mode;
        Pref.ColorIndex = colour;
        Start();
        Play("wait 0.4");
        Assert.Equal("Color" + colour, Material("/role"));
        Assert.Equal(column, Material("/CylinderCopy"));
        Assert.Equal(wall, Material("/Cylinder/wallItem0/WallShow"));
        Assert.Equal(obstacle, Material("/Cylinder/wallItem4/ZhangAiGroup/zhangai"));
        Assert.Equal(sky, Find("/3DCamera").GetComponent<Skybox>().material.name);
        var trail = Find("/role/trail");
        // In these rows only role 10 has a trail. When it does, the trail uses the same colour
        // material as the role.
        Assert.Equal(role == 10, trail != null);
        if (trail) Assert.Equal("Color" + colour, trail.GetComponent<TrailRenderer>().sharedMaterial.name);
    }

    static string Material(string path) => Find(path).GetComponent<MeshRenderer>().sharedMaterial.name;
}
