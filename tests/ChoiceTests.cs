/*
 * These tests drive the Choice screen through host commands and check the difficulty picks. Easy
 * can be picked at once, Medium opens after a rewarded video, and Hard stays locked for three days
 * from the first launch. Each pick sets a game mode and the bar value on the Game screen.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ChoiceTests : Session
{
    [Fact]
    public void EasyIsPickedMediumOpensByVideoAndNextStartsTheGame()
    {
        Player.Start("Choice");
        Run("wait 0.1");
        Assert.Null(GameObject.Find("Next"));
        Run("click Hard");
        Assert.Null(GameObject.Find("Next"));
        // On a fresh launch nearly all three days remain: 2 days and 23:59:5x after the 0.1 s
        // wait.
        Assert.Matches(@"^02:23:59:5\d$", TextOf("TextTimer"));
        Run("click Easy");
        // Sprite names carry the state: Lock while locked, 1 once open, 3 when picked.
        Assert.Equal("Easy3", Sprite("Easy"));
        Assert.NotNull(GameObject.Find("Next"));
        Run("click Med");
        Assert.Equal("Watch a short video to get angry?", TextOf("DialText"));
        Run("click DialYes");
        Assert.Equal(1, PlayerPrefs.GetInt("isOpen2", 0));
        Assert.Equal("Med1", Sprite("Med"));
        Assert.Contains("Easy is not interactable", Run("click Easy"));
        Run("click Med");
        Assert.Equal("Med3", Sprite("Med"));
        Assert.Contains("Screen: Game", Run("click Next"));
        // Medium is saved as mode 2 and fills the bar to 30/30; Hard, mode 3, gives 40/40.
        Assert.Equal(2, PlayerPrefs.GetInt("gameMode", 0));
        Assert.Equal("30/30", BarText("Bar"));
        // Back goes from Game to Choice and from Choice to Startscreen; Escape on Choice also
        // leads to Startscreen.
        Assert.Contains("Screen: Choice", Run("click Back"));
        Assert.Contains("Screen: Startscreen", Run("click Back"));
        Player.Start("Choice");
        Assert.Contains("Screen: Startscreen", Run("key Escape"));
    }

    [Fact]
    public void HardStaysLockedUntilThreeDaysFromTheFirstLaunch()
    {
        PlayerPrefs.SetString("LaunchDate", DaysAgo(2));
        Player.Start("Choice");
        Run("wait 0.1", "click Hard");
        // A launch 2 days ago leaves just under one day: 0 days and 23:59:5x.
        Assert.Matches(@"^00:23:59:5\d$", TextOf("TextTimer"));
        Assert.Equal("HardLock", Sprite("Hard"));
        Assert.Null(GameObject.Find("Next"));

        // 3.001 days puts the launch just past the three days, so the timer is gone and Hard
        // opens.
        PlayerPrefs.SetString("LaunchDate", DaysAgo(3.001));
        Player.Start("Choice");
        Run("wait 0.1", "click Hard");
        Assert.Null(GameObject.Find("TextTimer"));
        Assert.Equal("Hard3", Sprite("Hard"));
        Assert.False(Get<Button>("Easy").interactable);
        Assert.False(Get<Button>("Med").interactable);
        Run("click Next");
        Assert.Equal(3, PlayerPrefs.GetInt("gameMode", 0));
        Assert.Equal("40/40", BarText("Bar"));
    }

    [Fact]
    public void ASkippedOrFailedVideoGrantsNothing()
    {
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Player.Start("Choice");
            // Yes in the dialog starts the video. isOpen2 is the flag that opened Medium in the
            // first test, and here it stays 0.
            Run("wait 0.1", "click Med", "click DialYes");
            Assert.Equal(0, PlayerPrefs.GetInt("isOpen2", 0));
            Assert.Equal("MedLock", Sprite("Med"));
            Assert.Null(GameObject.Find("Next"));
        }
    }
}
