/*
 * Holds the per-level records for one stage, with exactly maxLevelsInStage entries after Reset or
 * AfterLoad.
 */
using UnityEngine;

[System.Serializable]
public class StageData
{
	public LevelData[] levels;

	public StageData ()
	{			
	}

    public LevelData Level(int index)
    {
        return levels [index];
    }

    /// <summary>
    /// Creates every level locked, then unlocks only the first.
    /// </summary>
    public void Reset()
    {
        levels = new LevelData[PlayerProfile.maxLevelsInStage];

		for(int i = 0; i < PlayerProfile.maxLevelsInStage; i++) 
        {
            levels[i] = new LevelData();
            levels[i].Reset();
		}

        levels[0].Enable();
    }

    /// <summary>
    /// A null array is rebuilt from scratch. A shorter saved array is padded to full length,
    /// keeping the existing records and unlocking the first added level: 50 saved levels give 0–49
    /// copied, 50–99 locked, and level 50 enabled. Longer arrays are kept as they are.
    /// </summary>
    public void AfterLoad()
    {
        if (levels == null)
        {
            Reset();
            return;
        }

        int curLevelsCount = levels.Length;
        if (curLevelsCount < PlayerProfile.maxLevelsInStage)
        {
            LevelData[] newLevels = new LevelData[PlayerProfile.maxLevelsInStage];
            for (int c = 0; c < PlayerProfile.maxLevelsInStage; ++c)
            {
                if (c >= curLevelsCount)
                {
                    newLevels[c] = new LevelData();
                    newLevels[c].Reset();
                }
                else
                {
                    newLevels[c] = levels[c];
                }                
            }

            levels = newLevels;

            levels[curLevelsCount].Enable();
        }
    }

    /// <summary>
    /// A stage counts as done once its last level has at least one star.
    /// </summary>
    public bool IsAvailable()
    {
        return levels [PlayerProfile.maxLevelsInStage - 1].stars > 0;
    }
}
