/*
 * Checks game rules through xUnit facts: level goals and task text, word picks from the shipped
 * word lists, the combo timer, and saving and loading the profile with stage unlocking. Levels
 * resets EngineLoop, seeds Random with 3, adds a WordsLib component and then builds and inits a
 * LevelsLogic. The word test rewrites a shipped resource file and restores it in finally, and the
 * profile test takes its save folder from Session.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Returns the component that was added to a new GameObject named after T.
    /// </summary>
    static T Behaviour<T>() where T : MonoBehaviour, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static LevelsLogic Levels()
    {
        EngineLoop.Reset();
        UnityEngine.Random.InitState(3);
        Behaviour<WordsLib>();
        LevelsLogic levels = Behaviour<LevelsLogic>();
        levels.Init();
        return levels;
    }

    [Fact]
    public void LevelGoalsAreMetAtTheirTargetForBothRuleTypes()
    {
        LevelsLogic levels = Levels();
        // Level 0 wants one word, so a score of 100 with no words fails and one word with a score
        // of 0 passes.
        Assert.False(levels.IslevelComplete(0, 0, 100, 0));
        Assert.True(levels.IslevelComplete(0, 0, 0, 1));
        // Level 1 wants a score of 20, so 19 fails even with 5 words and 20 passes with none.
        Assert.False(levels.IslevelComplete(0, 1, 19, 5));
        Assert.True(levels.IslevelComplete(0, 1, 20, 0));
        Assert.Equal("Complete\n1\nWord", levels.GetLevelTask(0, 0));
        Assert.Equal("Earn\n20\nScore", levels.GetLevelTask(0, 1));
    }

    [Fact]
    public void WordsComeFromTheLevelsLengthBandInTheShippedLists()
    {
        LevelsLogic levels = Levels();
        // Range(3, 6) gives lengths 3 to 8, so shipped holds every word of the six lists.
        string[] shipped = Enumerable.Range(3, 6)
            .SelectMany(n => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Words - " + n + ".txt")).Split('\n'))
            .ToArray();
        for (int i = 0; i < 40; i++)
        {
            string word = levels.GetWord(0, 21);
            Assert.InRange(word.Length, 5, 8);
            Assert.Contains(word, shipped);
            Assert.Matches("^[a-z]+$", word);
        }

        string list = Path.Combine(AppContext.BaseDirectory, "Resources", "Words - 3.txt");
        string three = File.ReadAllText(list);
        try
        {
            // The CRLF endings check that GetWord returns "cat" or "dog" without a trailing
            // carriage return.
            File.WriteAllText(list, "cat\r\ndog\r\n");
            levels = Levels();
            for (int i = 0; i < 20; i++)
                Assert.Contains(levels.GetWord(0, 0), new[] { "cat", "dog" });
        }
        finally
        {
            // This runs even when an assertion throws, so the next test still reads the original
            // list.
            File.WriteAllText(list, three);
        }
    }

    [Fact]
    public void ThreeQuickActionsMakeACombo_AndAGapOfOneAndAHalfSecondsBreaksIt()
    {
        EngineLoop.Reset();
        var combo = new Words.ComboData();
        // Two actions one second apart make no combo. The third, two seconds after the first,
        // returns true with a count of 3.
        Assert.False(combo.OnAction());
        EngineLoop.Step(1f);
        combo.Update();
        Assert.False(combo.OnAction());
        EngineLoop.Step(1f);
        combo.Update();
        Assert.True(combo.OnAction());
        Assert.Equal(3, combo.comboCount);

        // A gap of 1.5 seconds breaks the combo, so the count restarts at 1.
        EngineLoop.Step(1.5f);
        combo.Update();
        Assert.False(combo.OnAction());
        Assert.Equal(1, combo.comboCount);
    }

    [Fact]
    public void ProfileKeepsHighScoreAndStarsAcrossSaveAndLoad_AndStartsFreshWithoutAFile()
    {
        using var session = new Session();
        var profile = new PlayerProfile();
        profile.LoadData();
        Assert.Equal(0, profile.highScore);
        Assert.True(profile.StageAvailable(0));
        Assert.False(profile.StageAvailable(1));

        profile.highScore = 42;
        // Two stars on the last level of stage 0 unlock stage 1 but not stage 2.
        profile.stages[0].Level(PlayerProfile.maxLevelsInStage - 1).stars = 2;
        profile.SaveData();
        var loaded = new PlayerProfile();
        loaded.LoadData();
        Assert.Equal(42, loaded.highScore);
        Assert.Equal(2, loaded.stages[0].Level(PlayerProfile.maxLevelsInStage - 1).stars);
        Assert.True(loaded.StageAvailable(1));
        Assert.False(loaded.StageAvailable(2));

        // An empty save file loads like a missing one: a score of 0 and only level 0 enabled.
        File.WriteAllText(session.SaveFile, string.Empty);
        loaded.LoadData();
        Assert.Equal(0, loaded.highScore);
        Assert.True(loaded.stages[0].Level(0).IsEnable());
        Assert.False(loaded.stages[0].Level(1).IsEnable());
    }

    [Fact]
    public void AfterLoadPadsAShortLevelArrayAndUnlocksTheFirstNewLevel()
    {
        var stage = new StageData { levels = new[] { new LevelData { stars = 3 }, new LevelData { stars = 1 } } };
        stage.AfterLoad();
        Assert.Equal(PlayerProfile.maxLevelsInStage, stage.levels.Length);
        Assert.Equal(3, stage.Level(0).stars);
        Assert.Equal(0, stage.Level(2).stars);
        Assert.False(stage.Level(3).IsEnable());
    }
}
