/*
 * Plain data class for one level, loaded from and written back to PlayerPrefs under keys built
 * from "Level" plus the index, such as "Level3_Score", "Level3_Star", "Level3_Cleared" and
 * "Level3_Locked". Each constructor call rereads the saved state, so separate instances of one
 * level can differ until they are rebuilt.
 */
using System;
using UnityEngine;

public class Level
{
	public const string Prefix = "Level";

	public string LevelName;
	
	public int levelIndex;
	
	public int levelScore;
	
	public int starCount;

	public bool isLocked;

	public bool isLevelCleared;

	public Level(int id)
	{
		// level index and level name 
		levelIndex = id;
		LevelName = Prefix+levelIndex.ToString();

		// loading details
		levelScore = PlayerPrefs.GetInt(LevelName+"_Score",0);
		starCount = PlayerPrefs.GetInt(LevelName+"_Star",0);
		isLevelCleared = Convert.ToBoolean(PlayerPrefs.GetInt(LevelName+"_Cleared",0));
		isLocked = GetLockState();

	}
	bool GetLockState()
	{
		// Level 1 is always open. Other levels are locked unless "_Locked" was saved as 0, and a
		// missing key counts as locked.
		if(levelIndex == 1)
		{
			return false;
		}
		if (PlayerPrefs.GetInt(LevelName+"_Locked",1) == 1)
		{
			return true;
		}
		else
			return false;
	}
	public void FailLevel(int score)
	{
		if(score > levelScore)
		{
			levelScore = score;
			
			PlayerPrefs.SetInt(LevelName+"_Score",levelScore);
		}
	}

	public void ClearLevel(int score,int star)
	{
			PlayerPrefs.SetInt(LevelName+"_Cleared",1);

		isLevelCleared = true;

		if(score > levelScore)
		{
			levelScore = score;
			
			PlayerPrefs.SetInt(LevelName+"_Score",levelScore);
		}
		if(star > starCount)
		{
			starCount = star;
			
			PlayerPrefs.SetInt(LevelName+"_Star",starCount);
		}
	}

	public void UnLockLevel()
	{
		PlayerPrefs.SetInt(LevelName+"_Locked",0);
		isLocked = GetLockState();
	}

}
