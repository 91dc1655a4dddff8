/*
 * The level chosen or reached (levelNumber, which is also its scene's build index) and how many
 * levels count as cleared. UpdateLevelNumber saves the level reached under the "Level" key that
 * LevelManager.LoadLevel reads to open the level grid; it never lowers it.
 */
using UnityEngine;

public class PlayerPrefsManager
{
    public static int levelNumber;
    public static int cleared;

    public static void UpdateLevelNumber()
    {
        if (levelNumber > PlayerPrefs.GetInt("Level", 1))
        {
            PlayerPrefs.SetInt("Level", levelNumber);
        }
    }
}
