/*
 * Checks the vehicle selection screen, where the tests start: browsing one vehicle at a time with
 * buttons or arrow keys, the price and lock shown for each, buying with the saved totalScore, and
 * which scene Play or BackButton loads. Shown turns GOList into the index of the visible vehicle,
 * or -1 if none is active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleSelectionTests : Play
{
    int Shown()
    {
        return System.Array.FindIndex(host.selection.GOList, g => g.activeSelf);
    }

    [Fact]
    public void BrowsingShowsOneVehicleWithItsStatsAndLock()
    {
        Assert.Single(host.selection.GOList, g => g.activeSelf);
        // Vehicle 1 costs 30 and starts locked with no cash; each browse saves SelectedTruck and
        // plays a click.
        Do("Show_Next");
        Assert.Equal(1, Shown());
        Assert.Equal(1, Saved("SelectedTruck"));
        Assert.True(host.selection.lockedBuses[0].activeSelf);
        Assert.Equal("30", host.selection.price.text);
        Assert.Equal("0", host.selection.totalCash.text);
        Assert.Contains("Sound: click", log.ToString());
        Do("key RightArrow");
        Assert.Equal(2, Shown());
        Assert.Equal(2, Saved("SelectedTruck"));
        Assert.Equal("100", host.selection.price.text);
        Do("key LeftArrow", "Show_Previous");
        Assert.Equal(0, Shown());
        Assert.Equal("Free", host.selection.price.text);
        Assert.False(host.selection.lockedBuses[0].activeSelf);
    }

    [Fact]
    public void BrowsingWrapsAndStopsWhileTheLockedDialogIsOpen()
    {
        // Browsing wraps both ways over four vehicles: back from 0 gives 3, and on from 3 gives 0.
        Do("Show_Previous");
        Assert.Equal(3, Shown());
        Do("Show_Next");
        Assert.Equal(0, Shown());
        // With diaBusLocked open after a failed unlock, neither Show_Next nor RightArrow moves off
        // vehicle 1 until ButtonOK closes the dialog.
        Do("Show_Next", "UnlockButton", "Show_Next", "key RightArrow");
        Assert.True(host.selection.diaBusLocked.activeSelf);
        Assert.Equal(1, Shown());
        Do("ButtonOK", "Show_Next");
        Assert.Equal(2, Shown());
    }

    [Fact]
    public void EarnedScoreBuysAVehicleThatStaysUnlockedAndPlays()
    {
        // A win saves 40 points; buying vehicle 1 for 30 leaves 10, and the next level shows that
        // truck.
        Win();
        Do("BtnLevels", "Show_Next", "UnlockButton");
        Assert.False(host.selection.lockedBuses[0].activeSelf);
        Assert.Equal("10", host.selection.totalCash.text);
        Assert.Equal(10, Saved("totalScore"));
        Do("Play");
        Assert.Equal(new[] { false, true, false, false }, host.ui.activeVehicle.Select(t => t.activeSelf));
        Do("BtnLevels", "Show_Next");
        Assert.False(host.selection.lockedBuses[0].activeSelf);
    }

    [Fact]
    public void AScoreEqualToThePriceDoesNotBuy()
    {
        // Three coins plus the speed-run win save exactly 30, equal to vehicle 1's price, so the
        // unlock is refused.
        Do("Play", "BtnOk", "touch Coin", "touch Coin", "touch Coin", "speed 40", "touch Check Post1", "touch Check Post2");
        Do("BtnLevels", "Show_Next", "UnlockButton");
        Assert.True(host.selection.diaBusLocked.activeSelf);
        Assert.True(host.selection.lockedBuses[0].activeSelf);
        Assert.Equal(30, Saved("totalScore"));
    }

    [Fact]
    public void PlayLoadsTheFirstLevelOnlyForAnUnlockedVehicleAndBackLeaves()
    {
        // A locked vehicle keeps Play on scene 2 with the locked dialog; the free vehicle 0 loads
        // level 3.
        Do("Show_Next", "Play");
        Assert.True(host.selection.diaBusLocked.activeSelf);
        Assert.Equal(2, Application.loadedLevel);
        Do("ButtonOK", "Show_Previous", "Play");
        Assert.Equal(3, Application.loadedLevel);
        Do("BtnLevels", "BackButton");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AdsAlternateOnEachVisitAndLevelsAskForThem()
    {
        // VehSelectionAds flips between 1 and 0 on each visit to this screen.
        Assert.Contains("Ad asked: _ShowAdmobIntertitial", log.ToString());
        Assert.Equal(1, Saved("VehSelectionAds"));
        Do("Play");
        Assert.Contains("Ad asked: _HideAdMobBanner(True)", log.ToString());
        Do("BtnOk", "Btn_Paused");
        Assert.Contains("Ad asked: _ShowChartboostIntertitial", log.ToString());
        Do("BtnLevels");
        Assert.Equal(0, Saved("VehSelectionAds"));
        Assert.DoesNotContain("Unity ad", log.ToString());
    }
}
