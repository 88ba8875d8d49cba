/*
 * Sets the PlayerPrefs that the "Game Over" scene reads, loads it, and checks what it writes back
 * and shows: unlocked levels, totals, the rating prompt and where each button leads. Load runs the
 * scene's first frame before any assertion. GameOverScript.rate is static and not reset between
 * tests, so tests that rely on it set it first.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : EngineTest
{
    /// <summary>
    /// Prefs are written without clearing, so repeated calls within a test add up, for example the
    /// count of completions that the rating prompt follows.
    /// </summary>
    static void Completed(int level, int unlocked)
    {
        PlayerPrefs.SetString("GameOver", "LevelComplete");
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        Load("Game Over");
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndShowsTheTotals()
    {
        GameOverScript.rate = 1;
        PlayerPrefs.SetInt("Earning", 150);
        PlayerPrefs.SetInt("TotalEarning", 100);
        PlayerPrefs.SetInt("Time", 20);
        // Level 3 with 3 unlocked raises the unlocked level to 4. The total becomes 100 + 150 =
        // 250, and the texts carry a leading space and a unit.
        Completed(3, 3);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(250, PlayerPrefs.GetInt("TotalEarning"));
        Assert.True(Active("LevelCompleteBanner") && Active("LevelComplete") && Active("NextButton"));
        Assert.False(Active("RateDialog"));
        Assert.Equal("3", Get<TextMesh>("LevelText").text);
        Assert.Equal(" 20 Sec", Get<TextMesh>("TimeText").text);
        Assert.Equal(" 150 $", Get<TextMesh>("EarningText").text);
        Assert.Equal(" 250 $", Get<TextMesh>("TotalEarningText").text);
        Assert.Contains("show interstitial-gameplay-end", output.ToString());
    }

    [Fact]
    public void UnlockedLevelRisesOnlyFromTheCurrentLevel()
    {
        // Level 3 finished with 5 unlocked leaves 5, because only a finish of the highest unlocked
        // level raises it.
        Completed(3, 5);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void EverySecondCompletionAsksForARatingUnlessRated()
    {
        GameOverScript.rate = 1;
        // With rate 1 the dialog is hidden on the first completion and shown on the second and
        // fourth. After "yes" stores RateUs = 1, it stays hidden.
        Completed(1, 9);
        Assert.False(Active("RateDialog"));
        Completed(1, 9);
        Assert.True(Active("RateDialog"));
        Completed(1, 9);
        Completed(1, 9);
        Assert.True(Active("RateDialog"));
        Click("RateYesButton");
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(Active("RateDialog"));
        Assert.Contains("rate-us page", output.ToString());
        Completed(1, 9);
        Completed(1, 9);
        Assert.False(Active("RateDialog"));
    }

    [Fact]
    public void RateNoMovesTheDialogAway()
    {
        // After "no" on the first completion, 12 frames (1.2 s) carry the dialog to y = −5, and
        // RateUs stays 0.
        GameOverScript.rate = 2;
        Completed(1, 9);
        Click("RateNoButton");
        Frames(12);
        Assert.Equal(-5f, Find("RateDialog").transform.position.y, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void LastLevelHidesNext()
    {
        Completed(15, 15);
        Assert.True(Active("LevelCompleteBanner"));
        Assert.False(Active("NextButton"));
    }

    [Fact]
    public void TimeUpAndCrashHideNextAndMoveRestart()
    {
        // A time-up result hides Next and moves Restart to Next's x. A crash shows only the crash
        // panel.
        PlayerPrefs.SetString("GameOver", "TimeUp");
        Load("Game Over");
        Assert.True(Active("TimeUp"));
        Assert.False(Active("NextButton") || Active("LevelComplete") || Active("Crash"));
        Assert.Equal(Find("NextButton").transform.position.x, Find("RestartButton").transform.position.x);
        PlayerPrefs.SetString("GameOver", "Crash");
        Load("Game Over");
        Assert.True(Active("Crash"));
        Assert.False(Active("NextButton") || Active("LevelComplete") || Active("TimeUp"));
    }

    [Fact]
    public void ButtonsRestartGoToMenuOrPlayTheNextLevel()
    {
        // Each click leaves the scene, so the result is reloaded before the next button is tried.
        Completed(4, 9);
        Click("RestartButton");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Completed(4, 9);
        Click("MainMenuButton");
        Assert.Equal("Truck Selection", Application.loadedLevelName);
        Completed(4, 9);
        Click("NextButton");
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }
}
