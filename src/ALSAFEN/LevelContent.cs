/*
 * Serializable pair of a CURRENTGROUP value and the content string for one level.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelContent
    {
        public CURRENTGROUP group;
        public string content;
    }
}
