using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scenes and scripts as the example program joins them: load a scene,
/// hold keys for frames, look at the objects.
/// </summary>
public class GameTests
{
    const float RestY = Host.RestY;
    static Player player => Host.player;
    static float X => player.transform.position.x;
    static float Y => player.transform.position.y;
    static Vector2 V => player.playerRigid.velocity;

    public GameTests() => Host.Register();

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Host.Play(line);
    }

    static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);
    static bool Exists(string name) => Engine.objects.Any(o => o.name == name);

    static void InGame()
    {
        Engine.Load("InGame");
        Play("wait");
    }

    // Puts the player at x (on the ground unless y is given) and runs a frame, so triggers answer.
    static void At(float x, float y = RestY)
    {
        player.transform.position = new Vector3(x, y, 0);
        Play("wait");
    }

    static void BossTalk()
    {
        At(25);
        Play("e", "e", "e", "e", "wait 20");
    }

    static void Quest()
    {
        BossTalk();
        At(32);
        Play("e", "e", "e", "e", "e");
        At(45);
        Play("e");
        At(32);
        Play("e", "e");
    }

    [Fact]
    public void TitleSetsFullscreenResolutionAndELoadsTheLevel()
    {
        Engine.Load("Title");
        Play("wait");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal("Title", Engine.scene);
        Play("e");
        Assert.Equal("InGame", Engine.scene);
    }

    [Fact]
    public void StartMessagesFollowEachOtherEveryMsgTime()
    {
        Engine.Load("InGame");
        Play("wait 100");
        Assert.True(Shown("start"));
        Play("wait");
        Assert.False(Shown("start") || Shown("start2"));
        Play("wait 99");
        Assert.False(Shown("start2"));
        Play("wait");
        Assert.True(Shown("start2"));
        Play("wait 99");
        Assert.True(Shown("start2"));
        Play("wait");
        Assert.False(Shown("start2"));
    }

    [Fact]
    public void WalkingMovesAtPlayerSpeedFacingTheWayAndNotWhileTalking()
    {
        InGame();
        var x = X;
        Play("right 50");
        Assert.Equal(x + player.playerSpeed, X, 3);
        Assert.Equal(-1, player.transform.localScale.x);
        Play("left 20");
        Assert.Equal(x + player.playerSpeed * 0.6f, X, 3);
        Assert.Equal(1, player.transform.localScale.x);
        At(25);
        Play("e", "left 20");
        Assert.True(Shown("TextBox"));
        Assert.Equal(25, X, 3);
    }

    [Fact]
    public void JumpMealGrantsTheJumpAndThePlayerLandsAgain()
    {
        InGame();
        Play("up 10", "space", "wait 10");
        Assert.Equal(RestY, Y, 3);
        At(-16);
        Play("e");
        Assert.True(player.canJump && player.itemsound.isPlaying && Shown("jumpun"));
        Assert.False(Shown("jumpMeal"));
        Play("wait 99");
        Assert.True(Shown("jumpun"));
        Play("wait");
        Assert.False(Shown("jumpun"));
        Play("space", "wait 10");
        Assert.True(Y > RestY + 1);
        Play("wait 30");
        Assert.Equal(RestY, Y, 3);
    }

    [Fact]
    public void SleepingBirdAndHoopoeEachGrantOneAirJumpPerLanding()
    {
        foreach (var (x, message) in new[] { (-2f, "djun"), (38f, "hoo") })
        {
            InGame();
            At(-16);
            Play("e", "space", "wait 5", "space");
            Assert.True(V.y < player.jumpHeight);
            Play("wait 60");
            At(x);
            Play("e");
            Assert.True(player.canDoubleJump && Shown(message));
            Play("space", "wait 5", "space");
            Assert.Equal(player.jumpHeight, V.y);
            Play("wait 5", "space");
            Assert.True(V.y < player.jumpHeight);
            Play("wait 60", "space", "wait 5", "space");
            Assert.Equal(player.jumpHeight, V.y);
        }
    }

    [Fact]
    public void FallingInThePitRespawnsThePlayerAndNeverFallsFasterThan50()
    {
        InGame();
        Play("right 130");
        var fastest = 0f;
        for (var i = 0; i < 200 && X != -20.3f; i++)
        {
            Play("wait");
            fastest = Math.Min(fastest, V.y);
        }
        Assert.Equal((-20.3f, RestY), (X, Y));
        Assert.Equal(-50, fastest);
    }

    [Fact]
    public void IconsShowOnlyWhileThePlayerIsInRangeAndEOutOfRangeDoesNothing()
    {
        InGame();
        BossTalk();
        var things = new[] { ("jumpMeal", -16f), ("npc", -12f), ("sleepingBird", -2f), ("protein", 5f),
            ("flowerMan", 10f), ("boss", 25f), ("ccman", 32f), ("hoopoe", 38f), ("questItem", 45f) };
        foreach (var (name, x) in things)
        {
            At(x, name == "protein" ? RestY + 3 : RestY);
            Assert.True(Shown(name + "Icon"), name);
            At(-20.3f);
            Assert.False(Shown(name + "Icon"), name);
        }
        Play("e");
        Assert.False(player.canJump || Shown("TextBox"));
        Assert.True(Shown("jumpMeal"));
    }

    [Fact]
    public void BossTalkBeforeProteinPagesPushesThePlayerAndShowsCcman()
    {
        InGame();
        At(25);
        Play("e");
        Assert.True(Shown("page0") && Shown("bossPortrait") && Shown("ccman"));
        Assert.False(Shown("page1"));
        Play("e");
        Assert.True(Shown("page1") && !Shown("page0"));
        Play("e");
        Assert.True(Shown("page2") && !Shown("page1"));
        Play("e");
        Assert.False(Shown("TextBox") || Shown("page2"));
        Assert.True(player.isPushed && V.x > 0);
        var x = X;
        Play("left 5");
        Assert.True(X > x);
        Play("wait 20");
        Assert.False(player.isPushed);
        Assert.Equal(0, V.x);
        x = X;
        Play("left 5");
        Assert.True(X < x);
    }

    [Fact]
    public void CcmanQuestNeedsTheItemThenCalmsTheFlowerMan()
    {
        InGame();
        BossTalk();
        At(32);
        Play("e");
        Assert.True(Shown("page3") && Shown("ccmanPortrait") && Shown("q1"));
        Play("e", "e", "e");
        Assert.True(Shown("page6") && !Shown("page5"));
        Play("e");
        Assert.True(Shown("tip") && !Shown("TextBox"));
        Play("e");
        Assert.False(Shown("TextBox"));
        At(45);
        Play("e");
        Assert.False(Exists("questItem"));
        At(32);
        Play("e");
        Assert.True(Shown("page7") && Shown("getWatert"));
        Play("e");
        Assert.False(Shown("TextBox"));
        Play("wait 98");
        Assert.True(Shown("getWatert"));
        Play("wait");
        Assert.False(Shown("getWatert"));
        At(10);
        Assert.True(Shown("flowerManIcon2") && !Shown("flowerManIcon"));
    }

    [Fact]
    public void FlowerManPushesWhileMadAndOpensTheWayOnceCalm()
    {
        InGame();
        At(10);
        Play("e");
        Assert.True(V.x > 0);
        Play("wait 30");
        Assert.True(X > 15);
        Quest();
        At(10);
        Play("e");
        Assert.True(Shown("page8") && Shown("flowerManPortrait") && Shown("way"));
        Play("e");
        Assert.False(Shown("TextBox"));
        At(5, 0);
        Play("wait 30");
        Assert.Equal(RestY + 3, Y, 3);
    }

    [Fact]
    public void ProteinSetsDnAndThenTheBossLoadsTheEnding()
    {
        InGame();
        At(5, RestY + 3);
        Play("e", "wait");
        Assert.True(player.playerAnim.GetBool("DN") && Shown("prot"));
        Assert.False(Exists("protein"));
        At(25);
        Play("e");
        Assert.Equal("Ending", Engine.scene);
    }

    [Fact]
    public void EndingShowsACutEveryTwoSecondsThenTheLastOnE()
    {
        Engine.Load("Ending");
        Play("wait 100");
        Assert.False(Shown("cut0"));
        Play("wait");
        Assert.True(Shown("cut0"));
        Play("wait 99");
        Assert.False(Shown("cut1"));
        Play("wait", "e");
        Assert.True(Shown("cut1"));
        Assert.False(Shown("cut3"));
        Play("wait 98");
        Assert.False(Shown("cut2"));
        Play("wait", "e");
        Assert.True(Shown("cut2") && Shown("cut3"));
    }

    [Fact]
    public void CameraFollowsXWithinBoundsAndYOnlyAboveZero()
    {
        InGame();
        foreach (var (x, y, camX, camY) in new[] { (-20f, RestY, -12.5f, 1f), (30f, RestY, 30f, 1f), (90f, RestY, 82f, 1f), (30f, 5f, 30f, 6f) })
        {
            At(x, y);
            Assert.Equal(camX, Host.cam.transform.position.x, 1);
            Assert.Equal(camY, Host.cam.transform.position.y, 1);
        }
    }

    [Fact]
    public void TypedLinesPrintWhatChangedAndRefuseUnknownKeysAndCounts()
    {
        InGame();
        Assert.Equal("0.22s InGame player (-19.30, -3.58) v (0.00, 0.00) camera (-12.50, 1.00)", Host.Play("right 10"));
        At(-16);
        Assert.EndsWith("+jumpun -jumpMeal -jumpMealIcon", Host.Play("e"));
        Assert.StartsWith("unknown key 'jump'", Host.Play("right+jump 5"));
        Assert.StartsWith("'x' is not a count", Host.Play("wait x"));
        Assert.Equal(0.26, Engine.time, 3);
    }
}
