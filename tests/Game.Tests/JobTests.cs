/*
 * Plays the game's screens end to end through a Session. The tests drive it with text commands
 * (tap, wait, look, press, move, release) and with helpers such as StartLevel, PlayLevel, Fling
 * and DropToFloor. They then check the text that look returns, what Shown reports, and the game's
 * static instances directly. Each test opens a new Session, and the profile test hands one
 * session's save folder to a second session to check what was written. Level indexes passed to
 * StartLevel are zero-based, so index n is titled LEVEL n+1.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, each played from the player's own scene.</summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheMainMenuWithHighScoreLettersFlyingHomeAndMenuMusic()
    {
        using var game = new Session();
        Assert.Contains("Canvas/MainMenu/HighScore: \"High Score: \\n0\"", game.Run("look Canvas/MainMenu"));
        Assert.Contains("Music: plays Menu", game.Run("look Music"));
        Transform letter = game.Player.Find("Canvas/MainMenu/W").transform;
        // The title's W letter starts away from its resting x of 160 and must arrive there within
        // 2.5 seconds of waiting.
        Assert.NotEqual(160f, letter.position.x);
        game.Run("wait 2.5");
        // xUnit's precision of 2 rounds both values to two decimal places before comparing, so
        // float drift from the flight does not fail the check.
        Assert.Equal(160f, letter.position.x, 2);
        Assert.Equal(1100f, letter.position.y, 2);
    }

    [Fact]
    public void StageSelectShowsStageOneOpenAndLocksTheOthers_AndALockedStageIgnoresItsTap()
    {
        using var game = new Session();
        string stages = game.Run("tap Canvas/MainMenu/Play", "look Canvas/StageHud");
        Assert.Contains("Stage1/Caption: \"STAGE 1\"", stages);
        Assert.DoesNotContain("Stage1/lock", stages);
        Assert.Contains("Stage2/lock", stages);
        Assert.Contains("Stage3/lock", stages);
        game.Run("tap Canvas/StageHud/Stage2");
        // The tap on a locked stage is ignored, so the stage list stays up and the level list
        // never appears.
        Assert.True(game.Shown("Canvas/StageHud"));
        Assert.False(game.Shown("Canvas/LevelsHud"));
    }

    [Fact]
    public void LevelSelectShowsAHundredLevels_AndALockedLevelIgnoresItsTap()
    {
        using var game = new Session();
        game.Run("tap Canvas/MainMenu/Play", "tap Canvas/StageHud/Stage1");
        // Stage 1 lists 100 levels, one content child each, named by zero-based index, so child 0
        // shows the number 1.
        Assert.Equal(100, game.Player.Find("Canvas/LevelsHud/Scroll/Content").transform.childCount);
        string first = game.Run("look Canvas/LevelsHud/Scroll/Content/0");
        Assert.Contains("bg/num: \"1\"", first);
        Assert.DoesNotContain("lock", first);
        // An unplayed level shows no Image under its first star slot, sb_0.
        Assert.DoesNotContain("sb_0/Image", first);
        string second = game.Run("look Canvas/LevelsHud/Scroll/Content/1");
        Assert.Contains("bg/lock", second);
        Assert.DoesNotContain("num", second);
        // The locked level ignores its tap even after a second of waiting, so no level window
        // opens.
        game.Run("tap Canvas/LevelsHud/Scroll/Content/1/bg", "wait 1");
        Assert.False(game.Shown("Canvas/LevelWin"));
        Assert.True(game.Shown("Canvas/LevelsHud"));
    }

    [Fact]
    public void StartingALevelShowsItsTaskThenItsWordThenLettersFall()
    {
        using var game = new Session();
        string level = game.Run("tap Canvas/MainMenu/Play", "tap Canvas/StageHud/Stage1", "tap Canvas/LevelsHud/Scroll/Content/0/bg", "look Canvas/LevelWin");
        Assert.Contains("capt: \"LEVEL 1\"", level);
        Assert.Contains("score: \"Complete\\n1\\nWord\"", level);
        // The level window's red ring leads to the word window, which must show the sample word
        // both in its panel and in the play HUD's word box.
        string shown = game.Run("wait 1", "tap Canvas/LevelWin/redRing", "wait 1.2", "look Canvas");
        string word = GameLogic.instance.SampleWord;
        Assert.Equal(3, word.Length);
        Assert.Contains("WordWin/darcPinkRing/Word/word: \"" + word + "\"", shown);
        Assert.Contains("SampleWordBg/Word: \"" + word + "\"", shown);
        game.Run("tap Canvas/WordWin/redRing", "wait 2");
        Assert.Contains("Music: plays Game", game.Run("look Music"));
        var before = game.Falling();
        Assert.NotEmpty(before);
        game.Run("wait 1");
        // After one more second, a letter with the same character and x but a smaller y must
        // exist, showing that letters fall straight down.
        Assert.True(game.Letters().Exists(l => l.c == before[0].c && l.x == before[0].x && l.y < before[0].y));
    }

    [Fact]
    public void ALetterOfTheWordAtTheFloorScores_AndThreeQuickFlingsMakeACombo()
    {
        using var game = new Session();
        game.StartLevel(0);
        // A letter the word needs, let down to the floor, scores: the hint shows +1, the score
        // reads 1 and the Add sound plays.
        var needed = game.Falling().Find(l => GameLogic.instance.SampleWord.Contains(l.c));
        game.DropToFloor(needed);
        Assert.Contains("\"+1\"", game.Run("look Canvas/Hints"));
        Assert.Contains("Value: \"1\"", game.Run("look Canvas/PlayHud/Score"));
        Assert.Contains("Sound: plays Add", game.Run("look Sound"));
        game.Run("wait 0.5");
        // IndexOf gives the first position of the character, so for a word with a repeated letter
        // the test checks the first such slot.
        int slot = GameLogic.instance.SampleWord.IndexOf(needed.c);
        Assert.True(GameLogic.instance.Complete[slot]);
        // The placed letter must sit at the x of the completion circle for that slot, whose child
        // name is the slot number.
        Assert.Equal(game.Player.Find("GameView/LettersPlace/CompleteCircles/" + slot).transform.position.x, Placed(needed.c).x, 2);

        // Three letters the word does not need, flung 0.2 seconds apart, count as a combo of
        // three; the expected 5 includes the 1 already scored.
        for (int i = 0; i < 3; i++)
        {
            game.Fling(game.Falling().Find(l => !GameLogic.instance.SampleWord.Contains(l.c)));
            game.Run("wait 0.2");
        }
        Assert.Contains("\"COMBO x3\\n+1\"", game.Run("look Canvas/Hints"));
        Assert.Equal(5, GameLogic.instance.Score);
    }

    [Fact]
    public void AWordShortOfTheGoalOffersTheNextWordWithTheScoreSlider()
    {
        using var game = new Session();
        game.StartLevel(1, openAll: true);
        // The game advances one step at a time until the first word is complete; the 500-step
        // bound ends the loop if none ever completes, and the next assertion then fails.
        for (int step = 0; step < 500 && GameLogic.instance.wordsComplete == 0; step++)
            game.PlayStep();
        Assert.Contains("Words: \"Words: 1\"", game.Run("look Canvas/PlayHud/Score"));
        game.Run("wait 1.5");
        string window = game.Run("look Canvas/WordWin");
        // After the first word of level index 1, the slider text reads the current score over 20,
        // and the word shown is already the next sample word.
        Assert.Contains("Slider/Text: \"SCORE " + GameLogic.instance.Score + " / 20\"", window);
        Assert.Contains("Word/word: \"" + GameLogic.instance.SampleWord + "\"", window);
    }

    [Fact]
    public void MeetingTheGoalCompletesTheLevelKeepsItsStarsUnlocksTheNextAndSaves()
    {
        using var game = new Session();
        game.StartLevel(0, openAll: true);
        game.PlayLevel();
        int score = GameLogic.instance.Score;
        string window = game.Run("wait 1", "look Canvas/CompleteWin");
        Assert.Contains("caption: \"LEVEL 1\\nCOMPLETE!\"", window);
        Assert.Contains("score: \"SCORE: " + score + "\\nBEST SCORE: " + score + "\"", window);
        // sb_2 is the third star slot counting from 0, so its Image means all three stars were
        // kept, as "stars":3 in the save file also shows.
        Assert.Contains("Stars/sb_2/Image", window);
        Assert.Contains("\"stars\":3", File.ReadAllText(game.SaveFile));
        Assert.Contains("\"maxScore\":" + score, File.ReadAllText(game.SaveFile));

        Assert.Contains("capt: \"LEVEL 2\"", game.Run("tap Canvas/CompleteWin/redRing", "tap Canvas/CompleteWin/redRing", "wait 1", "look Canvas/LevelWin"));
    }

    [Fact]
    public void TheCompleteWindowsMenuRingReturnsToLevelSelectWithTheNextLevelOpen()
    {
        using var game = new Session();
        game.StartLevel(0);
        game.PlayLevel();
        game.Run("wait 1", "tap Canvas/CompleteWin/darcRed", "wait 0.25");
        Transform panel = game.Player.Find("Canvas/CompleteWin/darcPinkRing").transform;
        // A quarter second after the tap the panel is mid-exit: no larger than full size and
        // already right of the centre x of 360, half the default width of 720.
        Assert.True(panel.localScale.x <= 1f && panel.position.x > 360f);
        game.Run("wait 1");
        Assert.False(game.Shown("Canvas/CompleteWin"));
        // Once the window is gone the panel is back at (360, 640), the centre of the default 720
        // by 1280 screen.
        Assert.Equal(360f, panel.position.x);
        Assert.Equal(640f, panel.position.y);
        Assert.Contains("bg/num: \"2\"", game.Run("look Canvas/LevelsHud/Scroll/Content/1"));
    }

    [Fact]
    public void TheThirdLostStarEndsTheGameSavesABeatenHighScoreAndReturnsToLevelSelect()
    {
        using var game = new Session();
        game.StartLevel(0);
        // One placed letter scores 1 before the stars are lost, beating the fresh high score of 0,
        // so maxScore 1 must be saved.
        game.DropToFloor(game.Falling().Find(l => GameLogic.instance.SampleWord.Contains(l.c)));
        for (int star = 3; star > 0; star--)
            Assert.Contains("capt: \"Error\\nAdd Letter\"", game.LoseStar());
        Assert.Contains("score: \"SCORE\\n1\"", game.Run("look Canvas/ResultWin"));
        Assert.Contains("\"maxScore\":1", File.ReadAllText(game.SaveFile));
        game.Run("tap Canvas/ResultWin/redRing", "wait 1");
        Assert.True(game.Shown("Canvas/LevelsHud"));
        Assert.False(game.Shown("Canvas/ResultWin"));
    }

    [Fact]
    public void PauseDarkensAndStopsTheLetters_AndThePinkRingResumes()
    {
        using var game = new Session();
        game.StartLevel(0);
        game.Run("tap Canvas/PlayHud/SampleWordBg/btnPause", "wait 1");
        Assert.True(game.Shown("Canvas/PauseWin"));
        LetterView letter = System.Array.Find(GameView.instance.letters, l => l.isActive);
        Vector3 stopped = letter.transform.position;
        // While paused, letters are darkened (sprite red channel 0), and after another second the
        // letter has not moved.
        Assert.Equal(0f, letter.transform.Find("Sprite").GetComponent<SpriteRenderer>().color.r);
        game.Run("wait 1");
        Assert.Equal(stopped.y, letter.transform.position.y);

        game.Run("tap Canvas/PauseWin/pinkRing", "wait 1");
        Assert.False(game.Shown("Canvas/PauseWin"));
        // The pink ring resumes play: red goes back to 1 and the letter has fallen below where it
        // stopped.
        Assert.Equal(1f, letter.transform.Find("Sprite").GetComponent<SpriteRenderer>().color.r);
        Assert.True(letter.transform.position.y < stopped.y);
    }

    [Fact]
    public void CompletingLevelHundredCompletesTheStageAndOpensStageTwo()
    {
        using var game = new Session();
        // Index 99 is level 100, the last of stage 1; openAll makes it playable without clearing
        // the levels before it.
        game.StartLevel(99, openAll: true);
        game.PlayLevel();
        Assert.True(game.Shown("Canvas/CompleteWin"));
        string stage = game.Run("wait 1", "tap Canvas/CompleteWin/redRing", "wait 1", "look Canvas/StageCompleteWin");
        Assert.Contains("Text: \"STAGE 1\\nCOMPLETED!\"", stage);
        string stages = game.Run("tap Canvas/StageCompleteWin/redRing", "wait 1", "look Canvas/StageHud");
        Assert.Contains("Stage2/Caption", stages);
        Assert.DoesNotContain("Stage2/lock", stages);
        Assert.Contains("Stage3/lock", stages);
    }

    [Fact]
    public void TheTutorialWalksThroughItsStepsBackToTheMainMenu()
    {
        using var game = new Session();
        game.Run("tap Canvas/MainMenu/Tutorial", "wait 1.5");
        // The tutorial uses the fixed word ARCHITECT and frames it first; two taps on the sample
        // word's button step it on.
        Assert.Contains("Word: \"ARCHITECT\"", game.Run("look Canvas/PlayHud/SampleWordBg"));
        Assert.True(game.Shown("Canvas/TutorialView/RectFrame/cc"));
        game.Run("tap Canvas/TutorialView/SampleWord/Button", "tap Canvas/TutorialView/SampleWord/Button");
        // Each 0.0167-second wait is about one frame at 60 fps; the loop gives up after 200 of
        // them, about 3.3 seconds, if the Add Letter step never shows.
        for (int frame = 0; frame < 200 && !game.Shown("Canvas/TutorialView/AddLetter"); frame++)
            game.Run("wait 0.0167");
        var a = game.Falling().Find(l => l.c == 'A');
        // Pressing at the A's reported x and y and holding for a second must show neither the
        // Remove Letter step nor the finger.
        game.Run("press " + a.x + " " + a.y, "wait 1");
        Assert.False(game.Shown("Canvas/TutorialView/RemoveLetter"));
        Assert.False(game.Shown("Canvas/TutorialView/finger"));
        // Dragging the A down to y 100 and releasing places it; Complete[0] is the slot of the A
        // that starts ARCHITECT.
        game.Run("move " + a.x + " 100", "release", "wait 1.5");
        Assert.True(GameLogic.instance.Complete[0]);
        Assert.True(game.Shown("Canvas/TutorialView/RemoveLetter"));
        // Flinging away Z, a letter ARCHITECT does not contain, leads on to the errors step and
        // shows the stars.
        game.Fling(game.Falling().Find(l => l.c == 'Z'));
        game.Run("wait 1.5");
        Assert.True(game.Shown("Canvas/TutorialView/Errors/Button"));
        Assert.True(game.Shown("Canvas/PlayHud/Stars"));
        game.Run("tap Canvas/TutorialView/Errors/Button", "wait 1");
        Assert.True(game.Shown("Canvas/TutorialView/Final"));
        game.Run("tap Canvas/TutorialView/Final/Button", "wait 1");
        Assert.True(game.Shown("Canvas/MainMenu"));
        Assert.False(game.Shown("Canvas/TutorialView"));
    }

    [Fact]
    public void OnAScaledCanvasTheTutorialFrameShrinksOntoTheSampleWord()
    {
        using var game = new Session();
        // With a scale factor of 2 the frame's size is half of the text's preferred size plus a
        // 50-unit margin: for a preferred width of 300 it is (300 + 50) / 2 = 175.
        TutorialView.instance.canvas.scaleFactor = 2;
        game.Run("tap Canvas/MainMenu/Tutorial", "wait 1.5");
        Vector2 size = game.Player.Find("Canvas/TutorialView/RectFrame/cc").GetComponent<RectTransform>().sizeDelta;
        Assert.Equal((GameView.instance.txtSampleWord.preferredWidth + 50) / 2, size.x, 2);
        Assert.Equal((GameView.instance.txtSampleWord.preferredHeight + 50) / 2, size.y, 2);
    }

    [Fact]
    public void AboutOpensItsWindowAndItsCloseReturnsToTheMainMenu()
    {
        using var game = new Session();
        game.Run("tap Canvas/MainMenu/About", "wait 1");
        Assert.True(game.Shown("Canvas/AboutWin"));
        Assert.False(game.Shown("Canvas/MainMenu"));
        game.Run("tap Canvas/AboutWin/close", "wait 1");
        Assert.False(game.Shown("Canvas/AboutWin"));
        Assert.True(game.Shown("Canvas/MainMenu"));
    }

    [Fact]
    public void TheSavedProfileLoadsAtStart_ResetClearsIt_AndOpenAllIsNotSaved()
    {
        using var first = new Session();
        first.StartLevel(0);
        first.PlayLevel();
        first.Run("wait 1");
        int best = GameLogic.instance.Score;
        // A second session on the same save folder starts from what the first one saved.
        var again = new Session(first.SaveDir);
        Assert.Equal(best, GameLogic.instance.profile.highScore);
        Assert.Contains("\"High Score: \\n" + best + "\"", again.Run("look Canvas/MainMenu/HighScore"));
        Assert.Equal(3, GameLogic.instance.profile.stages[0].Level(0).stars);
        Assert.True(GameLogic.instance.profile.stages[0].Level(1).IsEnable());

        string saved = File.ReadAllText(again.SaveFile);
        again.Run("tap Canvas/MainMenu/OpenAll");
        Assert.True(GameLogic.instance.profile.stages[2].Level(99).IsEnable());
        // Open All unlocks every level, up to level 100 of stage 3, but the save file text must
        // stay exactly as it was.
        Assert.Equal(saved, File.ReadAllText(again.SaveFile));
        again.Run("tap Canvas/MainMenu/Reset");
        Assert.Equal(0, GameLogic.instance.profile.highScore);
        Assert.False(GameLogic.instance.profile.stages[0].Level(1).IsEnable());
    }

    /// <summary>
    /// Gives the world position of the first completed letter view showing c, or Vector3.zero when
    /// none does.
    /// </summary>
    static Vector3 Placed(char c)
    {
        foreach (LetterView letter in GameView.instance.letters)
            if (letter.isComplete && letter.character == c)
                return letter.transform.position;
        return Vector3.zero;
    }
}
