using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the player starts it, with Random seeded and the save folder a fresh temporary one.
/// </summary>
sealed class Session : IDisposable
{
    public readonly string SaveDir;
    public Player Player { get; private set; }

    public Session(string saveDir = null)
    {
        SaveDir = saveDir ?? Directory.CreateTempSubdirectory("game-tests-").FullName;
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        Player = new Player(7);
    }

    public string SaveFile { get { return Path.Combine(SaveDir, "save.dat"); } }

    public string Run(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
            output += Player.Run(command);
        return output;
    }

    public bool Shown(string path)
    {
        return !Run("look " + path).StartsWith("nothing is shown");
    }

    /// <summary>The active letters: character and screen position.</summary>
    public List<(char c, int x, int y)> Letters()
    {
        var letters = new List<(char, int, int)>();
        foreach (Match m in Regex.Matches(Run("look GameView/LettersPlace"), @"\d+/Sprite: sprite (\w) at (-?\d+) (-?\d+)"))
            letters.Add((m.Groups[1].Value[0], int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value)));
        return letters;
    }

    /// <summary>Falling letters, clear of the top and of the floor.</summary>
    public List<(char c, int x, int y)> Falling()
    {
        return Letters().FindAll(l => l.y > 260 && l.y < 1150);
    }

    public string Drag(int x, int y, int toX, int toY)
    {
        return Run("press " + x + " " + y, "move " + toX + " " + toY, "release");
    }

    public string DropToFloor((char c, int x, int y) letter)
    {
        return Drag(letter.x, letter.y, letter.x, 100);
    }

    public string Fling((char c, int x, int y) letter)
    {
        return Drag(letter.x, letter.y, letter.x >= 360 ? letter.x + 500 : letter.x - 500, letter.y);
    }

    /// <summary>Main menu to play: stage 1, the level's window, the word's window.</summary>
    public string StartLevel(int index, bool openAll = false)
    {
        if (openAll)
            Run("tap Canvas/MainMenu/OpenAll");
        return Run("tap Canvas/MainMenu/Play", "tap Canvas/StageHud/Stage1", "tap Canvas/LevelsHud/Scroll/Content/" + index + "/bg",
                   "wait 1", "tap Canvas/LevelWin/redRing", "wait 1.2", "tap Canvas/WordWin/redRing", "wait 1");
    }

    /// <summary>
    /// Drops the letters the word still needs and flings the others, until the level is complete
    /// or over.
    /// </summary>
    public void PlayLevel()
    {
        for (int step = 0; step < 5000 && !Shown("Canvas/CompleteWin") && !Shown("Canvas/ResultWin"); step++)
            PlayStep();
    }

    public void PlayStep()
    {
        if (Shown("Canvas/WordWin"))
            Run("wait 1", "tap Canvas/WordWin/redRing", "wait 1.1");
        else
        {
            var need = new List<char>(GameLogic.instance.SampleWord);
            foreach (var placed in Letters().FindAll(l => l.y < 190))
                need.Remove(placed.c);
            var falling = Falling();
            if (falling.Count == 0)
                Run("wait 0.3");
            else if (need.Contains(falling[0].c))
                DropToFloor(falling[0]);
            else
                Fling(falling[0]);
        }
    }

    /// <summary>Drops a letter the word lacks and taps the error window's ok; returns the window and what followed.</summary>
    public string LoseStar()
    {
        DropToFloor(Falling().Find(l => !GameLogic.instance.SampleWord.Contains(l.c)));
        return Run("look Canvas/ErrorWin", "wait 1", "tap Canvas/ErrorWin/redRing", "wait 0.5");
    }

    public void Dispose()
    {
        if (Directory.Exists(SaveDir))
            Directory.Delete(SaveDir, true);
    }
}
