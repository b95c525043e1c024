/*
 * Tests the start menu: the arrows that cycle one action label through START, MORE and RATE, the
 * sound switch, labels and images by system language, the video counter and the click sounds. Each
 * test starts Startscreen, waits 0.1 s for the first frames, then reads UI text, sprites, audio
 * sources and the lines the Player printed, such as OpenURL, Screen and Quit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void ArrowsCycleTheActionAndEachActionRuns()
    {
        Player.Start("Startscreen");
        Run("wait 0.1");
        Assert.Equal("START", TextOf("StartText"));
        // Up steps START → MORE → RATE → START, and Down steps back the other way, so two Downs
        // from RATE return to START.
        Run("click Up");
        Assert.Equal("MORE", TextOf("StartText"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Run("click Start"));
        Run("click Up");
        Assert.Equal("RATE", TextOf("StartText"));
        Run("click Start");
        Assert.NotNull(GameObject.Find("Rate"));
        // Answering yes opens the store page and closes the panel.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Run("click RateYes"));
        Assert.Null(GameObject.Find("Rate"));
        Run("click Up");
        Assert.Equal("START", TextOf("StartText"));
        Run("click Down");
        Assert.Equal("RATE", TextOf("StartText"));
        Run("click Down", "click Down");
        Assert.Equal("START", TextOf("StartText"));
        Assert.Contains("OpenURL https://vk.com/topic-GROUP_ID_TOPIC_ID", Run("click VK"));
        Assert.Contains("Screen: Choice", Run("click Start"));
        // Escape on Choice goes back to Startscreen, and Escape on Startscreen quits.
        Assert.Contains("Screen: Startscreen", Run("key Escape"));
        Assert.Contains("Quit", Run("key Escape"));
    }

    [Fact]
    public void SoundSwitchTogglesThePrefTheIconAndTheSources()
    {
        Player.Start("Startscreen");
        Run("wait 0.1");
        Assert.Equal("btn_sound_on", Sprite("Sound"));
        // Each click flips the sounds pref between 0 and 1; 0 mutes every music source and the
        // Sounds source, and the icon is the same after a restart because it follows the pref.
        foreach (var (sounds, icon, muted) in new[] { (0, "btn_sound_off", true), (1, "btn_sound_on", false) })
        {
            Run("click Sound");
            Assert.Equal(sounds, PlayerPrefs.GetInt("sounds", -1));
            Assert.Equal(icon, Sprite("Sound"));
            Assert.All(GameObject.Find("MusicObject").GetComponents<AudioSource>().Append(Get<AudioSource>("Sounds")), source => Assert.Equal(muted, source.mute));
            Player.Start("Startscreen");
            Run("wait 0.1");
            Assert.Equal(icon, Sprite("Sound"));
        }
    }

    [Fact]
    public void LabelsImagesAndBackgroundFollowTheSystemLanguage()
    {
        var languages = new[]
        {
            (SystemLanguage.Russian, "ОЦЕНИТЬ", "name_ru", "panel_ru", "А как ты оценишь игру?", "Политика конфиденциальности"),
            (SystemLanguage.English, "RATE", "name_eng", "panel_eng", "And how do you rate the game?", "Privacy Policy"),
        };
        foreach (var (language, action, logo, panel, rate, title) in languages)
        {
            Application.systemLanguage = language;
            Player.Start("Startscreen");
            // Down from START gives RATE, and Start opens the rate panel so that its question can
            // be read.
            Run("wait 0.1", "click Down", "click Start");
            Assert.Equal(action, TextOf("StartText"));
            Assert.Equal(logo, Sprite("Logo"));
            Assert.Equal(panel, Sprite("Panel"));
            Assert.Equal(rate, TextOf("RateQuestion"));
            Assert.Equal(title, TextOf("Title"));
        }
        // An unknown key gives an empty string from both localizers.
        Assert.Equal("", Localizator.GetTextValue("no such key"));
        Assert.Equal("", PrivacyLocalizator.GetTextValue("no such key"));
    }

    [Fact]
    public void AScreenChangeShowsTheVideoOnlyOnceTheCountReachesItsThreshold()
    {
        Player.Start("Startscreen");
        Run("wait 0.1");
        ADS ads = Object.FindObjectOfType<ADS>();
        // limitADS − 1 Ups leave START only when that number is a multiple of three; together with
        // Start and Easy they bring countADS exactly to the limit.
        for (int i = 1; i < ads.limitADS; i++) Run("click Up");
        Assert.Equal("START", TextOf("StartText"));
        string below = Run("click Start");
        Assert.Contains("Screen: Choice", below);
        Assert.DoesNotContain("Advertisement", below);
        Run("click Easy");
        Assert.Equal(ads.limitADS, ADS.countADS);
        // At the limit, the next screen change plays the video before loading and resets the
        // counter to 0.
        string reached = Run("click Back");
        Assert.Contains("Advertisement video: Finished", reached);
        Assert.Contains("Screen: Startscreen", reached);
        Assert.Equal(0, ADS.countADS);
    }

    [Fact]
    public void ClickSoundsPlayOnTheButtonsSources()
    {
        Player.Start("Startscreen");
        Run("wait 0.1", "click Up");
        // Menu clicks play on the shared Sounds source, while a ball button plays on its own
        // source.
        Assert.Equal("click", Get<AudioSource>("Sounds").clip.name);
        Assert.True(Get<AudioSource>("Sounds").isPlaying);
        Player.Start("Game");
        Run("wait 0.1", "click Ball1");
        Assert.Equal("click", Get<AudioSource>("Ball1").clip.name);
        Assert.True(Get<AudioSource>("Ball1").isPlaying);
    }
}
