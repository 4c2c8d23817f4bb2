using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlocks achievements. There is no platform here, so each id is kept and logged once.
/// </summary>
public static class AchievementManager
{
    public static List<string> unlocked = new List<string>();

    public static void UnlockAchievement(string id)
    {
        if (unlocked.Contains(id))
        {
            return;
        }

        unlocked.Add(id);
        Debug.Log("Achievement unlocked: " + id);
    }
}
