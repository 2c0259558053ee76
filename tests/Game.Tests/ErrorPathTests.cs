/*
 * Covers two paths off the main flow of play. Flinging away a letter the word still needs pauses
 * the game behind a "Remove Letter" error, changes the stars and scores nothing. The interstitial
 * ad is never requested on the first three levels. From the fourth level it is requested as the
 * level starts, then shown and used up when the third lost star ends the game.
 */
using ChartboostSDK;
using Xunit;

public class ErrorPathTests
{
    [Fact]
    public void FlingingALetterTheWordStillNeedsCostsAStarWithRemoveLetter()
    {
        using var game = new Session();
        game.StartLevel(0);
        game.Fling(game.Falling().Find(l => GameLogic.instance.SampleWord.Contains(l.c)));
        game.Run("wait 0.1");
        Assert.Contains("capt: \"Error\\nRemove Letter\"", game.Run("look Canvas/ErrorWin"));
        Assert.True(GameLogic.instance.isPaused);
        game.Run("wait 1", "tap Canvas/ErrorWin/redRing", "tap Canvas/ErrorWin/redRing", "wait 0.5");
        string stars = game.Run("look Canvas/PlayHud/Stars");
        Assert.Contains("star_1", stars);
        Assert.DoesNotContain("star_2", stars);
        Assert.Equal(0, GameLogic.instance.Score);
    }

    [Fact]
    public void TheFirstThreeLevelsRequestNoInterstitial()
    {
        using var game = new Session();
        Adverticement.instance.ShowInterstitial();
        // Level indexes are zero-based (index 0 is titled LEVEL 1), so index 2 is the last of the
        // first three levels.
        game.StartLevel(2, openAll: true);
        Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
    }

    [Fact]
    public void FromTheFourthLevelAnInterstitialIsRequestedAtStartAndShownAtGameOver()
    {
        using var game = new Session();
        game.StartLevel(3, openAll: true);
        Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
        string shown = game.LoseStar() + game.LoseStar() + game.LoseStar();
        Assert.Contains("Interstitial shown at Home Screen", shown);
        Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
        Assert.True(game.Shown("Canvas/ResultWin"));
    }
}
