/*
 * Serializable save record for one level: an unlock flag, a star count and a move record. The
 * constructor sets only the unlock flag, so the star count and move record start at 0.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelStatus
    {
        public int unlock;
        public int starNumber;
        public int moveRecord;

        public LevelStatus(int unlock)
        {
            this.unlock = unlock;
        }
    }
}
