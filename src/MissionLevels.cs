/*
 * Wraps an int array; GetLevelValue returns -1 when no array is set.
 */
using UnityEngine;

public class MissionLevels{

    public int[] levelValues;

    public int[] GetValues()
    {
        return levelValues;
    }

    public int GetLevelValue(int index)
    {
        // The index must be within the array's bounds.
        if (levelValues != null)
            return levelValues[index];
        else
            return -1;
    }
}
