/*
 * Static wrapper over PlayerPrefs for the current stage, the highest unlocked level and a
 * first-run flag; keys that were never set read as 0.
 */
using UnityEngine;

/// <summary>
/// game share preferences.
/// </summary>
public class GameSharePref 
{
	public static int GetCurrentStage()
	{
		return PlayerPrefs.GetInt ("current_stage");
	}

	public static void SetCurrentStage(int stage)
	{
		PlayerPrefs.SetInt ("current_stage", stage);
	}

	/// <summary>
	/// Example: current 4 and max 4 raise max to 5, while current 2 and max 4 change nothing.
	/// </summary>
	public static void SetMaxLevel()
	{
		if (GetCurrentStage () == GetMaxLevel ()) 
		{
			PlayerPrefs.SetInt ("max_level", PlayerPrefs.GetInt ("max_level") + 1);
		}
	}

	public static int GetMaxLevel()
	{
		return PlayerPrefs.GetInt ("max_level");
	}

    public static bool IsFirst
    {
        get
        {
            return PlayerPrefs.GetInt("first") == 1;
        }
    }

    public static void SetFirst()
    {
        PlayerPrefs.SetInt("first", 1);
    }
}
