/*
 * Holds the player's saved progress and writes it as JSON to save.dat under
 * Application.persistentDataPath. LoadData resets to defaults first, so a missing or empty file
 * leaves a fresh profile. After parsing, AfterLoad replaces null stages and repairs short level
 * arrays.
 */
using UnityEngine;
using System.IO;

public class PlayerProfile  
{
	public const int maxLevelsInStage = 100;
	public const int maxStages = 3;

	private PersistentData persistentData_ = new PersistentData();
		
	public PlayerProfile ()	
	{		
	}

	public int highScore
	{
		set
		{
			persistentData_.maxScore = value;
		}

		get
		{
			return persistentData_.maxScore;
		}
	}

	public StageData[] stages
	{
		get
		{
			return persistentData_.stages;
		}
	}

	public void Reset()
	{
		persistentData_.Reset();
	}

	public  void SaveData()
	{
		string jsonString = JsonUtility.ToJson(persistentData_);

        Debug.Log(GetSavePath());
		File.WriteAllText(GetSavePath(), jsonString);
	}
		
	public void LoadData()
	{
		persistentData_.Reset();

		if(!File.Exists(GetSavePath()))
        {
			Debug.Log("No save");
			return;
		}

		string jsonString = File.ReadAllText(GetSavePath());

        if (string.IsNullOrEmpty(jsonString)){
            Debug.Log("Save empty");
            return;
        }
        
		// FromJson builds a new object, so the length of the stages array comes from the file.
		persistentData_ = JsonUtility.FromJson<PersistentData>(jsonString);

        AfterLoad();
	}

	private string GetSavePath()
	{			 		
		return Application.persistentDataPath + "/save.dat";    
	}

    private void AfterLoad()
    {
        for (int c = 0; c < stages.Length; ++c)
        {
            if (stages[c] == null)
            {
                stages[c] = new StageData();
                stages[c].Reset();
                continue;
            }

            stages[c].AfterLoad();
        }
    }

    /// <summary>
    /// Stage 0 and any lower index are always available; stage n needs the last level of stage n-1
    /// to have at least one star.
    /// </summary>
    public bool StageAvailable(int stage_)
    {
        if (stage_ <= 0)
        {
            return true;
        }

        return persistentData_.stages[stage_ - 1].IsAvailable();
    }
}
