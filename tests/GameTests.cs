/*
 * Drives the Game screen through typed commands and checks energy, ball unlocks, squeeze effects,
 * sounds, input blocking and the rate panel by reading UI components, animator states and
 * PlayerPrefs. Each test seeds prefs such as dzen, LaunchDate2, countPress or isOpen5 before
 * Player.Start, because the screen reads them on start. It then waits 0.1 s so the first frames
 * have run. In these tests each accepted press on the ball costs 5 energy, a refused press costs
 * nothing, and the default cap is 20.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Session
{
    /// <summary>
    /// Both are screen points for the press command: Squeeze drives the Squeeze source and the mini
    /// spheres, while BallTap drives the BallControl animator and its source.
    /// </summary>
    const string Squeeze = "press 360 640", BallTap = "press 360 400";

    static Game Game() { return Get<Game>("Game"); }

    /// <summary>
    /// Collects the hit component of every object tagged colliderSphere; the mini-sphere checks
    /// read each one's scale and chain flags from it.
    /// </summary>
    static ballRaycastHit[] MiniSpheres()
    {
        return GameObject.FindGameObjectsWithTag("colliderSphere").Select(o => o.GetComponent<ballRaycastHit>()).ToArray();
    }

    /// <summary>
    /// Reads the current state of base layer 0; during a transition this is still the state being
    /// left.
    /// </summary>
    static bool Playing(string animator, string state) { return Get<Animator>(animator).GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void EnergyCapFollowsTheModeSqueezesSpendItAndTimeGivesItBack()
    {
        // Mode 2 raises the cap from the default 20 to 30.
        PlayerPrefs.SetInt("gameMode", 2);
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("30/30", BarText("Bar"));
        // At the cap there is no countdown object; it exists once energy has fallen below the cap.
        Assert.Null(GameObject.Find("timerText"));
        Run(Squeeze, "release");
        Assert.Equal("25/30", BarText("Bar"));
        // The fill image tracks value over cap: 25 / 30 ≈ 0.833, compared to three decimals.
        Assert.Equal(25f / 30, GameObject.Find("Bar").transform.Find("Scale").GetComponent<Image>().fillAmount, 3);
        Run("wait 1");
        // One second after the spend the countdown reads 04:5x, which matches 5 missing points at
        // 60 s each; the bar gains its first point only after a full minute.
        Assert.Matches(@"^04:5\d$", TextOf("timerText"));
        Run("wait 60");
        Assert.Equal("26/30", BarText("Bar"));
        // Rewriting LaunchDate2 while paused makes resume count the gap: 130 s is two whole
        // minutes, so 26 becomes 28 and the spare 10 s add nothing.
        Run("pause");
        PlayerPrefs.SetString("LaunchDate2", DateTime.Now.AddSeconds(-130).ToString());
        Run("resume");
        Assert.Equal("28/30", BarText("Bar"));
    }

    [Fact]
    public void TimeAwayIsRefilledFromTheSavedDateAndCapped()
    {
        // With no gameMode pref the cap is 20, and 150 s away is two whole minutes, so 5 becomes
        // 7.
        PlayerPrefs.SetInt("dzen", 5);
        PlayerPrefs.SetString("LaunchDate2", DateTime.Now.AddSeconds(-150).ToString());
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("7/20", BarText("Bar"));

        PlayerPrefs.SetInt("dzen", 5);
        // An hour away would be worth 60 points, but the value stops at the cap of 20.
        PlayerPrefs.SetString("LaunchDate2", DateTime.Now.AddHours(-1).ToString());
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("20/20", BarText("Bar"));
        // Reaching the cap clears the saved date and zeroes timer2, which the fallback defaults
        // prove by not being returned.
        Assert.Equal("", PlayerPrefs.GetString("LaunchDate2", "not cleared"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("timer2", -1));

        // A date saved in another culture's format counts as no time away.
        PlayerPrefs.SetInt("dzen", 5);
        PlayerPrefs.SetString("LaunchDate2", "31.12.2025 23:59:59");
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("5/20", BarText("Bar"));
    }

    [Fact]
    public void BarsClampTheirValueToZeroAndTheMaximum()
    {
        PlayerPrefs.SetInt("dzen", 50);
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("20/20", BarText("Bar"));
        PlayerPrefs.SetInt("dzen", -5);
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal("0/20", BarText("Bar"));
    }

    [Fact]
    public void RewardedVideoPromptsMatchTheirActionAndARefusedPressDoesNothing()
    {
        var languages = new[]
        {
            (SystemLanguage.English, "Watch a short video to unlock the multicolour ball?", "Watch a short video to charge the battery?"),
            (SystemLanguage.Russian, "Посмотреть короткое видео, чтобы открыть разноцветный мяч?", "Посмотреть короткое видео, чтобы зарядить батарею?"),
        };
        foreach (var (language, unlock, charge) in languages)
        {
            // The language is set before Player.Start so the screen starts with it.
            Application.systemLanguage = language;
            PlayerPrefs.SetInt("dzen", 3);
            Player.Start("Game");
            Run("wait 0.1", "click Ball5");
            Assert.Equal(unlock, TextOf("DialText"));
            // With 3 energy, below the 5 a press costs, the squeeze is refused: it opens the
            // charge prompt instead and leaves the body at scale 1, every mini sphere at 0 and the
            // bar at 3/20.
            Run("click DialNo", Squeeze, "wait 0.3");
            Assert.Equal(charge, TextOf("DialText"));
            Assert.Equal(1f, GameObject.Find("ballBody").transform.localScale.x);
            Assert.All(MiniSpheres(), sphere => Assert.Equal(0f, sphere.scale));
            Assert.Equal("3/20", BarText("Bar"));
            // Session sets the ad result to Finished, so accepting refills the bar to the cap.
            Run("release", "click DialYes");
            Assert.Equal("20/20", BarText("Bar"));
        }
    }

    [Fact]
    public void CountedSqueezesUnlockBallsAndAnOpenBallIsChosen()
    {
        // Four counted presses leave Ball2 locked, dimmed to alpha 200/255 with its bar at 4/5;
        // the fifth press opens it.
        PlayerPrefs.SetInt("countPress", 4);
        Player.Start("Game");
        Run("wait 0.1");
        Assert.Equal(200 / 255f, Get<Image>("Ball2").color.a, 3);
        Assert.Equal("4/5", BarText("BallBar2"));
        // A locked ball cannot be chosen, so the index stays on the first ball.
        Run("click Ball2");
        Assert.Equal(1, Game().ballIndex);
        Run(Squeeze, "release");
        Assert.True(Game().isOpen2);
        Assert.Equal(1f, Get<Image>("Ball2").color.a);
        Run("click Ball2");
        Assert.Equal(2, Game().ballIndex);
        Assert.Equal("Ball2Select", Sprite("Ball2"));
        Assert.Equal("Ball1Up", Sprite("Ball1"));
        Assert.Equal("audio2", Get<AudioSource>("Music").clip.name);
        Assert.True(Playing("BallControl", "ball2idle"));
        // Once Ball2 is open, presses on Ball1 no longer count and countPress stays at 5; a press
        // on Ball2 makes it 6, so Ball3's bar shows 6 − 5 = 1/5.
        Run("click Ball1", Squeeze, "release");
        Assert.Equal(5, PlayerPrefs.GetInt("countPress", 0));
        Run("click Ball2", Squeeze, "release");
        Assert.Equal(100 / 255f, Get<Image>("Ball3").color.a, 3);
        Assert.Equal("1/5", BarText("BallBar3"));
        // Ball5 is not opened by presses here: accepting its video prompt opens it, and a later
        // click selects it.
        Run("click Ball5", "click DialYes");
        Assert.Equal("Ball5Up", Sprite("Ball5"));
        Run("click Ball5");
        Assert.Equal(5, Game().ballIndex);
        Assert.Equal("audio5", Get<AudioSource>("Music").clip.name);
    }

    [Fact]
    public void UnlocksAtTenAndFifteenCountOnlyOnTheHighestOpenBall()
    {
        // From 9, one press on Ball2 reaches 10 and opens Ball3, after which presses on Ball2 stop
        // counting.
        PlayerPrefs.SetInt("countPress", 9);
        Player.Start("Game");
        Run("wait 0.1", "click Ball2", Squeeze, "release");
        Assert.True(Game().isOpen3);
        Assert.Equal("5/5", BarText("BallBar3"));
        Run("click Ball2", Squeeze, "release");
        Assert.Equal(10, PlayerPrefs.GetInt("countPress", 0));
        // From 14 the counting ball is Ball3: its press makes 15 and opens Ball4, and a press on
        // Ball4 then counts on to 16.
        PlayerPrefs.SetInt("countPress", 14);
        Player.Start("Game");
        Run("wait 0.1", "click Ball3", Squeeze, "release");
        Assert.True(Game().isOpen4);
        Run("click Ball4", Squeeze, "release");
        Assert.Equal(16, PlayerPrefs.GetInt("countPress", 0));
    }

    [Fact]
    public void PressingAMiniSphereSqueezesTheBallAndAChainOfNeighbours()
    {
        // Ball5 is marked open so that clicking it later selects it instead of opening the video
        // prompt.
        PlayerPrefs.SetInt("isOpen5", 1);
        Player.Start("Game");
        // Holding for 0.6 s lets the squeeze shrink the body and the grid below 1 and grow the
        // touched sphere.
        Run("wait 0.1", Squeeze, "wait 0.6");
        Assert.True(GameObject.Find("ballBody").transform.localScale.x < 1);
        Assert.True(GameObject.Find("ballGrid").transform.localScale.x < 1);
        // Exactly one sphere starts the chain, since Single throws for none or several; neighbours
        // flagged startChainL2 swell less, above 0.15 against at least 0.3.
        ballRaycastHit touched = MiniSpheres().Single(sphere => sphere.startChain);
        Assert.True(touched.scale >= 0.3f);
        Assert.Contains(MiniSpheres(), sphere => sphere.startChainL2 && sphere.scale > 0.15f);
        Assert.Equal("on1", Get<AudioSource>("Squeeze").clip.name);
        // A second after release, every flag and scale is back at rest and the squeeze source has
        // switched to its off clip.
        Run("release", "wait 1");
        Assert.All(MiniSpheres(), sphere => Assert.False(sphere.whereCollide));
        Assert.All(MiniSpheres(), sphere => Assert.Equal(0f, sphere.scale));
        Assert.Equal(1f, GameObject.Find("ballBody").transform.localScale.x);
        Assert.Equal("off1", Get<AudioSource>("Squeeze").clip.name);
        Run("click Ball5", Squeeze, "wait 0.6");
        // With Ball5 selected, every miniSphere material takes the tint chosen by the squeeze
        // component, and that tint is not plain red.
        Color tint = Get<BallScript2>("Squeeze").targetColor;
        Assert.All(GameObject.FindGameObjectsWithTag("miniSphere"), mesh => Assert.Equal(tint, mesh.GetComponent<MeshRenderer>().material.color));
        Assert.NotEqual(Color.red, tint);
    }

    [Fact]
    public void HoldingTheBallFadesInItsThemeAndReleaseRunsItBack()
    {
        Player.Start("Game");
        Run("wait 0.1", Squeeze, "wait 1.5");
        // After 1.5 s of holding, the rainbow is fully faded in, narval plays anim_2 and the music
        // is above 0.3; the objects of the other themes do not exist for the first ball.
        Assert.True(Get<SpriteRenderer>("rainbow").color.a >= 1);
        Assert.True(Playing("narval", "anim_2"));
        float loud = Get<AudioSource>("Music").volume;
        Assert.True(loud > 0.3f);
        Assert.Null(GameObject.Find("Space"));
        Assert.Null(GameObject.Find("Xmas"));
        Assert.Null(GameObject.Find("rainbowSpiral"));
        Run("release", "wait 0.1");
        // On release narval switches to the reverse state; 1.5 s later the rainbow is transparent
        // and the music is quieter than at its peak.
        Assert.True(Playing("narval", "anim_2 2"));
        Run("wait 1.5");
        Assert.True(Get<SpriteRenderer>("rainbow").color.a <= 0);
        Assert.True(Get<AudioSource>("Music").volume < loud);
        // Five counted presses open Ball2, whose candy2 particles live 5 s while held and 0 s
        // after release.
        PlayerPrefs.SetInt("countPress", 5);
        Player.Start("Game");
        Run("wait 0.1", "click Ball2", Squeeze, "wait 0.5");
        Assert.Equal(5f, Get<ParticleSystem>("candy2").main.startLifetime);
        Run("release", "wait 0.1");
        Assert.Equal(0f, Get<ParticleSystem>("candy2").main.startLifetime);
    }

    [Fact]
    public void TappingTheBallPlaysItsDownClipAndReleaseItsReverse()
    {
        // Ball5 is opened and the rate window is marked shown, so neither the video prompt nor the
        // rating window can cover the ball during the taps.
        PlayerPrefs.SetInt("isOpen5", 1);
        PlayerPrefs.SetString("rateWindow", "shown");
        Player.Start("Game");
        Run("wait 0.1");
        BallScript ball = Get<BallScript>("BallControl");
        float rest = ball.scale;
        // The ball's scale grows while the tap is held.
        Run(BallTap, "wait 0.2");
        Assert.True(Playing("BallControl", "ball1Down"));
        Assert.Equal("on1", Get<AudioSource>("BallControl").clip.name);
        Assert.True(ball.scale > rest);
        Run("release", "wait 0.1");
        Assert.True(Playing("BallControl", "ball1DownReverse"));
        Assert.Equal("off1", Get<AudioSource>("BallControl").clip.name);
        Run("click Ball5");
        // Successive taps on Ball5 step through three down animations, each undone by its matching
        // reverse.
        foreach (string variant in new[] { "", "2", "3" })
        {
            Run(BallTap, "wait 0.1");
            Assert.True(Playing("BallControl", "ball5Down" + variant));
            Run("release", "wait 0.1");
            Assert.True(Playing("BallControl", "ball5DownReverse" + variant));
        }
    }

    [Fact]
    public void TheSoundButtonCyclesLabelAndClipAndClicksFollowIt()
    {
        Player.Start("Game");
        Run("wait 0.1");
        // The label, the Game clip and the squeeze clip follow one sound index: 2 after one click
        // and 1 again after the next.
        Assert.Equal("Sound 1", TextOf("SoundText"));
        Run("click Sound");
        Assert.Equal("Sound 2", TextOf("SoundText"));
        Assert.Equal("sound2", Get<AudioSource>("Game").clip.name);
        Run(Squeeze);
        Assert.Equal("on2", Get<AudioSource>("Squeeze").clip.name);
        Run("release", "click Sound");
        Assert.Equal("Sound 1", TextOf("SoundText"));
        Assert.Equal("sound1", Get<AudioSource>("Game").clip.name);
    }

    [Fact]
    public void TheBallTakesNoTapsWhileTheSideBarMovesOrAWindowIsOpen()
    {
        Player.Start("Game");
        // While the side bar's Open animation runs, a tap is ignored and the bar stays at 20/20;
        // once it has finished, a tap costs 5.
        Run("wait 0.1", "click SideBtn");
        Assert.True(Playing("SideBar", "Open"));
        Run(BallTap, "release");
        Assert.Equal("20/20", BarText("Bar"));
        Run("wait 1", BallTap, "release");
        Assert.Equal("15/20", BarText("Bar"));
        Run("click SideBtn");
        Assert.True(Playing("SideBar", "Close"));
        // The ad button opens a dialog that blocks taps until DialNo closes it.
        Run("wait 1", "click AdBtn", BallTap, "release");
        Assert.Equal("15/20", BarText("Bar"));
        Run("click DialNo", "release", BallTap, "release");
        Assert.Equal("10/20", BarText("Bar"));
    }

    [Fact]
    public void BackAndEscapeSaveTheEnergyAndReturnToChoice()
    {
        foreach (string leave in new[] { "click Back", "key Escape" })
        {
            // Prefs are wiped on each pass because both passes share one test's session.
            PlayerPrefs.DeleteAll();
            Player.Start("Game");
            Run("wait 0.1", Squeeze, "release");
            // Overwriting both prefs after the squeeze proves that leaving writes them: 15 is the
            // energy held on screen, and the date is set again.
            PlayerPrefs.SetInt("dzen", 0);
            PlayerPrefs.SetString("LaunchDate2", "");
            Assert.Contains("Screen: Choice", Run(leave));
            Assert.Equal(15, PlayerPrefs.GetInt("dzen", -1));
            Assert.NotEqual("", PlayerPrefs.GetString("LaunchDate2", ""));
        }
    }

    [Fact]
    public void TheRatePanelComesBackAfterLaterAndEndsAfterNo()
    {
        Player.Start("Game");
        // With the counters reset by Session, two squeezes in this first visit bring up the rate
        // panel.
        Run("wait 0.1", Squeeze, "release", Squeeze, "release");
        Assert.NotNull(GameObject.Find("Rate"));
        Run("click Star3");
        // Choosing star 3 fills stars 1 to 3 and leaves 4 and 5 empty.
        Assert.Equal(new[] { "secondState", "secondState", "secondState", "firstState", "firstState" },
            Enumerable.Range(1, 5).Select(i => Sprite("Star" + i)));
        Run("click RateLater");
        Assert.Null(GameObject.Find("Rate"));
        EnterTwiceAndSqueezeTwice();
        Assert.NotNull(GameObject.Find("Rate"));
        Run("click Comment", "type Input Great game", "click Send");
        Assert.Equal("Great game", PlayerPrefs.GetString("rate", ""));
        // RateNo stores shown in rateWindow, and after that the same visits and squeezes no longer
        // bring up the panel.
        Run("click RateNo");
        Assert.Equal("shown", PlayerPrefs.GetString("rateWindow", ""));
        EnterTwiceAndSqueezeTwice();
        Assert.Null(GameObject.Find("Rate"));
    }

    /// <summary>
    /// Each pass leaves through Back to Choice and comes back in through Easy and Next, and two
    /// squeezes follow in the last visit; after RateLater this is enough for the panel to return.
    /// </summary>
    void EnterTwiceAndSqueezeTwice()
    {
        for (int i = 0; i < 2; i++)
        {
            PlayerPrefs.SetInt("dzen", 20);
            Run("click Back", "click Easy", "click Next");
        }
        Run("wait 0.1", Squeeze, "release", Squeeze, "release", "wait 0.1");
    }
}
