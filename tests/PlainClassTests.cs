/*
 * Tests the plain classes Timer, GameConstants and MissionLevels, which are driven by
 * Time.timeSinceLevelLoad, static state and PlayerPrefs. The tests set the clock by hand, so each
 * expected value follows directly from the times assigned. Started sets the clock before
 * StartTimer, so the given time becomes the timer's start.
 */
using UnityEngine;
using Xunit;

public class PlainClassTests : EngineTest
{
    static Timer Started(float at)
    {
        Time.timeSinceLevelLoad = at;
        Timer t = new Timer();
        t.StartTimer();
        return t;
    }

    [Fact]
    public void TimerMeasuresElapsedTimeAndLeavesOutPauses()
    {
        Timer t = Started(0);
        Time.timeSinceLevelLoad = 5;
        Assert.Equal(5, t.GetElapsedTime());
        // Paused time is left out: 3 seconds pass while paused, so 10 minus 0 minus 3 gives 7.
        t.pause();
        Time.timeSinceLevelLoad = 8;
        Assert.Equal(5, t.GetElapsedTime());
        t.resume();
        Time.timeSinceLevelLoad = 10;
        Assert.Equal(7, t.GetElapsedTime());
        Assert.Equal(7f, t.GetElapsedSeconds(), 3);
        // Calling StartTimer on a running timer keeps the old start, so elapsed stays 7.
        t.StartTimer();
        Assert.Equal(7, t.GetElapsedTime());
        t.Stop();
        Assert.False(t.isStarted);
    }

    [Fact]
    public void IncrementShrinksElapsedTimeAndResetsPastNow()
    {
        Timer t = Started(0);
        Time.timeSinceLevelLoad = 10;
        // Increment moves the start later, giving 10 minus 4 equals 6, and Decrement moves it
        // earlier, giving 8. A start pushed past now (22 against 10) stops the timer. A start of 3
        // pushed back to -2 also stops it.
        t.Increment(4);
        Assert.Equal(6, t.GetElapsedTime());
        t.Decrement(2);
        Assert.Equal(8, t.GetElapsedTime());
        t.Increment(20);
        Assert.False(t.isStarted);
        t = Started(3);
        t.Decrement(5);
        Assert.False(t.isStarted);
    }

    [Fact]
    public void ToggleIsTrueOncePerDelayCountedFromTheTrueCall()
    {
        Timer t = Started(0);
        // Toggle counts the delay from its last true call: 2.1 is past 0 plus 2, 4.0 is not past
        // 2.1 plus 2, and 4.2 is.
        t.SetTimeDuration(2);
        Time.timeSinceLevelLoad = 1;
        Assert.False(t.Toggle());
        Time.timeSinceLevelLoad = 2.1f;
        Assert.True(t.Toggle());
        Time.timeSinceLevelLoad = 4f;
        Assert.False(t.Toggle());
        Time.timeSinceLevelLoad = 4.2f;
        Assert.True(t.Toggle());
        Assert.Equal(2, t.GetToggleCount());
        t.ResetToggleCounter();
        Assert.Equal(0, t.GetToggleCount());
        // A paused timer does not toggle, even long after the delay.
        t.pause();
        Time.timeSinceLevelLoad = 9;
        Assert.False(t.Toggle());
    }

    [Fact]
    public void GameConstantsResetAndAdsPreferences()
    {
        GameConstants.isGameOver = GameConstants.isCrashed = GameConstants.isGamePaused = GameConstants.isMissionFailed = true;
        GameConstants.totalCoins = 40;
        GameConstants.Reset();
        Assert.False(GameConstants.isGameOver || GameConstants.isCrashed || GameConstants.isGamePaused || GameConstants.isMissionFailed);
        Assert.Equal(0, GameConstants.totalCoins);

        // The restore button is disabled only once the unlocked preference is set; DisableAds
        // alone leaves it enabled.
        Assert.False(GameConstants.isRestoreButtonDisabled());
        GameConstants.DisableAds();
        Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
        Assert.False(GameConstants.isAdsEnabled);
        Assert.False(GameConstants.isRestoreButtonDisabled());
        PlayerPrefs.SetInt("unlocked", 1);
        Assert.True(GameConstants.isRestoreButtonDisabled());
        // Turns the static ads flag back on after DisableAds cleared it.
        GameConstants.isAdsEnabled = true;
    }

    [Fact]
    public void MissionLevelsGivesValuesOrMinusOneWithout()
    {
        MissionLevels m = new MissionLevels();
        // With no values set, index 0 reads -1.
        Assert.Equal(-1, m.GetLevelValue(0));
        m.levelValues = new[] { 4, 7 };
        Assert.Equal(7, m.GetLevelValue(1));
        Assert.Same(m.levelValues, m.GetValues());
    }
}
