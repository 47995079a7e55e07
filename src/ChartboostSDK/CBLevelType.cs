using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// Chartboost level type.
    /// </summary>
    public enum CBLevelType
    {
        // Triggered when the user reches the highest level
        HIGHEST_LEVEL_REACHED = 1,
        // Triggered when the user moves to a different area in the game
        CURRENT_AREA,
        // Triggered when the user completes a level or specific character level
        CHARACTER_LEVEL,
        // Triggered when a user completes an in-game levels
        OTHER_SEQUENTIAL,
        // Triggered when a user reaches any in-game achievement
        OTHER_NONSEQUENTIAL
    }
}
