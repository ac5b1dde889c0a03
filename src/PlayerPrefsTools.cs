using UnityEngine;

public class PlayerPrefsTools
{
    /// <summary>
    /// The highest open level index; only level 0 is open while nothing is saved.
    /// </summary>
    public static int MaxUnlockLevel
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsNames.MaxUnlockLevel, 0); }
    }

    /// <summary>
    /// Opens the level after a won one. Nothing opens past the last level, and replaying an earlier
    /// level keeps what is open.
    /// </summary>
    public static void CheckToUnlockNextLevel(int levelIndex)
    {
        int nextLevelIndex = levelIndex + 1;
        if (nextLevelIndex <= GameConfig.MAX_LEVEL_INDEX && nextLevelIndex > MaxUnlockLevel)
        {
            PlayerPrefs.SetInt(PlayerPrefsNames.MaxUnlockLevel, nextLevelIndex);
            PlayerPrefs.Save();
        }
    }
}
