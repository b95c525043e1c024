/*
 * Tests the SelectControl screen, which has its own 100-point energy bar kept in the energy and
 * LaunchDate prefs. The three pick buttons each cycle their image, and Play costs 10 energy,
 * stores the picks and loads Game. Back or Escape returns to Startscreen.
 */
using System;
using UnityEngine;
using Xunit;

public class SelectControlTests : Session
{
    [Fact]
    public void PicksCycleAndPlaySpendsEnergyStoresThemAndLoadsGame()
    {
        Player.Start("SelectControl");
        Run("wait 0.1");
        Assert.Equal("100/100", BarText("Bar"));
        // Each pick has two images, so a second click on Creature goes back to Creature1; the
        // stored IDs are the image numbers, Item 2 and Creature 1.
        Run("click Creature", "click Item", "click Phenomenon");
        Assert.Equal("Creature2", Sprite("Creature"));
        Assert.Equal("Item2", Sprite("Item"));
        Assert.Equal("Phenomenon2", Sprite("Phenomenon"));
        Run("click Creature");
        Assert.Equal("Creature1", Sprite("Creature"));
        Assert.Contains("Screen: Game", Run("click Play"));
        Assert.Equal(90, PlayerPrefs.GetInt("energy", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("ItemID", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("CreatureID", 0));
        Player.Start("SelectControl");
        Assert.Contains("Screen: Startscreen", Run("click Back"));
        Player.Start("SelectControl");
        Assert.Contains("Screen: Startscreen", Run("key Escape"));
    }

    [Fact]
    public void EnergyRefillsWhileAwayAndOnScreenAndPlayIsRefusedWithoutIt()
    {
        PlayerPrefs.SetInt("energy", 5);
        // 130 s away is two whole minutes, so 5 becomes 7.
        PlayerPrefs.SetString("LaunchDate", DateTime.Now.AddSeconds(-130).ToString());
        Player.Start("SelectControl");
        Run("wait 0.1");
        Assert.Equal("7/100", BarText("Bar"));
        // The minute on screen is paid once: coming back, or a pause, adds nothing for it.
        PlayerPrefs.SetString("LaunchDate", DateTime.Now.AddSeconds(-61).ToString());
        Run("wait 61");
        Assert.Equal("8/100", BarText("Bar"));
        Player.Start("SelectControl");
        Run("wait 0.1");
        Assert.Equal("8/100", BarText("Bar"));
        PlayerPrefs.SetString("LaunchDate", DateTime.Now.AddSeconds(-61).ToString());
        Run("wait 61", "pause", "resume");
        Assert.Equal("9/100", BarText("Bar"));
        // 9 is below the 10 that Play costs, so the screen stays and the energy is kept.
        Assert.DoesNotContain("Screen: Game", Run("click Play"));
        Assert.Equal(9, PlayerPrefs.GetInt("energy", 0));
    }
}
