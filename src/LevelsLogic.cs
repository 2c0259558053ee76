/*
 * Holds a fixed table of level goals and turns it into win checks, task captions and word picks.
 * Init must run first: it allocates one empty rule list per stage, then appends a hundred rules to
 * the first list, so a rule's level number is its position in that list. IslevelComplete,
 * GetLevelTask and GetWord each fetch a rule through GetRule and read its type, target value or
 * word-array bounds. GetWord passes those bounds on to WordsLib.instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level's goal: type chooses which check runs, value is the target that check compares
/// against, and letMin and letMax bound the word arrays that GetWord draws from.
/// </summary>
public class StageRule
{
    public ERuleType type;
    public int value;
    public WordArrays letMin;
    public WordArrays letMax;
}

public class LevelsLogic : MonoBehaviour
{
    /// <summary>
    /// One list per stage, sized by PlayerProfile.maxStages; every slot is null until Init runs, so
    /// any lookup before Init throws NullReferenceException.
    /// </summary>
    private List<StageRule>[] stageRules = new List<StageRule>[PlayerProfile.maxStages];

    /// <summary>
    /// Appends to the stage's list, so a rule's level number comes from call order and not from the
    /// index argument; adding, removing or reordering calls shifts every later level.
    /// </summary>
    void AddRule(int index, int stage, ERuleType rtype, int value, WordArrays letMin, WordArrays letMax)
    {
        StageRule rule = new StageRule();
        rule.type = rtype;
        rule.value = value;
        rule.letMin = letMin;
        rule.letMax = letMax;


        stageRules[stage].Add(rule);
    }

    public void Init()
    {
        // Every stage's list is allocated first so that AddRule has a list to append to.
        for (int i = 0; i < stageRules.Length; i++)
        {
            stageRules[i] = new List<StageRule>();

        }
        //stage1
        AddRule(0, 0, ERuleType.CollectWords, 1, WordArrays.Letters3, WordArrays.Letters3);

        // After level 0's single-word goal, levels 1 to 16 raise the score target by 5 per level
        // from 20 to 100, with 65 left out between level 9 at 60 and level 10 at 70, while the
        // upper bound moves from Letters3 to Letters4 at level 4 and to Letters5 at level 9.
        AddRule(1, 0, ERuleType.CollectScore, 20, WordArrays.Letters3, WordArrays.Letters3);
        AddRule(2, 0, ERuleType.CollectScore, 25, WordArrays.Letters3, WordArrays.Letters3);
        AddRule(3, 0, ERuleType.CollectScore, 30, WordArrays.Letters3, WordArrays.Letters3);
        AddRule(4, 0, ERuleType.CollectScore, 35, WordArrays.Letters3, WordArrays.Letters4);

        AddRule(5, 0, ERuleType.CollectScore, 40, WordArrays.Letters3, WordArrays.Letters4);
        AddRule(6, 0, ERuleType.CollectScore, 45, WordArrays.Letters3, WordArrays.Letters4);
        AddRule(7, 0, ERuleType.CollectScore, 50, WordArrays.Letters3, WordArrays.Letters4);
        AddRule(8, 0, ERuleType.CollectScore, 55, WordArrays.Letters3, WordArrays.Letters4);

        AddRule(9, 0, ERuleType.CollectScore, 60, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(10, 0, ERuleType.CollectScore, 70, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(11, 0, ERuleType.CollectScore, 75, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(12, 0, ERuleType.CollectScore, 80, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(13, 0, ERuleType.CollectScore, 85, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(14, 0, ERuleType.CollectScore, 90, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(15, 0, ERuleType.CollectScore, 95, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(16, 0, ERuleType.CollectScore, 100, WordArrays.Letters3, WordArrays.Letters5);

        // Levels 17 to 21 hold the target at 100 and widen the bounds instead, ending at Letters5
        // to Letters8.
        AddRule(17, 0, ERuleType.CollectScore, 100, WordArrays.Letters4, WordArrays.Letters5);
        AddRule(18, 0, ERuleType.CollectScore, 100, WordArrays.Letters4, WordArrays.Letters6);
        AddRule(19, 0, ERuleType.CollectScore, 100, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(20, 0, ERuleType.CollectScore, 100, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(21, 0, ERuleType.CollectScore, 100, WordArrays.Letters5, WordArrays.Letters8);

        // From here the targets rise in bands (120, 150, 170, 200) with the bounds varied inside
        // each band; in this band level 30 repeats level 29's rule.
        AddRule(22, 0, ERuleType.CollectScore, 120, WordArrays.Letters3, WordArrays.Letters5);
        AddRule(23, 0, ERuleType.CollectScore, 120, WordArrays.Letters3, WordArrays.Letters6);
        AddRule(24, 0, ERuleType.CollectScore, 120, WordArrays.Letters3, WordArrays.Letters7);
        AddRule(25, 0, ERuleType.CollectScore, 120, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(26, 0, ERuleType.CollectScore, 120, WordArrays.Letters4, WordArrays.Letters5);
        AddRule(27, 0, ERuleType.CollectScore, 120, WordArrays.Letters4, WordArrays.Letters6);
        AddRule(28, 0, ERuleType.CollectScore, 120, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(29, 0, ERuleType.CollectScore, 120, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(30, 0, ERuleType.CollectScore, 120, WordArrays.Letters4, WordArrays.Letters8);

        // Levels 31 to 39 need 150, and the last four share Letters4 to Letters8.
        AddRule(31, 0, ERuleType.CollectScore, 150, WordArrays.Letters3, WordArrays.Letters6);
        AddRule(32, 0, ERuleType.CollectScore, 150, WordArrays.Letters3, WordArrays.Letters7);
        AddRule(33, 0, ERuleType.CollectScore, 150, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(34, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters6);
        AddRule(35, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(36, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(37, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(38, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(39, 0, ERuleType.CollectScore, 150, WordArrays.Letters4, WordArrays.Letters8);

        // Levels 40 to 49 need 170; from level 45 on they all use Letters4 to Letters8.
        AddRule(40, 0, ERuleType.CollectScore, 170, WordArrays.Letters3, WordArrays.Letters6);
        AddRule(41, 0, ERuleType.CollectScore, 170, WordArrays.Letters3, WordArrays.Letters7);
        AddRule(42, 0, ERuleType.CollectScore, 170, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(43, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters6);
        AddRule(44, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(45, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(46, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(47, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(48, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(49, 0, ERuleType.CollectScore, 170, WordArrays.Letters4, WordArrays.Letters8);

        AddRule(50, 0, ERuleType.CollectScore, 200, WordArrays.Letters3, WordArrays.Letters6);
        AddRule(51, 0, ERuleType.CollectScore, 200, WordArrays.Letters3, WordArrays.Letters7);
        AddRule(52, 0, ERuleType.CollectScore, 200, WordArrays.Letters3, WordArrays.Letters8);
        // Level 53 narrows back to Letters4 to Letters5 inside the 200 band.
        AddRule(53, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters5);
        AddRule(54, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters6);
        AddRule(55, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(56, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(57, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(58, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters8);
        AddRule(59, 0, ERuleType.CollectScore, 200, WordArrays.Letters4, WordArrays.Letters8);

        // Levels 60 to 69 all share one rule: 300 points with bounds Letters4 to Letters7.
        AddRule(60, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(61, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(62, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(63, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(64, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(65, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(66, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(67, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(68, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);
        AddRule(69, 0, ERuleType.CollectScore, 300, WordArrays.Letters4, WordArrays.Letters7);

        // The last thirty levels all span Letters3 to Letters8 and differ only in target: 320 for
        // levels 70 to 79, 350 for 80 to 89 and 400 for 90 to 99.
        AddRule(70, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(71, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(72, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(73, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(74, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(75, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(76, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(77, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(78, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(79, 0, ERuleType.CollectScore, 320, WordArrays.Letters3, WordArrays.Letters8);

        AddRule(80, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(81, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(82, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(83, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(84, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(85, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(86, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(87, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(88, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(89, 0, ERuleType.CollectScore, 350, WordArrays.Letters3, WordArrays.Letters8);

        AddRule(90, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(91, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(92, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(93, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(94, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(95, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(96, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(97, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(98, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
        AddRule(99, 0, ERuleType.CollectScore, 400, WordArrays.Letters3, WordArrays.Letters8);
    }

    /// <summary>
    /// Compares only the counter that matches the rule type against the target, so a CollectScore
    /// level ignores wordsComplete and the reverse; for example level 1 needs 20, so curScore 19
    /// gives false and 20 gives true. Any other rule type counts as never complete.
    /// </summary>
    public bool IslevelComplete(int stage, int level, int curScore, int wordsComplete)
    {
        StageRule rule = GetRule(stage, level);
        switch (rule.type)
        {
            case ERuleType.CollectScore: return curScore >= rule.value;
            case ERuleType.CollectWords: return wordsComplete >= rule.value;
        }
        return false;
    }

    /// <summary>
    /// Builds a three-line caption from the rule: level 0 yields "Complete\n1\nWord" and level 1
    /// yields "Earn\n20\nScore". Any other rule type gives an empty string.
    /// </summary>
    public string GetLevelTask(int stage, int level)
    {
        StageRule rule = GetRule(stage, level);
        switch (rule.type)
        {
            case ERuleType.CollectScore: return "Earn\n" + rule.value.ToString() + "\nScore";
            // The singular "Word" is used only when the target is exactly 1.
            case ERuleType.CollectWords: return rule.value == 1 ? "Complete\n" + rule.value.ToString() + "\nWord" : "Complete\n" + rule.value.ToString() + "\nWords";
        }
        return string.Empty;
    }

    /// <summary>
    /// Indexes the first stage's list by level, so level must lie between 0 and 99; anything
    /// outside that range makes the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public StageRule GetRule(int stage, int level)
    {
        return stageRules[0][level];
    }

    
    /// <summary>
    /// Chooses a word for the level by handing the rule's bounds, after putting them in order, to
    /// WordsLib.instance.GetRandomWord.
    /// </summary>
    public string GetWord(int stage, int level)
    {
        StageRule rule = GetRule(stage, level);

        WordArrays minArray = rule.letMin;
        WordArrays maxArray = rule.letMax;
        // Enum comparison uses the underlying values; if the lower bound orders after the upper
        // one, both become the upper bound so the range never runs backwards. No rule set up in
        // Init triggers this.
        if (minArray > maxArray) minArray = maxArray;
        return WordsLib.instance.GetRandomWord(minArray, maxArray);
    }

}
