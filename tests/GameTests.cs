/*
 * Runs the example's Program in-process under xunit: Build resets and builds the scene, Step
 * applies one command and returns the status line, and Has checks exact fields of it. Engine's
 * scene, PlayerPrefs and the scripts' statics are shared across the process, which is why parallel
 * runs are turned off below.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene afresh, runs its commands and reads the status line and what
// the game printed.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xunit builds a new instance per test, so this redirect gives each test an empty writer
        // that catches every Console write, the stubs' prints included.
        Console.SetOut(output);
    }

    static string Run(params string[] commands)
    {
        // Only the last command's status is returned; with no commands it is null.
        string status = null;
        foreach (string command in commands)
            status = Program.Step(command);
        return status;
    }

    static void Has(string status, params string[] fields)
    {
        foreach (string field in fields)
            Assert.Contains(field, status.Split(' '));
    }

    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    [Fact]
    public void StartUp_DerivesMaxManaDurationsAndPricesFromSavedLevels()
    {
        Program.Build();
        Assert.Equal(new[] { 100, 900, 900, 900 }, new[] { PlayerController.max_mana, PlayerController.time_baove, PlayerController.time_nhay, PlayerController.time_cuongluc });
        Assert.Equal(new[] { 2000, 2000, 2000, 2000, 2000 }, new[] { ButtonUpgrade.price_hop, ButtonUpgrade.price_cl, ButtonUpgrade.price_bv, ButtonUpgrade.price_mana, ButtonUpgrade.price_giay });

        Program.Build("mana=2", "baove=3", "hop=2");
        Assert.Equal(130, PlayerController.max_mana);
        Assert.Equal(1260, PlayerController.time_baove);
        Assert.Equal(4000, ButtonUpgrade.price_hop);
    }

    [Fact]
    public void AdsAtStart_UnityAdBannerAndLoadedInterstitialShow()
    {
        Program.Build();
        // These prints come from Build's single frame, before any command.
        Assert.Contains("unity ads: ad shown", output.ToString());
        Assert.Contains("admob: banner defaultBanner shown at 1", output.ToString());
        Assert.Contains("admob: interstitial shown", output.ToString());
    }

    [Fact]
    public void PlayerStart_FullManaAndSavedScoreOnHud()
    {
        Program.Build("Score=50", "mana=1");
        Has(Run("wait 1"), "score=50", "mana=115");
    }

    [Fact]
    public void Keys_JumpOnceUntilATriggerMoveTurnAndCameraFollows()
    {
        Program.Build();
        Has(Run("space"), "jumps=1", "vy=5.3");
        Has(Run("space"), "jumps=1");
        // A touch of Ground resets the count, so the next space jumps again.
        Has(Run("touch Ground"), "jumps=0");
        Has(Run("space"), "jumps=1");
        // One frame of left moves 0.03 and the camera x follows the player; two frames of right
        // then go from -0.03 to 0.03.
        Has(Run("left"), "x=-0.03", "facing=left", "cam=-0.03");
        Assert.True(Find("player").GetComponent<Animator>().GetBool("isMove"));
        Has(Run("right", "right"), "x=0.03", "facing=right", "cam=0.03");
        Run("send StopMove");
        Assert.False(Find("player").GetComponent<Animator>().GetBool("isMove"));
    }

    [Fact]
    public void Joystick_SetsHorizontalSpeedAndFacing()
    {
        Program.Build();
        // Expected vx is 0.03 times the axis x: -1 gives -0.03, 2 gives 0.06.
        Has(Run("joy -1 0.5"), "vx=-0.03", "facing=left");
        Has(Run("joy 2 0"), "vx=0.06", "facing=right");
    }

    [Fact]
    public void Coins_AddScoreAndManaUpToTheMaximumOnce()
    {
        Program.Build("Score=50");
        // Mana is already at its maximum of 100, so only the score rises, by 10.
        Has(Run("touch Coin"), "score=60", "mana=100");
        Assert.Contains("sound: Coin plays Coin", output.ToString());
        // DatNam spends 35, leaving 65; the coin then adds 10 score and 5 mana, giving 70 and 70.
        Has(Run("send DatNam", "touch Coin"), "score=70", "mana=70");
        // Touching the same Coin again must change nothing.
        Find("player").SendMessage("OnTriggerEnter2D", Find("Coin").GetComponent<BoxCollider2D>());
        Has(Run("wait 1"), "score=70", "mana=70");
    }

    [Theory]
    [InlineData("CheckWin")]
    [InlineData("end_point")]
    public void Win_UnlocksNextLevelPausesAndShowsScore(string tag)
    {
        Program.Build("Score=40", "Level=101000000000000000");
        // The saved Level string has its second digit turned to 1, from 101... to 111..., and time
        // stops at 0.
        Has(Run("touch " + tag), "win=yes", "time=0", "total=40", "score=-", "Level=111000000000000000");
        Assert.Equal(tag == "end_point", output.ToString().Contains("sound: music stops"));
    }

    [Fact]
    public void Falling_ShowsLosePanelWithScore()
    {
        Program.Build("Score=30");
        Has(Run("touch CheckDie"), "lose=yes", "total=30", "score=-", "win=no");
    }

    [Theory]
    [InlineData("Monster")]
    [InlineData("Dan")]
    [InlineData("CheckDie")]
    public void Hit_KillsThePlayer(string tag)
    {
        Program.Build();
        Has(Run("hit " + tag), "alive=no", "vy=5.3", "mana=-");
        Assert.Null(Find("head").GetComponent<BoxCollider2D>());
        string printed = output.ToString();
        Assert.Contains("sound: player plays die", printed);
        Assert.Contains("sound: music stops", printed);
        // Two ads: one printed at startup and one after the death.
        Assert.Equal(2, printed.Split("unity ads: ad shown").Length - 1);
    }

    [Fact]
    public void Hit_ShieldTakesOneHitAndEnds()
    {
        Program.Build();
        // The shield absorbs this Monster hit and the amor child is hidden; the next hit kills.
        Has(Run("hit item_p", "hit Monster"), "shield=off", "alive=yes", "mana=100");
        Assert.False(Find("amor").activeSelf);
        Has(Run("hit Monster"), "alive=no");
    }

    [Theory]
    [InlineData("item_p", "shield")]
    [InlineData("item_cl", "super")]
    [InlineData("item_g", "shoe")]
    public void PowerUps_IconWarnsAt500AndEndsAt0(string tag, string power)
    {
        Program.Build("baove=1");
        Has(Run("hit " + tag), power + "=on");
        // The sound comes from the parent's AudioSource, and the touched item itself is removed
        // from the scene.
        Assert.Contains("sound: " + tag + " parent plays " + tag, output.ToString());
        Assert.DoesNotContain(Engine.objects, o => o.tag == tag);
        // With baove=1 the shield lasts 1020 frames and the other powers 900: the hit frame plus
        // 519 or 399 leaves 500, when the icon starts warning; 499 more leaves 1, and the last
        // frame turns it off.
        Has(Run("wait " + (tag == "item_p" ? 519 : 399)), power + "=warn");
        Has(Run("wait 499"), power + "=warn");
        Has(Run("wait 1"), power + "=off");
    }

    [Fact]
    public void Shoe_AllowsTwoJumpsThenOneWhenItEnds()
    {
        Program.Build();
        // The shoe allows two jumps before landing; the third space is ignored.
        Has(Run("hit item_g", "space", "space", "space"), "jumps=2");
        // After 900 frames the shoe has ended, so after landing a second space no longer counts.
        Has(Run("wait 900", "touch Ground", "space", "space"), "jumps=1", "shoe=off");
    }

    [Fact]
    public void Mushroom_Costs35AppearsAheadShrinksAndGoes()
    {
        Program.Build();
        Has(Run("send DatNam"), "mana=65", "mushrooms=1");
        // Facing right the mushroom appears 0.2 ahead; after joy -1 it appears at -0.2.
        Assert.Equal(0.2f, Find("nam(Clone)").transform.position.x);
        Has(Run("joy -1 0", "send DatNam"), "mana=30", "mushrooms=2");
        Assert.Equal(-0.2f, Engine.objects.Last().transform.position.x);
        // With 30 mana, under the cost of 35, DatNam does nothing.
        Has(Run("send DatNam"), "mana=30", "mushrooms=2");
        // After 330 more frames both remain; 10 frames later both are gone.
        Has(Run("wait 330"), "mushrooms=2");
        Has(Run("wait 10"), "mushrooms=0");
    }

    [Fact]
    public void SoundButton_ClickMutesAndUnmutes()
    {
        Program.Build();
        Has(Run("click sound"), "muted=yes", "sprite=mute");
        Has(Run("click sound"), "muted=no", "sprite=unmute");
    }

    [Fact]
    public void UpdatePrompt_HiddenWithoutLinkYesOpensSavedLinkNoCloses()
    {
        Program.Build();
        // With no update_game saved, yes only hides the prompt and opens nothing.
        Has(Run("click yes"), "prompt=no");
        Assert.DoesNotContain("mobilecore", output.ToString());

        Program.Build("update_game=http://example.test/app");
        // With a saved link, yes opens it and the prompt stays; no then hides it.
        Has(Run("click yes"), "prompt=yes");
        Assert.Contains("mobilecore: opens http://example.test/app", output.ToString());
        Has(Run("click no"), "prompt=no");
    }
}
