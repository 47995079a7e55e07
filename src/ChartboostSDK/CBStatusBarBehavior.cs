using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// Chartboost status bar behavior.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Only Ignore is pinned to 0; RespectButtons and Respect take 1 and 2 by implicit
        /// numbering, so inserting a member shifts their values.
        /// </summary>
        Ignore = 0, // Ignore whether the status bar exists or is hidden/shown
        RespectButtons, // Takes into account the next soft navigation bars if they are enabled
        Respect // Assume that the status bar exists and is visible by default
    }
}
