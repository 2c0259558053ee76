/*
 * Root of the JSON save: the best score plus one StageData per stage; Reset gives every stage a
 * fresh record with only level 0 unlocked.
 */
using UnityEngine;

[System.Serializable]
public class PersistentData
{
	public int maxScore;

	public StageData[] stages = new StageData[PlayerProfile.maxStages];

	public PersistentData ()
	{
	}

	public void Reset()
	{		
		maxScore = 0;

		for(int c = 0; c < PlayerProfile.maxStages; c++)
		{
            stages[c] = new StageData();
            stages[c].Reset();
		}
	}
}
