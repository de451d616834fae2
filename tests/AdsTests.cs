/*
 * Drives the game scene through the test base and counts the ad placements the game prints. Each
 * button tap gives one ad, and each CountWinLose call gives one win ad while its saved counter
 * cycles through 1, 2, 0. Free mode shows interval ads that wait on unpaused time and on recent
 * damage. A delayed ad still arrives while time is stopped.
 */
using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
    [Fact]
    public void ButtonsAskForTheirPlacementsAndWinLoseCycles()
    {
        LoadGame(false);
        Click("PauseButton");
        Click("UpgradeButton");
        Click("MapButton");
        Assert.Equal(1, Count("Ad: pause"));
        Assert.Equal(1, Count("Ad: upgrade"));
        Assert.Equal(1, Count("Ad: entermap"));
        int[] saved = new int[4];
        for (int i = 0; i < 4; i++)
        {
            AdsControl.Instance.CountWinLose();
            saved[i] = PlayerPrefs.GetInt("countWinLose");
        }
        Assert.Equal(new[] { 1, 2, 0, 1 }, saved);
        Assert.Equal(4, Count("Ad: win"));
    }

    [Fact]
    public void IntervalAdNeedsFreeModeTimeNoRecentDamageAndNoPause()
    {
        LoadGame(false);
        Time.timeScale = 0f;
        Frames(181f);
        Assert.Equal(0, Count("Ad: interval"));
        Time.timeScale = 1f;
        // 181 paused seconds brought no ad, so the interval runs on scaled time. Damage taken now
        // then holds the ad back for somewhere between 9 and 11 seconds.
        Player.Instance.GetAbility<Health>().ApplyDamage(1f, false);
        Frames(9f);
        Assert.Equal(0, Count("Ad: interval"));
        Frames(2f);
        Assert.Equal(1, Count("Ad: interval"));
        // The next interval ad comes between 170 and 190 seconds after the first.
        Frames(170f);
        Assert.Equal(1, Count("Ad: interval"));
        Frames(20f);
        Assert.Equal(2, Count("Ad: interval"));
    }

    [Fact]
    public void NoIntervalAdInMissionModeButADelayedAdComesInRealTime()
    {
        LoadGame(true);
        Frames(200f);
        Assert.Equal(0, Count("Ad: interval"));
        Time.timeScale = 0f;
        // The 5-second delay elapses even at timeScale 0, so it is counted in real time.
        AdsControl.Instance.ShowDelayedAds(5f);
        Frames(4.9f);
        Assert.Equal(0, Count("Ad: interval"));
        Frames(0.2f);
        Assert.Equal(1, Count("Ad: interval"));
    }
}
